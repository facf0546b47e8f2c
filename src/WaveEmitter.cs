using UnityEngine;

public class WaveEmitter : MonoBehaviour {

    public ParticleSystem circulo;
    private AudioSource audio;
    // Use this for initialization
    void Start () {

        audio = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {

        if (Input.GetKeyDown(KeyCode.Mouse0)) {
           
            // The wave gets a fixed 90° world yaw regardless of this object's facing.
            Instantiate(circulo, transform.position, Quaternion.Euler(0f, 90f, 0f));
            audio.Play();
        }
	}
}
