/*
 * Schedules its own object's destruction six seconds after its first frame.
 */
using UnityEngine;

public class Onda : MonoBehaviour {

	void Start () {
	
	}
	

	void Update () {
        Destroy(gameObject, 6f);
	}
}
