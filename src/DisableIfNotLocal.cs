using UnityEngine;

public class DisableIfNotLocal : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Removes the whole object, children included, on every peer except its owner.
		if(!networkView.isMine) {
			Debug.Log("Destroying");
			Destroy(gameObject);
		}
	}
}
