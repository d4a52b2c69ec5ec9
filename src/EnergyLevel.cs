using UnityEngine;

/// <summary>
/// Keeps the drone's energy as an integer and drains it every frame by base use, sensor use and
/// carrying.
/// </summary>
public class EnergyLevel : MonoBehaviour
{
    public UpdateNumber energyResourceIndicator;

	public int CurEnergy;
	public int MaxEnergy = 10000;

	public int Drain;

	public int EnergyAmountForSensor;
	public int EnergyAmountForTransporting;

	private GameObject m_player;
	private GameObject m_sensor;
	private GameObject m_quadro;
	
	public void refill() 
	{
		CurEnergy = MaxEnergy;
		Debug.Log("[EnergyLevel] Energy refilled.");
		updateIndicator ();
	}

	private void updateIndicator() {
		energyResourceIndicator.setCurrentFill (CurEnergy);
	}

	// return value between 0-1
	public float getCurEnergyAmountInPercentage() {
		return (float) this.CurEnergy / (float) this.MaxEnergy;
	}

	// Use this for initialization
	void Start ()
	{
		CurEnergy = MaxEnergy;
		// Start sets Drain to 1, which overrides any value set in the Inspector.
		Drain = 1;
		energyResourceIndicator.setMaxFill(MaxEnergy);

		this.m_sensor = GameObject.Find ("Sensor");
		this.m_quadro = GameObject.Find ("Quadrocopter");
	}
	
	// Update is called once per frame
	void Update ()
	{
		//Decrease the energy level by the value calculated in (float time
		float energyDecreaseValue = Time.deltaTime * Drain;
		// Each drain is at least 1 a frame because the cast to int would round small values down
		// to zero. For example, at 60 fps with Drain 1, 0.016 becomes 1, so energy falls by about
		// 60 a second.
		energyDecreaseValue = (energyDecreaseValue < 1.0f) ? 1.0f : energyDecreaseValue;
		CurEnergy -= (int) energyDecreaseValue ;

		// The sensor and carry costs are added only when those objects were found in Start.
		if (this.m_sensor && this.m_sensor.GetComponent<Sensor> ().activated) {
			float usedForSensor = Time.deltaTime * EnergyAmountForSensor;
			usedForSensor = (usedForSensor < 1.0f) ? 1.0f : usedForSensor;
			CurEnergy -= (int) usedForSensor;
		}

		if (this.m_quadro && m_quadro.GetComponent<PickUpAnimation>().hasObject())
		{
			float energyForTransport = Time.deltaTime * EnergyAmountForTransporting;
			energyForTransport = (energyForTransport < 1.0f) ? 1.0f : energyForTransport;
			CurEnergy -= (int) energyForTransport;
		}

		//Check if the new energy level equals or is below zero
		checkEnergyLevel ();
	
		// update UI indicator
		updateIndicator ();
	}


	/*
     * Test if the Quadrodrone is out of energy
     */
    void checkEnergyLevel()
    {
		// Reaching zero calls die every frame it stays at zero, because energy is reset to 0
		// rather than refilled; Health ignores the calls after the first.
		if (CurEnergy <= 0)
		{
			//Inform the player that it is dead!
			GameObject.Find ("PlayerHealth").GetComponent<Health> ().die ();
			
			//Reset energy level!
			CurEnergy = 0;
		}
	}
}
