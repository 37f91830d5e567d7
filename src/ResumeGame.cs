/*
 * Resume button inside the pause menus. Offline, it asks the PauseMenu on the Pause object to
 * close the menu and restore time. Online, it just hides MPMenu.
 */
using UnityEngine;

public class ResumeGame : MonoBehaviour {

	void Update () {
		 if(Input.touchCount > 0){       
	    //store the Touch struct in a variable called 'touch'
	      foreach (Touch touch in Input.touches){
	           if(touch.phase == TouchPhase.Began){         
		              if(guiTexture.HitTest( touch.position )){
		              	
		              	if(Network.peerType == NetworkPeerType.Disconnected){
							// A touch calls HideMenu, which always closes. A click calls
							// ToggleMenu, which closes only while showMenu is true and otherwise
							// pauses again.
							GameObject.Find("Pause").GetComponent<PauseMenu>().HideMenu();
		              		
		              	}
		              	else{
		              		GameObject.Find("MPMenu").SetActive(false);
		              	}
		              } 
	           }
	      }
	  }
	}

	void OnMouseDown ()
	{
		if (Network.peerType == NetworkPeerType.Disconnected)
			GameObject.Find ("Pause").GetComponent<PauseMenu> ().ToggleMenu ();
		else {
			GameObject.Find("MPMenu").SetActive(false);
		}
	}
}
