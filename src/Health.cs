using System;
using UnityEngine;
using System.Timers;

/**
 * Manages the health level of the player and death
 */
public class Health : MonoBehaviour
{


    [Header("Balancing")]
    public int InitialMaxLife = 10;
	public int OneFoodValue = 1;
    /// <summary>
    /// Health drains only while Running is set and the player is alive.
    /// </summary>
    public bool Running; // Is the health decreasing
	public float DeathSpeed; // Should we die after seconds?

	[Header("UI")]
	public GameObject ResourceUIContainer;
	public UpdateNumber HealthRessource;

	[Header("Cameras")]
	public Camera quadroCam;
	public Camera deathCam;

    [Header("Effects")]
    public ParticleSystem Blood;
    public GameObject DeathScreen;
    

	private float m_life; // Health level
	private float m_maxLife; // Maximum helath level
	private bool m_death;
	private Timer timer = new Timer();
	private volatile bool m_restart; // Set by the timer, read by Update


    // Use this for initialization
    void Start ()
	{
        // The argument is ignored: setMaxLife always uses InitialMaxLife.
        setMaxLife(InitialMaxLife);
        restart();
	}

    public void setMaxLife(int life)
    {
        m_maxLife = InitialMaxLife;
		HealthRessource.setMaxFill ((int) m_maxLife);
    }

	public void pushFood()
	{
		// Food is not capped at the maximum, so life can rise above m_maxLife.
		m_life += OneFoodValue;
	}

	public void restartGame() {
		Application.LoadLevel(0);
	}
	
	/**
	 * Resets the player to the initial state
	 */
	private void restart() {
		// restart must run after setMaxLife, or life would be set to the default of zero.
		m_life = m_maxLife;
		m_death = false;

		deathCam.enabled = false;
		quadroCam.enabled = true;
		Blood.Stop();
	}

	/**
	 * Game over, restarts the game after 5 seconds
	 */
	public void die() {
		// Already dead: another call would set the timer's Interval again and hold the restart back.
		if (m_death) return;
		m_death = true;
		Debug.LogError("<< GAME OVER >>");
		deathCam.enabled = true;
		quadroCam.enabled = false;
		Blood.Play();

		DeathScreen.GetComponent<Animator>().enabled = true;
		DeathScreen.GetComponent<Animator>().animation.Rewind();
		DeathScreen.GetComponent<Animator>().animation.Play();

		// Restart the game in 5 seconds
		timer.Elapsed += new ElapsedEventHandler(TimerElapsed);
		// 5000 ms, so the level reloads five seconds after death.
		timer.Interval = 5000;
		timer.Start();
		
	}

	/// <summary>
	/// System.Timers raises Elapsed on a thread-pool thread, not on Unity's main thread, so the
	/// level is loaded by the next Update.
	/// </summary>
	private void TimerElapsed(System.Object sender, ElapsedEventArgs e) {
		// Stop the timer
		timer.Stop();
		timer.Elapsed -= new ElapsedEventHandler(TimerElapsed);
		m_restart = true;
	}

	// Update is called once per frame
	void Update ()
	{
		if (m_restart)
			restartGame();

		// Check if the player is still alive
		if (Running && m_death == false) {

			// Decrease the health (you totally starved!)
			m_life -= Time.deltaTime * DeathSpeed;
			// Set the end if the player has no health left
			if (m_life < 0.0f) {
				// Life is clamped to zero before die runs, so the bar never shows a negative
				// value.
				m_life = 0.0f;
				die ();
			}
				
			// Update the user interface
			HealthRessource.setCurrentFill ((int) m_life);

		}
	}
}
