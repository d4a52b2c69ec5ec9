using UnityEngine;

/// <summary>
/// Walks its object forward at Speed units a second while walking. ResetPosition puts it back where
/// it stood when it started walking.
/// </summary>
public class Walker : MonoBehaviour
{
	public float Speed = 2.0f;

	private bool m_walking;
	private Vector3 m_startPosition;

	public void StartWalking() {
		m_startPosition = transform.position;
		m_walking = true;
	}

	public void StopWalking() {
		m_walking = false;
	}

	public void ResetPosition() {
		transform.position = m_startPosition;
	}

	// Update is called once per frame
	void Update () {
		if (m_walking) {
			transform.Translate (Vector3.forward * Speed * Time.deltaTime);
		}
	}
}
