using UnityEngine;

/// <summary>
/// Turns the UI and particles on once IsDiscovered is set; it never turns them off.
/// </summary>
public class Resource_old : MonoBehaviour
{
	public bool IsDiscovered;
	public Canvas ResourceUI;
	public ParticleSystem Particles;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (IsDiscovered) {
			this.ResourceUI.gameObject.SetActive(true);
			this.Particles.gameObject.SetActive(true);
		}
	}
}
