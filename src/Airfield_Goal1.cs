/*
 * Hides Goal2 at start. A player entering this trigger reveals Goal2, which lets its end goal
 * fire, shows a HUD message and removes this goal.
 */
using UnityEngine;

public class Airfield_Goal1 : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GameObject.Find("Goal2").GetComponent<MeshRenderer>().enabled = false;
	}
	
	void OnTriggerEnter (Collider other) {
		if (other.gameObject.tag == "Player") {
			GameObject.Find("Goal2").GetComponent<MeshRenderer>().enabled = true;

			GameObject HUDMessage = (GameObject)Resources.Load("HUDMessage");
			// The text is set on the loaded prefab, so the copy made next shows it.
			HUDMessage.GetComponent<GUIText>().text = "You've stolen the keys to the helicopter.\nGet to the chopper!";
			Instantiate(HUDMessage);
					
			Destroy(gameObject);
		}
	}
}
