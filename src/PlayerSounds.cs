/*
 * Plays clips from playerSounds on this object's AudioSource. Index 0 or 1 plays on OnFart, 3 on
 * OnGetDrunk, and 2 on any frame where Player.finishedDrink is set. The array therefore needs at
 * least four clips.
 */
using UnityEngine;

public class PlayerSounds : MonoBehaviour {

    public AudioClip[] playerSounds;
    private AudioSource audioSource;
    private Player player;


	// Use this for initialization
	void Start () {
        audioSource = GetComponent<AudioSource>();
        player = FindObjectOfType<Player>();
    }
	
	// Update is called once per frame
	void Update () {
	    if(player.finishedDrink)
        {
            audioSource.clip = playerSounds[2];
            audioSource.Play();
        }
	}

    public void OnFart () {

        Debug.Log("PlayerSounds OnFart() Initialized");

        // The integer overload of Random.Range excludes its maximum, so this picks clip 0 or 1.
        audioSource.clip = playerSounds[Random.Range(0, 2)];
        audioSource.Play();
    }

    public void OnGetDrunk () {

        Debug.Log("PlayerSounds OnGetDrunk() Initialized");

        audioSource.clip = playerSounds[3];
        audioSource.Play();

    }
}
