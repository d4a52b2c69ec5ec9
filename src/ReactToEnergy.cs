using UnityEngine;

/// <summary>
/// This component has no behaviour yet; Start and Update are empty.
/// </summary>
public class ReactToEnergy : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
