/*
 * Shows an ad and moves on to MainMenu after five seconds. A touch before then opens the store
 * page picked by ActiveStore and leaves at once.
 */
using UnityEngine;

public class SplashAd : MonoBehaviour
{
	public Store ActiveStore;
	// Use this for initialization
	void Start ()
	{
		Invoke ("NextScene", 5f);
	}

	void Update(){
		// Any touch counts, wherever it lands and in whatever phase.
		if (Input.touchCount > 0) {       
			switch(ActiveStore){
			case Store.Google:
				Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.forestfree");
				
				break;
				case Store.Amazon:
				Application.OpenURL ("http://www.amazon.com/dp/B000EXAMPLE2");
				break;
			}
			NextScene ();
		}
	}

	

	void NextScene(){
		Application.LoadLevel("MainMenu");
	}}
