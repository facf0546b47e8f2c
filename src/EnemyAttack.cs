/*
 * Both Unity message methods are empty, so this component has no effect at runtime.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyAttack : MonoBehaviour {

	void Start () {
	
	}
	

	void Update () {
	
	}
}
