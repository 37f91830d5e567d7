/*
 * Runs on each player copy and keeps it across level loads. Copies owned elsewhere lose input,
 * look, health, score and block placing, while the owned copy turns on its camera, audio listener
 * and gun camera.
 */
using UnityEngine;

public class DisableControls : MonoBehaviour {

	public Camera camera;
	public Camera bodyCamera;
	public Camera gunCamera;
	public GameObject weapons;


	// Use this for initialization
	void Start () {
		DontDestroyOnLoad(gameObject);
		
		if (!networkView.isMine) {
			(gameObject.GetComponent("FPSInputController") as MonoBehaviour).enabled = false;
			(gameObject.GetComponent("VCFirstPersonControl") as MonoBehaviour).enabled = false;
			(gameObject.GetComponent("TouchLook") as MonoBehaviour).enabled = false;
			(camera.GetComponent("TouchLook") as MonoBehaviour).enabled = false;
			GetComponent<HealthController>().enabled = false;
			GetComponent<Score>().enabled = false;
			GetComponent<BlockPlacer>().enabled = false;
		} else {
			camera.enabled = true;
			camera.GetComponent<AudioListener>().enabled = true;
			gunCamera.enabled = true;
		}
	}
}
