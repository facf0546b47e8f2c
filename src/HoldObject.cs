/*
 * Moves a drink in front of the camera while it is held and otherwise hands it back to physics.
 * Each frame, every drink that is not held checks whether the player is near and pressed Interact.
 * If so, it destroys the drink in PlayerMovement.currentObject, raises Player.finishedDrink and
 * becomes the held object itself. PlayerMovement's waitFrameForSwitchGuns stops a second drink
 * from claiming the same press. The sway reuses MouseLook's headbob counter, so the drink bobs in
 * step with the head.
 */
using UnityEngine;

public class HoldObject : MonoBehaviour {

    public GameObject collider;

    private Player player;

    public bool beingHeld = false;

	private GameObject mainCamera;
	private PlayerMovement playerMovement;

	private Rigidbody rb;
	
	private Transform playerTransform;

	private float targetXRotation, targetYRotation;
	private float targetXRotationV, targetYRotationV;

	public float rotateSpeed = 0.3f;

	public float holdHeight = -0.5f;
	public float holdSide = -0.5f;
	public float holdOut = 0.5f;
	
	public float gunbobAmountX = 0.1f;
	public float gunbobAmountY = 0.1f;
	private float currentGunbobX, currentGunbobY;

	/// <summary>
	/// -1 means no throw is pending; it counts down each frame the object is not held, and force is
	/// applied only on the frame it reaches 0.
	/// </summary>
	private int countToThrow = -1;

	void Awake () {

		countToThrow = -1;
		playerTransform = GameObject.FindWithTag("Player").transform;
		mainCamera = GameObject.FindWithTag("MainCamera");
		playerMovement = GameObject.FindWithTag("Player").GetComponent<PlayerMovement>();

		rb = GetComponent<Rigidbody>();

        player = FindObjectOfType<Player>();
		
	}

	void LateUpdate () {
		
		// Same sine and double-rate cosine as MouseLook's camera bob, scaled by the gunbob
		// amounts, so the held drink follows the head's motion.
		currentGunbobX = Mathf.Sin(mainCamera.GetComponent<MouseLook>().headbobStepCounter) * gunbobAmountX;
		currentGunbobY = Mathf.Cos(mainCamera.GetComponent<MouseLook>().headbobStepCounter * 2) * gunbobAmountY * -1;
		
		if(beingHeld) {
            
            playerMovement.currentObject.layer = 8;    // Mientras sostenemos el obj, lo situamos en un Layer donde no se detecta
			rb.useGravity = false;
			collider.GetComponent<MeshCollider>().enabled = false;

            // Clearing this every held frame turns the swap's finishedDrink = true into a
            // one-frame pulse: Player and PlayerSounds see it in their Update before this
            // LateUpdate clears it.
            player.finishedDrink = false;
			
			// The hold offset is rotated by the smoothed yaw only, so pitching the camera changes
			// the drink's tilt but not where it sits.
			transform.position = mainCamera.transform.position + Quaternion.Euler(0, targetYRotation, 0)
				* new Vector3(holdSide + currentGunbobX, holdHeight + currentGunbobY, holdOut);
			
			// SmoothDamp makes the drink's rotation trail the camera by roughly rotateSpeed
			// seconds instead of snapping to it.
			targetXRotation = Mathf.SmoothDamp(targetXRotation, mainCamera.GetComponent<MouseLook>().xRotation, ref targetXRotationV, rotateSpeed);
			targetYRotation = Mathf.SmoothDamp(targetYRotation, mainCamera.GetComponent<MouseLook>().yRotation, ref targetYRotationV, rotateSpeed);

			if (playerMovement.currentObject.tag == "Beer")
            {
				transform.rotation = Quaternion.Euler(targetXRotation, targetYRotation, 0);
			}
            else
            {
				transform.rotation = Quaternion.Euler(targetXRotation, targetYRotation, 0);
			}
		}
		
		if(!beingHeld) {
			
		    gameObject.layer = 0;    
			rb.useGravity = true;
			collider.GetComponent<MeshCollider>().enabled = true;
			
			countToThrow--;
			if (countToThrow == 0) {
                //Throw an object after grabbing another object
				rb.AddRelativeForce(0, playerMovement.throwGunUpForce, playerMovement.throwGunForwardForce);	
			}

			//We have this bit for future upgrade to automatically switch guns from a distance
			if(Vector3.Distance(transform.position, playerTransform.position) < playerMovement.distToPickObject &&
			   Input.GetButtonDown("Interact")
			   && playerMovement.waitFrameForSwitchGuns <= 0) {
				
                playerMovement.currentObject.GetComponent<HoldObject>().beingHeld = false;
                playerMovement.currentObject.GetComponent<HoldObject>().countToThrow = 2;

                Debug.Log("Drank your " + playerMovement.currentObject + "and grabbed another drink");
                player.finishedDrink = true;
                Destroy(playerMovement.currentObject);

				playerMovement.currentObject = gameObject;
				beingHeld = true;
				// Starting half a turn from the camera's yaw makes the new drink visibly swing
				// round to face forward as the damping catches up.
				targetYRotation = mainCamera.GetComponent<MouseLook>().yRotation - 180;
				// Other drinks run their LateUpdate later in the same frame and would see the same
				// button press; the value 2 blocks them until PlayerMovement has counted it down.
				playerMovement.waitFrameForSwitchGuns = 2;
			}
		}
		
	}
	
}
