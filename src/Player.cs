/*
 * Reads two UI sliders found by name. Holding Fart with a full fart meter broadcasts OnFart and
 * empties the meter. Each frame finishedDrink is set adds 0.125 to the drinking meter.
 */
using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour {

    public GameObject drunkText;
	public bool finishedDrink = false;
	public bool drunk = false;
	private Slider fartMeter;
	private Slider drinkingMeter;

	// Use this for initialization
	void Start () {
       	fartMeter = GameObject.Find ("Farting Meter").GetComponent<Slider>();
		drinkingMeter = GameObject.Find ("Drinking Meter").GetComponent<Slider>();
	}
	
	// Update is called once per frame
	void Update () {



        if(Input.GetButton ("Fart") && fartMeter.value == 1f) {
            BroadcastMessage ("OnFart");
            fartMeter.value = 0f;
		}

		if(finishedDrink) GetDrunk();

	}

	void GetDrunk () {
		drinkingMeter.value += 0.125f;
		// 0.125 is exact in binary, so eight drinks sum to exactly 1 and equality holds; this then
		// broadcasts OnGetDrunk and schedules recovery after 20 s.
		if(drinkingMeter.value == 1) {
			drunk = true;
			BroadcastMessage("OnGetDrunk");
            drunkText.SetActive(true);
            Invoke("DrunkRecovery", 20f);
		}
	}

	void DrunkRecovery () {

        Debug.Log("Initialiazing DrunkRecovery ()");

		drinkingMeter.value = 0;
        drunkText.SetActive(false);
	}
}
