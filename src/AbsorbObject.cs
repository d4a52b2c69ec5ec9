/*
 * Sorts what the drone touches: on a collision with an object tagged PickUp, it reads the resource
 * type from that object's PickUpLogic. Food goes to the Health found under PlayerHealth, and Metal
 * or Plastic goes to the Inventory found under PlayerInventory. Start must find both objects by
 * name before any collision.
 */
using UnityEngine;

public class AbsorbObject : MonoBehaviour
{

	[Header("Resource Receiver")]
	public Health health;
	public Inventory playerInventory;
		public Health playerHealth;

	// Use this for initialization
	void Start ()
	{
		playerInventory = GameObject.Find ("PlayerInventory").GetComponent<Inventory> ();
			playerHealth = GameObject.Find("PlayerHealth").GetComponent<Health>();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	private void OnCollisionEnter(Collision collision) {
		Debug.Log ("[AbsorbObject] collidertag: " + collision.collider.tag);
		if (collision.collider.tag == "PickUp") {
			Debug.Log("[AbsorbObject] I got an object!!");
			// Assumes every PickUp-tagged collider carries a PickUpLogic on the same object.
			Resource resourceType = collision.collider.gameObject.GetComponent<PickUpLogic>().getResourceType();
			if(resourceType == Resource.Food) {
				playerHealth.pushFood();
			} else if (resourceType == Resource.Metal || resourceType == Resource.Plastic) {
				
				
				playerInventory.addResource(resourceType);
			}
			Debug.Log("[AbsorbObject] absorbed " + resourceType);
			// Runs for every PickUp type, so a type neither branch handles is still removed.
			Destroy(collision.collider.gameObject);
		}
	}

}
