using UnityEngine;

/// <summary>
/// The camera is off during Start and Update re-enables it every frame from the first frame on.
/// </summary>
public class CameraHack : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		GetComponent<Camera>().enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		GetComponent<Camera>().enabled = true;
	}
}
