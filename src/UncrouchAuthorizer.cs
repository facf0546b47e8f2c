using UnityEngine;

public class UncrouchAuthorizer : MonoBehaviour {
	
	public Transform playerTransform;

	[HideInInspector]
	public bool collisionDetected;

	private float xAbovePlayer, yAbovePlayer, zAbovePlayer;
	public float floatAbovePlayer = 0.1f; // Small offset between the player and the sphere's center
	private Vector3 sphereAbovePlayer;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		xAbovePlayer = playerTransform.position.x;
		zAbovePlayer = playerTransform.position.z;
		// Places the sphere just above the capsule top: scaled half-height plus half the sphere's
		// scale plus the gap; height 2, scale 1, sphere 0.5 give 1 + 0.25 + 0.1 = 1.35.
		yAbovePlayer =
			+ playerTransform.position.y
			+ playerTransform.GetComponent<CapsuleCollider>().height * playerTransform.localScale.y / 2
			+ transform.localScale.y / 2
			+ floatAbovePlayer;
		
		sphereAbovePlayer = new Vector3(xAbovePlayer, yAbovePlayer, zAbovePlayer);
		
		transform.position = sphereAbovePlayer;
	}

	void OnTriggerStay() {
		// Any trigger overlap above the head blocks standing up in PlayerMovement.
		collisionDetected = true;
	}

	void OnTriggerExit() {
		collisionDetected = false;
	}
}
