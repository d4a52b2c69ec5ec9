using UnityEngine;

/// <summary>
/// Gives the resource type of a pickup, read from the first ResourceObject among its children.
/// </summary>
public class PickUpLogic : MonoBehaviour
{
	// reference to sibling (children) object.
	private ResourceObject m_resourceObjectScript;

	/// <summary>
	/// Works only after Start has run; before that the reference is null.
	/// </summary>
	public Resource getResourceType() {
		return m_resourceObjectScript.resourceType;
	}

	/// <summary>
	/// This only ever hides the indicator, because it is called with true and passes the inverse.
	/// </summary>
	void setPickedUp(bool isPickedUp) {
		if (isPickedUp) {
			// visual hint indication
			m_resourceObjectScript.enableIndication(!isPickedUp);
		}
	}

	// Use this for initialization
	void Start ()
	{
		// search for the first resource object in the children
		m_resourceObjectScript = GetComponentInChildren<ResourceObject> ();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
