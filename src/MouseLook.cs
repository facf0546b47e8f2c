/*
 * Drives the camera as a child of the player. Mouse input builds yaw and pitch targets, which
 * SmoothDamp eases toward. While the parent's PlayerMovement reports grounded, the camera's local
 * position bobs in proportion to the distance walked. HoldObject reads the counter and rotations,
 * and PlayerMovement turns the body to currentYRotation.
 */
using UnityEngine;

public class MouseLook : MonoBehaviour {

	[HideInInspector] public float yRotation, xRotation, currentYRotation;
	private float localPosX, localPosY; 
    [HideInInspector]
	public float headbobStepCounter;
	public float lookSensitivity = 5;
	public float lookSmoothDamp = 0.1f;
	public float headbobSpeed = 1.0f;
	public float headbobAmountX = 1.0f;
	public float headbobAmountY = 1.0f;
	public float eyeHeightRatio = 0.9f; // Percentage of eye height over local scale. At ratio 0.5 eyes are in the middle.
	
	private Vector3 headBob, parentLastPos;
	

	public float currentXRotation;
	private float xRotationV, yRotationV;

	void Start () {

		parentLastPos = transform.parent.position; // set the initial last frame player position
		
		
	}

	void Update () {

		if(transform.parent.GetComponent<PlayerMovement>().grounded) {
			// The counter advances by the distance the parent moved, so bobbing stops when
			// standing still and freezes in the air.
			headbobStepCounter += Vector3.Distance(parentLastPos, transform.parent.position) * headbobSpeed;
			
			localPosX = Mathf.Sin(headbobStepCounter) * headbobAmountX;
			// Vertical uses cos at double rate, giving two dips per side sway; eye height, e.g.
			// scale y 2 and ratio 0.9, adds 1.8 - 1 = 0.8 above centre.
			localPosY = Mathf.Cos(headbobStepCounter * 2) * headbobAmountY * -1
				          + transform.localScale.y * eyeHeightRatio - transform.localScale.y / 2;
			
			headBob = new Vector3(localPosX, localPosY, 0);
			
			transform.localPosition = headBob;
			// Updated only while grounded, so distance covered in the air is added all at once on
			// the first grounded frame.
			parentLastPos = transform.parent.position;
		}

        yRotation += Input.GetAxis("Mouse X") * lookSensitivity;

        xRotation -= Input.GetAxis("Mouse Y") * lookSensitivity;
		// Pitch is clamped to ±90 degrees so the view cannot flip past straight up or down.
		xRotation = Mathf.Clamp(xRotation, -90, 90);

		currentXRotation = Mathf.SmoothDamp(currentXRotation, xRotation, ref xRotationV, lookSmoothDamp);
		currentYRotation = Mathf.SmoothDamp(currentYRotation, yRotation, ref yRotationV, lookSmoothDamp);

		transform.rotation = Quaternion.Euler(currentXRotation, currentYRotation, 0);

	}
}
