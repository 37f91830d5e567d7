using UnityEngine;

public class AmmoniteSplash : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Invoke("NextScene", 3f);
	}
	
	void NextScene(){
		Application.LoadLevel("SplashAd");
	}
}
