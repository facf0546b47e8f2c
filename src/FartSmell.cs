using UnityEngine;

public class FartSmell : MonoBehaviour {

	public float smellRadius = 5f;

	/// <summary>
	/// Reached through Player's BroadcastMessage; each collider within smellRadius passes the smell up
	/// to its owner, so every collider child of an NPC reaches its NPCSounds.
	/// </summary>
	void OnFart () {
		foreach (Collider smelled in Physics.OverlapSphere(transform.position, smellRadius)) {
			smelled.SendMessageUpwards("OnSmellFart", SendMessageOptions.DontRequireReceiver);
		}
	}
}
