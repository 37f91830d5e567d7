/*
 * Pause button during play. Offline, a tap or click shows the PauseMenu object and sets
 * Time.timeScale to 0. Online, it only shows the MPMenu object and the game keeps running.
 * HideMenu and ToggleMenu are public so other buttons such as ResumeGame can close the menu and
 * restore time, and showMenu holds the paused state that all these paths share. Start must run
 * first, since it caches and hides both menu objects.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour
{
	bool showMenu = false;

	GameObject pauseMenuObject;
	GameObject mPMenuObject;

	/// <summary>
	/// Half the screen wide and a third of it high, placed one-eighth down. With integer math,
	/// 800x480 gives x 200, y 60 and a size of 400x160.
	/// </summary>
	Rect menuRect = new Rect(Screen.width / 2 - Screen.width / 4, Screen.height / 8, Screen.width / 2, Screen.height / 3);

	void Start ()
	{
		pauseMenuObject = GameObject.Find ("PauseMenu");
		// GameObject.Find does not see inactive objects, so each menu is looked up while still
		// active and then hidden. The cached reference is what later shows it again.
		pauseMenuObject.SetActive (false);

		mPMenuObject = GameObject.Find ("MPMenu");
		mPMenuObject.SetActive (false);

	}

	void Update(){
		 if(Input.touchCount > 0){       
	    //store the Touch struct in a variable called 'touch'
	      foreach (Touch touch in Input.touches){
	           if(touch.phase == TouchPhase.Began){         
		              if(guiTexture.HitTest( touch.position )){
		              	if(Network.peerType == NetworkPeerType.Disconnected){
						pauseMenuObject.SetActive (true);
						Time.timeScale = 0;
						showMenu = true;
					}
					else{
						mPMenuObject.SetActive(true);
					}
					// Every pause touch shows an interstitial if one is ready, and then requests
					// the next one.
					if (AdMobAndroid.isInterstitalReady()) {
						AdMobAndroid.displayInterstital();
						AdMobAndroid.requestInterstital("YOUR_INTERSTITIAL_AD_UNIT_ID");
					}
		              } 
	           }
	      }
	  }
	}
	
	void OnMouseDown ()
	{
		if (Network.peerType == NetworkPeerType.Disconnected)
			ToggleMenu ();
		else {
			mPMenuObject.SetActive (true);
		}
	}

	/// <summary>
	/// Keeps the size and moves the rect to the middle of the screen. For example, 400x160 on
	/// 800x480 gives x 200 and y 160.
	/// </summary>
	Rect CenterRectangle (Rect someRect)
	{
		someRect.x = (Screen.width - someRect.width) / 2;
		someRect.y = (Screen.height - someRect.height) / 2;

		return someRect;
	}

	public void HideMenu ()
	{
		showMenu = false;
		pauseMenuObject.SetActive (false);
		Time.timeScale = 1;
	}

	public void ToggleMenu ()
	{
		// Flips the paused state and keeps the menu's visibility and the time scale in step with
		// it.
		showMenu = !showMenu;
		if (showMenu) {
			pauseMenuObject.SetActive (true);
			Time.timeScale = 0;
		} else {
			pauseMenuObject.SetActive (false);
			Time.timeScale = 1;
		}
	}

	void OnGUI ()
	{

	}
	 
	void DrawMenu (int windowID)
	{
		Screen.showCursor = true;

		GUILayoutOption[] o = new GUILayoutOption[]{ GUILayout.MinHeight(64) };
		GUIStyle centeredStyle = new GUIStyle();
		centeredStyle.font = (Font) Resources.Load("Commodore");
       GUILayout.BeginVertical();
        if (GUILayout.Button("Resume",o)) {
           ToggleMenu();
        }
        if (GUILayout.Button("Save and quit",o)) {
            // Time.timeScale is global and carries over to the next scene, so it is reset before
            // leaving.
            Time.timeScale = 1.0f;
            Application.LoadLevel("MainMenu");
        } 
         GUILayout.EndVertical();
	}
}
