using UnityEngine;

/// <summary>
/// The P key toggles between picking up and dropping an object.
/// </summary>
public class PickUpController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.P)) {
			this.GetComponent<PickUpAnimation>().toggle();
			Debug.Log("[PickupController] P was pressed.");
		}
	}
}
