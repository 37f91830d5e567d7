/*
 * Once visible, this trigger loads the TBC scene when an object named Hostage enters it.
 */
using UnityEngine;

public class City2_EndGoal : MonoBehaviour {
	
	void OnTriggerEnter (Collider other) {
		
		if (!GetComponent<MeshRenderer>().enabled) return;
		
		if (other.gameObject.name == "Hostage") {
			Application.LoadLevel("TBC");
		}
	}
}
