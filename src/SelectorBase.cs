/*
 * Spins its object each frame while Rotate is set, around local forward for projectors and around
 * up otherwise. BaseScale is read by SelectorHelper when sizing the "Quad2" child.
 */
using UnityEngine;

[System.Serializable]
public class SelectorBase : MonoBehaviour 
{
	public bool Rotate;
	public float RotateDegreesPerSecond = 15.0f;
	public bool IsProjector;
	public Vector3 BaseScale = Vector3.one;
	
	/// <summary>
	/// Unity calls Reset when the component is added or reset in the editor, restoring these
	/// defaults.
	/// </summary>
	void Reset()
	{
		Rotate = true;
		IsProjector = false;
		RotateDegreesPerSecond = 15.0f;
		BaseScale = Vector3.one;
	}
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Rotate == true)
		{
			// Rate times frame time keeps speed frame-rate independent: 15 degrees per second at a
			// 0.02 s frame turns 0.3 degrees.
			float degreesToRotate = RotateDegreesPerSecond * Time.deltaTime;
			
			if(IsProjector == true)
			{
				transform.Rotate(Vector3.forward, degreesToRotate);
			}
			else
			{
				transform.Rotate(Vector3.up, degreesToRotate);
			}
		}
	}
}
