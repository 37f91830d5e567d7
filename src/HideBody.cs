using UnityEngine;

public class HideBody : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// Our own body is not drawn for us.
		renderer.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
	}
}
