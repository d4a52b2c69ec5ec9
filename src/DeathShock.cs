using UnityEngine;

/// <summary>
/// Jitters the object around the position saved in Start every frame.
/// </summary>
public class DeathShock : MonoBehaviour {
	
	private Vector3 position = new Vector3(); // Location before shaking
	private Vector3 shock = new Vector3(); // Shake direction
	
	// Use this for initialization
	void Start () {
		position = transform.localPosition; // Save position
	}
	
	// Update is called once per frame
	void Update () {
	       // The offsets are only ever positive, up to 5 on x and 20 on z, so the shake sits to
	       // one side of the saved position. y stays at the saved height.
	       shock.x = position.x + (Random.value * 5); 
	       shock.y = position.y;
		   shock.z = position.z + (Random.value * 20);
		   transform.localPosition = shock;
	}
}
