/*
 * Flies the quadrocopter from the Vertical and Horizontal input axes. Input scaled by speed and
 * deltaTime moves a stored location in x and z, clamped to the Min and Max bounds. The height
 * eases toward keeping a floor raycast distance of targetDepth. doVertical and doHorizontal keep
 * tilt angles that decay toward zero, grow with input and are capped at plus or minus maxRotation;
 * these are applied as x and z rotation.
 */
using UnityEngine;

public class QuadroController : MonoBehaviour
{
	[Header("Movement")]
	public float speed = 10.0f;

	[Header("Quadrocopter")]
	public float maxRotation = 5.0f; // 30 Default. more dramatic, 5 realistic
	public float speedToInitRotation = 65.0f;
	private float m_lastV = 0.0f;
	private float m_lastH = 0.0f;
	public Quaternion rotation = Quaternion.identity;
	public Vector3 location ;
	private float height;

	public int MaxX = 2250;
	public int MinX = -2500;
	public int MaxZ = 2400;
	public int MinZ = -2400;

	private float targetDepth = 50.0f;
	
	// Use this for initialization
	void Start ()
	{
		location = this.transform.localPosition;
		height = location.y;
	}


	private void doVertical(float translation) {
		// The tilt moves toward zero by deltaTime times speedToInitRotation and stops at zero
		// instead of crossing it; at 60 fps with the default of 65 this is about 1.08 degrees per
		// frame.
		if (m_lastV > 0.0f) {
			m_lastV -= Time.deltaTime * speedToInitRotation;
			if (m_lastV < 0.0f) {
				m_lastV = 0.0f;
			}
		} else if (m_lastV < 0.0f) {
			m_lastV += Time.deltaTime * speedToInitRotation;
			if (m_lastV > 0.0f) {
				m_lastV = 0.0f;
			}
		}
		// Input is multiplied by 5 and the sum is then capped: a per-frame v of 0.3 adds 1.5
		// degrees, and the total never passes maxRotation.
		m_lastV += translation * 5;
		if (m_lastV >  maxRotation) {
			m_lastV = maxRotation;
		} else if (m_lastV < -maxRotation) {
			m_lastV = -maxRotation;
		}
	}
	
	private void doHorizontal(float translation) {
		if (m_lastH > 0.0f) {
			m_lastH -= Time.deltaTime * speedToInitRotation;
			if (m_lastH < 0.0f) {
				m_lastH = 0.0f;
			}
		} else if (m_lastH < 0.0f) {
			m_lastH += Time.deltaTime * speedToInitRotation;
			if (m_lastH > 0.0f) {
				m_lastH = 0.0f;
			}
		}
		// Subtracted, so positive horizontal input tilts toward negative z rotation.
		m_lastH -= translation * 5;
		if (m_lastH >  maxRotation) {
			m_lastH = maxRotation;
		} else if (m_lastH < -maxRotation) {
			m_lastH = -maxRotation;
		}
	}

	// Update is called once per frame
	void Update ()
	{

		float v = Input.GetAxis ("Vertical") * speed * Time.deltaTime;
		float h = Input.GetAxis ("Horizontal") * speed * Time.deltaTime;

		
		// try to reset to initial values
		doVertical(v);
		doHorizontal(h);
		
		rotation.eulerAngles = new Vector3 (m_lastV, 0.0f, m_lastH);
		transform.localRotation = rotation;
		
		// Built from the stored location rather than the transform, so each frame overwrites the
		// transform from this state.
		Vector3 newLocation = location + new Vector3 (h, 0, v);
		// Set Flying limits
		if(newLocation.x > MaxX)
			newLocation.x = MaxX;
		if(newLocation.x < MinX)
			newLocation.x = MinX;
		if(newLocation.z > MaxZ)
			newLocation.z = MaxZ;
		if(newLocation.z < MinZ)
			newLocation.z = MinZ;

		location = newLocation;

		float depth = getDepth ();
		// The height changes by the depth error times 2 per second: at depth 40 it rises 20 units
		// per second. A missed raycast reads 0, which gives a climb of 100 per second.
		height += (targetDepth - depth) * Time.deltaTime * 2;
		location.y = height;
		transform.localPosition = location;
	}

	public float getDepth() {
		Vector3 fwd = transform.TransformDirection(Vector3.down);
		RaycastHit hit;
		int layerMask = LayerMask.GetMask("Floor");
		// The ray follows local down, so it tilts with the drone, and it only hits colliders on
		// the Floor layer within 1000 units.
		if (Physics.Raycast(transform.position, fwd, out hit, 1000, layerMask)) {
			return hit.distance;
		} else {
			return 0;
		}
	}
}
