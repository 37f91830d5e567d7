using UnityEngine;

public class GraphicsQualityManager : MonoBehaviour {
	
	private Camera mainCam;
	private bool setQuality = false;

	// Use this for initialization
	void Start () {
	}
	
	/// <summary>
	/// Prefers Camera.main, otherwise the first enabled camera named "Camera". It may leave mainCam
	/// null.
	/// </summary>
	private void FindCamera() {
		if (Camera.main != null) {
			mainCam = Camera.main;
		} else {
			foreach (Camera cam in Camera.allCameras) {
			if (cam.name == "Camera" && cam.enabled) {
				mainCam = cam;
				break;
			}
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (mainCam == null) {
			FindCamera(); // Comment out this line to manually link the cameras, saves server a few CPU cycles.
		}
		
		// Runs once, on the first frame a camera is found. Later preference changes are not
		// applied.
		if (mainCam != null && !setQuality) {
			string graphicsQuality = PlayerPrefs.GetString("Quality").ToLower();
			
			float fogDistance = RenderSettings.fogEndDistance;
			float renderDistance = mainCam.farClipPlane;
			
			// An empty or unset preference counts as high. Any other unknown value keeps the
			// camera's current far clip.
			if (graphicsQuality == string.Empty || graphicsQuality == "high") {
				renderDistance = 200;
				fogDistance = 300;
			} else if (graphicsQuality == "medium") {
				renderDistance = 60;
				fogDistance = 150;
			} else if (graphicsQuality == "low") {
				renderDistance = 45;
				fogDistance = 70;
			}
			
			mainCam.farClipPlane = renderDistance;
			RenderSettings.fogEndDistance = fogDistance;
			
			setQuality = true;
		}
	}
}
