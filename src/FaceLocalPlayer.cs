using UnityEngine;

public class FaceLocalPlayer : MonoBehaviour {

	private Camera mainCam;

	// Use this for initialization
	void Start () {
		FindCam();
	}
	
	// Update is called once per frame
	void Update () {
		if (mainCam == null) {
			FindCam(); // Comment out this line to manually link the cameras, saves server a few CPU cycles.
		}
		
		if (mainCam != null) {
			// LookAt turns the forward (z) axis toward the camera.
			transform.LookAt(mainCam.transform);
		}
	}
	
	/// <summary>
	/// Unlike Camera.main, this only matches an enabled camera named "Camera". If none is found it
	/// stays null and is retried next frame.
	/// </summary>
	private void FindCam() {
		foreach (Camera cam in Camera.allCameras) {
			if (cam.enabled && cam.name == "Camera") {
				mainCam = cam;
				break;
			}
		}
	}
}
