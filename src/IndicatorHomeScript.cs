/*
 * Turns this object about its local z axis so it points from the quadrocopter toward the bunker,
 * using only the x and z parts of their local positions.
 */
using UnityEngine;

public class IndicatorHomeScript : MonoBehaviour {

	public GameObject bunker;
	public GameObject quadrocopter;
	
	private Quaternion rotation = Quaternion.identity;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 bunkerPosition = bunker.transform.localPosition;
		Vector3 quadrocopterPosition = quadrocopter.transform.localPosition;
		
		
		Vector3 difference = bunkerPosition - quadrocopterPosition;
		difference.Normalize ();
		
		// Atan2 ignores the vector's length, so normalizing does not change the angle; a bunker
		// straight along +z gives 90 degrees.
		float rotZ = Mathf.Atan2 (difference.z, difference.x) * Mathf.Rad2Deg;
		
				
		rotation.eulerAngles = new Vector3(0,0, rotZ);
		
		transform.localRotation = rotation;
	}
}
