/*
 * Keeps the camera's offset from the player fixed by applying the player's local movement each
 * frame to a stored camera location.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {
	
	public GameObject player;
	private Vector3 location;
	private Vector3 lastPlayerLocation;

	// Use this for initialization
	void Start () {
	    location = this.transform.localPosition;
		lastPlayerLocation = player.transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
	    Vector3 playerTranslation = lastPlayerLocation - player.transform.localPosition;           
		// Translation is old minus new, so subtracting it adds the move: a player going from x 0
		// to 3 gives -3, and the camera gains 3.
		location -= playerTranslation;
		this.transform.localPosition = location;
		lastPlayerLocation = player.transform.localPosition;
	}
}
