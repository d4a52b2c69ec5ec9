using UnityEngine;

public class Rotor : MonoBehaviour
{
	public float RotationSpeed = 45.0f;

	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
		// Rotates by a fixed number of degrees each frame, so the spin speed follows the frame
		// rate.
		transform.Rotate (Vector3.up, RotationSpeed);
	}
}
