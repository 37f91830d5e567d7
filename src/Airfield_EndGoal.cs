/*
 * Once its mesh is visible, a player entering this trigger queues City and loads the Loading
 * scene.
 */
using UnityEngine;

public class Airfield_EndGoal : MonoBehaviour {
	
	void OnTriggerEnter (Collider other) {
		
		if (!GetComponent<MeshRenderer>().enabled) return;
		
		if (other.gameObject.tag == "Player") {
			PlayerPrefs.SetString("CurrentLevel", "City");
			Application.LoadLevel("Loading");
		}
	}
}
