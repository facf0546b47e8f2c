/*
 * A rigidbody first-person controller. Each Update it scales the body for crouching, caps
 * horizontal speed, damps ground velocity toward zero and turns the body to the camera's yaw. It
 * then adds input force, reduced in the air, and applies jumps. Collision callbacks maintain
 * grounded, which MouseLook also reads. HoldObject reads and writes currentObject and
 * waitFrameForSwitchGuns.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour {
	
	public float distToPickObject = 6.0f;
	public float throwGunUpForce = 100, throwGunForwardForce = 300;
	public GameObject mainCamera;
	
	[HideInInspector]
	public bool grounded = true;
	private Rigidbody rb;
	private float maxSlope = 45.0f;
	
	public float walkAcceleration = 5.0f, walkDeaccelerationTime = 0.5f, maxWalkSpeed = 20.0f, jumpVelocity = 20; // In units per second
	public float walkAccelAirRatio = 0.1f;
	private Vector2 horizontalMovement;
	private float walkDeaccelerationVelx, walkDeaccelerationVelz;
	
	public float crouchRatio = 0.3f;
	public float transitionToCrouchSec = 0.2f;
	private float currentCrouchRatio;
	private float crouchingVelocity;
	private float originalLocalScaleY;
    private float crouchLocalScaleY;
    private float localScaleY;
    Vector3 crouchModifier;
    public GameObject currentObject, currentObjectPlaceholder;
	
	public GameObject uncrouchAuthorizer;


	[HideInInspector]
	public int waitFrameForSwitchGuns = 0;

	void Start () {
		
		rb = GetComponent<Rigidbody>();
		// A ratio of 1 means full height and 0 means crouched; e.g. original height 2 with
		// crouchRatio 0.3 gives 0.6, and ratio 0.5 gives 1.3.
		currentCrouchRatio = 1;
		originalLocalScaleY = transform.localScale.y;
		crouchLocalScaleY = transform.localScale.y * crouchRatio;
		
	}
	

	void Update () {
		
		// Decrements every frame without a floor; HoldObject only tests for <= 0.
		waitFrameForSwitchGuns--;
		
		// Smoothing of crouch
        localScaleY = Mathf.Lerp(crouchLocalScaleY, originalLocalScaleY, currentCrouchRatio);
        // x and z scale are forced to 1 regardless of their starting values.
        crouchModifier = new Vector3(1f, localScaleY, 1f);
		transform.localScale = crouchModifier;

        // Transition to crouch and cap to crouch velocity
        if (Input.GetButton("Crouch")) {
			// Crouching overrides the inspector maxWalkSpeed with 2, and standing sets 12.
			currentCrouchRatio = Mathf.SmoothDamp(currentCrouchRatio, 0f, ref crouchingVelocity, transitionToCrouchSec);
			maxWalkSpeed = 2;
		} else if(!Input.GetButton("Crouch") && !uncrouchAuthorizer.GetComponent<UncrouchAuthorizer>().collisionDetected) {
			currentCrouchRatio = Mathf.SmoothDamp(currentCrouchRatio, 1, ref crouchingVelocity, transitionToCrouchSec);
			maxWalkSpeed = 12;
		}
		
		// Fake walk deacceleration
		horizontalMovement = new Vector2(rb.velocity.x, rb.velocity.z);
		// Normalizing keeps the direction: (9, 12) has magnitude 15, and with a cap of 12 it
		// becomes (7.2, 9.6).
		if(horizontalMovement.magnitude > maxWalkSpeed) {
			horizontalMovement.Normalize();
			horizontalMovement *= maxWalkSpeed;
		}
		
		rb.velocity = new Vector3(horizontalMovement.x, rb.velocity.y, horizontalMovement.y);
		
		// Fake control on ground
		if(grounded) {
			// Damping toward zero every grounded frame acts as friction, which the input force
			// below must overcome.
			rb.velocity = new Vector3(
				Mathf.SmoothDamp(rb.velocity.x, 0, ref walkDeaccelerationVelx, walkDeaccelerationTime),
				rb.velocity.y,
				Mathf.SmoothDamp(rb.velocity.z, 0, ref walkDeaccelerationVelz, walkDeaccelerationTime)
				);
		}
		
		transform.rotation = Quaternion.Euler(0, mainCamera.GetComponent<MouseLook>().currentYRotation, 0);

		// Air resistance
		if(grounded) { 
			rb.AddRelativeForce(
				Input.GetAxis("Horizontal") * walkAcceleration * Time.deltaTime,
				0,
				Input.GetAxis("Vertical") * walkAcceleration * Time.deltaTime
				);
		} else {
			rb.AddRelativeForce(
				Input.GetAxis("Horizontal") * walkAcceleration * walkAccelAirRatio * Time.deltaTime,
				0,
				Input.GetAxis("Vertical") * walkAcceleration * walkAccelAirRatio * Time.deltaTime
				);
		}

		// Jump with acceleration manipulation
		if(Input.GetButtonDown("Jump") && grounded) {
			rb.AddForce(0, jumpVelocity, 0);
		}
		
	}

	void OnCollisionStay(Collision col) {
		foreach(ContactPoint contact in col.contacts) {
			// Only contacts whose normal is within maxSlope (45°) of up count as ground, so steep
			// walls do not.
			if(Vector3.Angle(contact.normal, Vector3.up) < maxSlope) {
				grounded = true;
			}
		}
	}

	void OnCollisionExit() {
		// Leaving any collider clears grounded, even when still on another one, until
		// OnCollisionStay sets it again.
		grounded = false;
	}
	
}
