/*
 * Clicking removes any Music object, restores normal time after a pause and returns to MainMenu.
 */
using UnityEngine;

public class SaveAndQuit : MonoBehaviour {

	void Update () {
		 
	}
	void OnMouseDown ()
	{
				if(GameObject.Find("Music") != null)
					Destroy(GameObject.Find("Music"));
				Time.timeScale = 1.0f;
				Application.LoadLevel ("MainMenu");
	}
}
