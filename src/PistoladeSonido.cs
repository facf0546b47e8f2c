using UnityEngine;

public class PistoladeSonido : MonoBehaviour {

    public ParticleSystem circulo;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        if (Input.GetKeyDown(KeyCode.Mouse0)) {

           // Each left click spawns a wave as a child of this object's parent.
           Instantiate(circulo, transform.parent);

        }
	    
	}
}
