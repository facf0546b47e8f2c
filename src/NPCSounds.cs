using UnityEngine;

public class NPCSounds : MonoBehaviour {

    public AudioClip[] npcSounds;
    private AudioSource audioSource;
    public bool disgusted;

	// Use this for initialization
	void Start () {
        audioSource = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Reached by message; disgusted is never reset here, so the clip plays once per NPC.
    /// </summary>
    void OnSmellFart()
    {
        if (!disgusted) // debido al sistema de detección el evento se ejecuta para cada una de las coillider children, haciendo disgusted = true evitamos repetidas ejecuciones.
        {
            // npcSounds needs at least one clip.
            audioSource.clip = npcSounds[0];
            audioSource.Play();
            disgusted = true;
        }
        
    }
}
