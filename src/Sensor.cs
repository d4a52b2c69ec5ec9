using UnityEngine;

public class Sensor : MonoBehaviour
{
	[Header("Sensor settings")]
	public int range = 5;
	public Resource resourceType;
	public bool activated;
	
	[Header("Sensor sphere animation settings")]
	public float upperLimit = 0.6f;
	public float lowerLimit = 0.1f;
	public float interator = 0.009f;
	float alpha;
	bool maxReached;
	
	// Use this for initialization
	void Start ()
	{
		// range is added to the scale set in the editor instead of replacing it.
		transform.localScale += new Vector3(range,range,range);
	}
	
	/// <summary>
	/// Steps alpha up to upperLimit, then down to lowerLimit, by interator each frame.
	/// </summary>
	void sensorAnimation()
	{
		if(alpha < lowerLimit)
		{
			alpha+=interator;
			maxReached = false;
		}
		else if(maxReached && alpha < upperLimit)
		{
			alpha-= interator;
		}
		else if(alpha > upperLimit)
		{
			alpha-= interator;
			maxReached = true;
		}
		else if(alpha < upperLimit)
		{
			alpha+=interator;
		}
	}

	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.I)) {
			activated = !activated;
			// Color takes values from 0 to 1, so the red, green and blue bytes are divided by 255.
			GetComponent<Renderer>().material.color = new Color(154 / 255f, 7 / 255f, 65 / 255f, activated ? 1f : 0f);
		}
		
		if (activated)
		{
			GetComponent<Renderer>().material.color = new Color(154 / 255f, 7 / 255f, 65 / 255f, alpha);
			sensorAnimation();
		}
	}
}
