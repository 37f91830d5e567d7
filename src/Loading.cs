/*
 * Reads the level chosen earlier from PlayerPrefs and shows that level's loading image. A tap or
 * click then swaps the tap prompt for a loading label and loads the level.
 */
using UnityEngine;

public class Loading : MonoBehaviour
{
	string nextLevel;
	// Use this for initialization
	void Start ()
	{
		// GetString returns an empty string when the key was never set, so a first run falls back
		// to MiddleEast.
		nextLevel = PlayerPrefs.GetString("CurrentLevel");
		if(nextLevel == string.Empty)
			nextLevel = "MiddleEast";
		
		
		// The scene must hold an object named Loading_ followed by the level name, for example
		// Loading_MiddleEast.
		GameObject.Find("Loading_" + nextLevel).GetComponent<GUITexture>().enabled = true;
	}
	
	void Update ()
	{
		 if(Input.touchCount > 0){       
	    //store the Touch struct in a variable called 'touch'
	      foreach (Touch touch in Input.touches){
	           if(touch.phase == TouchPhase.Began){         
		              if(guiTexture.HitTest( touch.position )){
		               	GameObject.Find("LoadingText").GetComponent<GUIText>().enabled = true;
						GameObject.Find("TapToContinue").GetComponent<GUIText>().enabled = false;
						Application.LoadLevel(nextLevel);
		              } 
	           }
	      }
	  }
	}

	void OnMouseDown ()
	{
				GameObject.Find("LoadingText").GetComponent<GUIText>().enabled = true;
		GameObject.Find("TapToContinue").GetComponent<GUIText>().enabled = false;
				Application.LoadLevel(nextLevel);
	}
}
