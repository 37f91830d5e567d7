/*
 * Once its mesh is visible, a player entering this trigger queues Airfield and loads the Loading
 * scene.
 */
using UnityEngine;

public class Facility_EndGoal : MonoBehaviour {
	
	void OnTriggerEnter (Collider other) {
		if (!GetComponent<MeshRenderer>().enabled) return;
		
		if (other.gameObject.tag == "Player") {
			PlayerPrefs.SetString("CurrentLevel", "Airfield");
			Application.LoadLevel("Loading");
		}
	}
}
