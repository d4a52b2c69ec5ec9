using UnityEngine;

/// <summary>
/// Lowers the drone to an object below it, attaches the object as a child, and lifts it back.
/// Releasing the object starts a cooldown before the next pickup.
/// </summary>
public class PickUpAnimation : MonoBehaviour
{

	public float speed = 2.0f; 
	public float waitTimeAtBottomInSeconds = 0.3f;
	public float waitTimeUntilNextPickup = 1.0f; // after you released an object, you need to wait 
	public float offsetY = 0.5f;
	public float raycastLength = 1000;
	
	private bool m_animationActive;
	private float m_endPositionY ;
	private float m_startPositionY;
	private Vector3 m_translationVector;
	private RaycastHit m_raycastHit;
	private GameObject m_carriedObject;
	private bool m_hasObject;
	private float m_timeTillGoUpAgain;
	private float m_timeTillPickupIsPossible;
	private State m_currentState; 

	/// <summary>
	/// The states run in this order: None, DriveDown, Wait, DriveUp, None. CoolDown is entered only
	/// on release.
	/// </summary>
	enum State {
		None,
		DriveDown,
		Wait,
		DriveUp,
		CoolDown // restricts you from taking an object after dropping one
	}

	// are we in a animation or idle?
	public bool isAnimationActive() {
		return m_animationActive;
	}

	/**
	 * Either drop/release or get an object
	 */
	public void toggle() {
		Debug.Log ("[PickUpAnimation] toggle");
		// An animation in progress blocks both taking and dropping an object.
		if (m_animationActive) {
			Debug.Log("[PickupAnimation] already running ... ");
			return;

		}

		if (m_hasObject) {
			releaseObject ();
		} else {
			pickUp ();
		}
	}
	
	public void releaseObject() {
		Debug.Log("[PickupAnimation] release Object");
		if (m_hasObject) {
			Debug.Log(m_carriedObject);
			// The object is detached from the drone, so it stops moving with it.
			m_carriedObject.transform.SetParent(null);
			m_carriedObject = null;
			m_hasObject = false;
			
			// make the object subjected to gravity again.
			m_raycastHit.rigidbody.useGravity = true;

			// wait again
			m_timeTillPickupIsPossible = waitTimeUntilNextPickup;

			// CoolDown State
			m_currentState = State.CoolDown;
			Debug.Log("[PickupAnimation] released.");
		} else {
			Debug.Log("[PickupAnimation] release Object - I do not have anything.");
		}
	}

	public RaycastHit getRaycastHit() {
		return m_raycastHit;
	}

	/**
	 * Take an object, if there is one or do nothing.
	 * Called from PickUpController on Input
	 */
	public void pickUp() {
		Debug.Log ("[PickUpAnimation] Starting...");
		
		if (m_hasObject) {
			Debug.Log("[PickUpAnimation] Can't take another object, I already have one - READY.");
			return;
		}

		if (m_currentState == State.CoolDown) {
			Debug.Log("[PickUpAnimation] CoolDown time, can't take an object now - READY.");
			Debug.Log("[PickUpAnimation] CoolDown time = " + m_timeTillPickupIsPossible);
			return;
		}

		if (m_animationActive) {
			Debug.Log ("[PickUpAnimation] Animation already running - READY.");
			return;
		}

		// performRaycast stores the hit, and startPickupAnimation and takeObject read from it.
		if (!performRaycast()) {
			Debug.Log("[PickUpAniamtion] There is no object under me - READY.");
			return;
		}
		
		startPickupAnimation ();
	}
	
	public bool performRaycast() {
		Vector3 fwd = transform.TransformDirection(Vector3.down);

		RaycastHit hit;
		// Only colliders on "RaycastLayer" can be picked up.
		int layerMask = LayerMask.GetMask ("RaycastLayer");
		if (Physics.Raycast(transform.position, fwd, out hit, raycastLength, layerMask))
		{
			m_raycastHit = hit;
			return true;
		}
		return false;
	}

	// Use this for initialization
	void Start () {
		m_animationActive = false;
		m_currentState = State.None;
		m_hasObject = false;
		m_carriedObject = null;
	}
	


	
	// Update is called once per frame
	void FixedUpdate () {
		// Take a break before trying new pickups again!
		if (m_currentState == State.CoolDown) {
			// Runs in FixedUpdate, so Time.deltaTime here is the fixed timestep.
			m_timeTillPickupIsPossible -= Time.deltaTime;
			Debug.Log("[PickUpAnimation] fixedupdate -= " + Time.deltaTime + " => "+ m_timeTillPickupIsPossible);
			if (m_timeTillPickupIsPossible <= 0.0f) {
				// you can pick things up again..
				m_currentState = State.None;
			}
		} else if (!m_animationActive ) { // Perform nothing when the animation is not active
			return;
		}
		
		// Pickup animation
		if (m_currentState == State.Wait) {
			m_timeTillGoUpAgain -= Time.deltaTime;
			if (m_timeTillGoUpAgain <= 0.0f) {
				m_currentState = State.DriveUp;
			}
		} else {
			if (m_currentState == State.DriveDown) {
				// check if we are at the lowest point
				if (transform.position.y <= m_endPositionY) {
					// Reversing y makes the same vector carry the drone back up after the wait.
					m_translationVector.y = -m_translationVector.y;
					takeObject ();
				}
			} 
			
			if (m_currentState == State.DriveUp) {
				// check if we are at the initial position
				if (transform.position.y >= m_startPositionY) {
					// Snaps exactly to the start height so that overshoot does not pile up across
					// pickups.
					transform.position = new Vector3(transform.position.x, m_startPositionY, transform.position.z);
					m_animationActive = false;
					finishPickup();
					return;
				}
			}	
		}
	
		if (m_currentState == State.DriveUp || m_currentState == State.DriveDown) {
			transform.Translate (m_translationVector * speed * Time.deltaTime);
		}
	}

	/**
	 * Starts the animation towards the object found by the saved raycastHit.
	 */
	private void startPickupAnimation() {
		m_animationActive = true;
		m_currentState = State.DriveDown;

		m_startPositionY = transform.position.y;
		// Stops offsetY above the hit point. For example, a distance of 10.5 with offset 0.5 gives
		// a drop of 10.
		float distance = m_raycastHit.distance - offsetY;
		m_endPositionY = m_startPositionY - distance;
		m_translationVector = new Vector3(0, -distance, 0);

		transform.FindChild ("Audio_grabAndBreak").audio.Play ();

		enableQuadroController(false);

		// disable hint indicator
		m_raycastHit.collider.gameObject.GetComponentInChildren<ResourceObject>().enableIndication(false);

	}
	
	private void takeObject() {
		m_currentState = State.Wait;
		m_carriedObject = m_raycastHit.collider.gameObject; // take the resource object's instance
		
		Debug.Log (m_raycastHit.collider.gameObject.transform.parent);
		// Making the object a child of the drone carries it along on the way up.
		m_raycastHit.collider.gameObject.transform.SetParent(this.gameObject.transform);
		
		m_hasObject = true;
		// do not use gravity anymore!
		m_raycastHit.rigidbody.useGravity = false;
		
		Debug.Log ("[PickUpAnimation] [takeObject] parent = " + m_carriedObject.transform.parent);
		m_timeTillGoUpAgain = waitTimeAtBottomInSeconds;
	}
	
	// stop the animation
	private void finishPickup() {
		Debug.Log ("[PickUpAniamtion] Ready!");
		m_animationActive = false;
		m_currentState = State.None;

		enableQuadroController(true);
		Debug.Log ("[PickUpAnimation] [finishPickup] parent = " + m_carriedObject.transform.parent);
	}

	private void enableQuadroController(bool enable) {
		this.GetComponent<QuadroController>().enabled = enable;
	}

	public bool hasObject() {
		return this.m_hasObject;
	}
}
