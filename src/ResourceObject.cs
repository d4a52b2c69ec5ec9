using UnityEngine;

/// <summary>
/// Shows a resource's hint UI and particles once the sensor is active and the resource is within 50
/// units.
/// </summary>
public class ResourceObject : MonoBehaviour {
	
	public Canvas ResourceUI;
	public ParticleSystem Particles;
	public Resource resourceType;
	
	/// <summary>
	/// Once discovered, the resource is never tested again.
	/// </summary>
	private bool discovered = false; // hint indicator on
	private Sensor sensorRef;

	public void enableIndication(bool enable) {
		this.ResourceUI.gameObject.SetActive(enable);
		this.Particles.gameObject.SetActive(enable);
	}
	
	// Use this for initialization
	void Start () {
		// retrieve the sensor instance.
		this.sensorRef = UnityEngine.Object.FindObjectOfType<Sensor>();
		enableIndication (false);
	}

	private bool isResourceInRange() {
		return Vector3.Distance (sensorRef.transform.position, this.transform.position) < 50.0f;
	}

	// Update is called once per frame
	void Update () {
		// activate resource indicator if:
		if (sensorRef.activated && !discovered) {
			Resource displayedResource = sensorRef.resourceType;
			// With any sensor type other than Metal, every resource in range is discovered. Metal
			// discovers only metal resources.
			if (displayedResource != Resource.Metal) { // sensor shows every kind of object
				if (isResourceInRange()) {
					setDiscovered();
				}
				return;
			}
			if (isResourceInRange() && this.resourceType.Equals (sensorRef.resourceType)) {
				// sensor shows only this kind of object 
				setDiscovered();
			}
		}

	}

	void setDiscovered() {
		enableIndication (true);
		discovered = true; // no further tests
		print("Discovered!");
	}
}
