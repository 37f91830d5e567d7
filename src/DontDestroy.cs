using UnityEngine;

public class DontDestroy : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		// Keeps the whole object, not just this component, alive across scene loads.
		DontDestroyOnLoad(transform.gameObject);
	}
}
