/*
 * Keeps this object level with the player, shifted by offset along world x every frame, and plays
 * its AudioSource on a repeating timer that Start launches as a coroutine.
 */
using UnityEngine;
using System.Collections;

public class Alice : MonoBehaviour {

    private Vector3 dynamicPos;
    private Player newPlayer;
    public int offset;
    private MouseLook mouseLook;
    private AudioSource audio;

	// Use this for initialization
	void Start () {
        newPlayer = FindObjectOfType<Player>();
        mouseLook = FindObjectOfType<MouseLook>();
        audio = GetComponent<AudioSource>();

        StartCoroutine(PlaySteps());

	}
	
	// Update is called once per frame
	void Update () {

        dynamicPos = new Vector3(newPlayer.transform.position.x + offset, newPlayer.transform.position.y, newPlayer.transform.position.z);
        transform.position = dynamicPos;

        }

    IEnumerator PlaySteps()
    {
        for (int i = 0; i < 5; i++)
        {

            yield return new WaitForSeconds(1f);
            // Resetting i to 0 keeps the loop from ever ending; the loop's increment then resumes
            // at 1, so the sound first plays after 5 seconds and then every 4 seconds.
            if (i == 4) { audio.Play(); i = 0; }
        }
        

    }
}
