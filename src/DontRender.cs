using UnityEngine;

public class DontRender : MonoBehaviour {

	public GameObject MyPlayer;

	// Use this for initialization
	void Start () {
		// Hidden only for the owner. Other peers still see it.
		if(MyPlayer.GetComponent<NetworkView>().isMine)
			renderer.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
	}
}
