using UnityEngine;
using System;

public class IdleTimeout : MonoBehaviour {

	private Vector3 lastPosition;
	private Quaternion lastRotation;
	private DateTime lastCheck = DateTime.Now;

	// Use this for initialization
	void Start () {
		lastPosition = transform.position;
		lastRotation = transform.rotation;
		lastCheck = DateTime.Now;
	}
	
	// Update is called once per frame
	void Update () {
		// Any move or turn starts the wait again.
		if(transform.position != lastPosition || transform.rotation != lastRotation) {
			lastPosition = transform.position;
			lastRotation = transform.rotation;
			lastCheck = DateTime.Now;
		} else if((DateTime.Now - lastCheck).TotalSeconds > 60) {
			lastCheck = DateTime.Now;
			if(Network.peerType != NetworkPeerType.Disconnected)
				Network.Disconnect(1000);
			Application.LoadLevel("MainMenu");
		}
	}
}
