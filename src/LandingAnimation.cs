using UnityEngine;

/// <summary>
/// Lowers the drone onto an energy station below it, refills energy at the bottom, then lifts it
/// back, with a cooldown afterwards.
/// </summary>
public class LandingAnimation : MonoBehaviour
{

	public float offsetY = 0.5f;
	public float speed = 2.0f; 
	public float waitTimeAtBottomInSeconds = 0.3f;
	public float waitTimeTillCanLoadAgain = 1.0f; // after being lifted up, the player needs to wait until he can pick up again.
	public int raycastLength = 1000;

	private bool m_animationActive;
	private float m_endPositionY ;
	private float m_startPositionY;
	private Vector3 m_translationVector;
	private float m_timeTillGoUpAgain;
	private float m_timeTillCanLandAgain;
	private State m_currentState;
	private float m_landingHeight;

	/// <summary>
	/// The states run in this order: None, DriveDown, Wait, DriveUp, CoolDown, None.
	/// </summary>
	enum State {
		None,
		DriveDown,
		Wait,
		DriveUp,
		CoolDown
	}


	// Use this for initialization
	void Start () {
		m_animationActive = false;
		m_currentState = State.None;
	}
	
	// Update is called once per frame
	void Update () {
		// CoolDown - Reload
		if (m_currentState == State.CoolDown) {
			// CoolDown counts down before the active check, because m_animationActive is already
			// false by then.
			m_timeTillCanLandAgain -= Time.deltaTime;
			if (m_timeTillCanLandAgain <= 0.0f) {
				// you can drive again later...
				m_currentState = State.None;
			}
			return;
		}

		// Perform nothing when the animation is not active
		if (!m_animationActive) { 
			return;
		}
		
		// Pickup animation
		if (m_currentState == State.Wait) {
			m_timeTillGoUpAgain -= Time.deltaTime;
			if (m_timeTillGoUpAgain <= 0.0f) {
				m_currentState = State.DriveUp;
			}
		} else {
			if (m_currentState == State.DriveDown) {
				// check if we are at the lowest point
				if (transform.position.y <= m_endPositionY) {
					// Reversing y here makes the same vector drive the drone back up after the
					// wait.
					m_translationVector.y = -m_translationVector.y;
					wait ();
				}
			} 
			
			if (m_currentState == State.DriveUp) {
				// check if we are at the initial position
				if (transform.position.y >= m_startPositionY) {
					// Snaps exactly to the start height, because a frame step can carry the drone
					// past it.
					transform.position = new Vector3(transform.position.x, m_startPositionY, transform.position.z);
					m_animationActive = false;
					finish();
					return;
				
				}
			}	
		}
		
		if (m_currentState == State.DriveUp || m_currentState == State.DriveDown) {
			// The move is scaled so the full trip takes about 1/speed seconds. For example, a
			// landing height of 10 at speed 2 moves 20 units a second.
			transform.Translate (m_translationVector * speed * Time.deltaTime);
		}
	}

	private bool canLand() {
		// no landing while picking up an object
		if(GetComponent<PickUpAnimation>().isAnimationActive ()) {
			return false;
		}
		
		// no landing while landing
		if (m_animationActive) {
			return false;
		}
		
		// Check if we have an object in front of us
		if (isLandingStationUnderMe()) {
			// This line runs when a station was found, even though the message says there is none.
			Debug.Log("[LandingAnimation] There is no energy station under me - READY.");
			return true;
		}
		return false;
	}

	public void land() {
		if (m_currentState == State.CoolDown) { // managed to call land during cooldown.
			Debug.Log("[LandingAnimation] CoolDown time, can't take an object now - READY.");
			return;
		} 

		if (canLand()) {
			startLandingAnimation ();
		}
	}
		
	/**
	 * Starts the landing animation towards the station found below.
	 */
	private void startLandingAnimation() {
		m_animationActive = true;
		m_currentState = State.DriveDown;
		
		m_startPositionY  = transform.position.y;
		// isLandingStationUnderMe must run first, because it sets m_landingHeight as a side
		// effect.
		m_endPositionY = m_startPositionY - m_landingHeight;
		m_translationVector = new Vector3(0, -m_landingHeight, 0);
		
		transform.FindChild ("Audio_grabAndBreak").audio.Play ();

		// Player steering is turned off during the landing so that input cannot fight the scripted
		// move.
		enableQuadroController(false);
	}
	
	
	
	public bool isLandingStationUnderMe() {

		// search for ground
		Vector3 fwd = transform.TransformDirection(Vector3.down);

		RaycastHit hit;
		int layerMask = LayerMask.GetMask ("EnergyStationLayer");
		if (Physics.Raycast(transform.position, fwd, out hit, raycastLength, layerMask))
		{
			// The drone stops offsetY above the station surface rather than on it.
			m_landingHeight = hit.distance - offsetY;
			return true;
		}
		return false;
	}

	// stop the animation
	private void finish() {
		m_animationActive = false;
		m_currentState = State.CoolDown;
		// waitTimeTillCanLoadAgain sets how long the landing cooldown lasts.
		m_timeTillCanLandAgain = waitTimeTillCanLoadAgain;
		enableQuadroController (true);
	}

	/// <summary>
	/// Needs a QuadroController on the same object.
	/// </summary>
	private void enableQuadroController(bool enable) {
		this.GetComponent<QuadroController>().enabled = enable;
	}

	/// <summary>
	/// Called on the frame the drone reaches the bottom; this is the only place energy is refilled.
	/// </summary>
	private void wait() {
		m_currentState = State.Wait;
		m_timeTillGoUpAgain = waitTimeAtBottomInSeconds;

		// refill energy from the station
		this.GetComponentInParent<EnergyLevel>().refill();
	}
}
