/*
 * Clicking opens the game's page in the store picked by ActiveStore. A Store value other than
 * Google or Amazon does nothing.
 */
using UnityEngine;

public class OpenStore : MonoBehaviour {
	public Store ActiveStore;
	
	
	void OnMouseDown () {
		switch(ActiveStore){
		case Store.Google:
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.blockops");
			break;
			case Store.Amazon:
			Application.OpenURL("http://www.amazon.com/dp/B000EXAMPLE1");
			break;
		}
	}
}
