/*
 * Loads scenes by name or build index and quits the application; when SplashtoStartDelay is
 * positive, Start schedules the next scene after that many seconds.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour {

	public float SplashtoStartDelay;


	// Use this for initialization
	void Start () {
		if (SplashtoStartDelay <= 0) {
			Debug.Log("Level Auto Load Disabled");
		} else {
			// Invoke finds the method by its name string, so renaming LoadNextLevel would silently
			// stop the auto-load.
			Invoke ("LoadNextLevel", SplashtoStartDelay);
		}
	}
	
	public void LoadLevel(string name){
		Debug.Log ("Load level requested for " + name);
		Application.LoadLevel (name);
	}
	
	public void RestartLevel () {
		print ("Ball fell.Restarting Level");
		Application.LoadLevel (Application.loadedLevel);
	}

    public void QuitRequest(){

        Debug.Log("I want to quit");

        Application.Quit();

    }
	public void LoadNextLevel(){
		Application.LoadLevel (Application.loadedLevel + 1);
	}
}
