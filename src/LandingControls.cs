using UnityEngine;

public class LandingControls : MonoBehaviour {

	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.L)) {
			this.GetComponent<LandingAnimation>().land();
			Debug.Log("[LandingControls] P was pressed.");
		}
	}
}
