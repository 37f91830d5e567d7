using UnityEngine;
using System;

public class AnimationHack : MonoBehaviour {
	private DateTime lastAnim = DateTime.Now;
	private int duration = 10000;

	// Use this for initialization
	void Start () {
		// Only copies owned by other peers keep playing this.
		if(networkView.isMine)
			this.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		// Plays f_hit once every 10000 ms of wall-clock time.
		if((DateTime.Now - lastAnim).TotalMilliseconds > duration) {
			lastAnim = DateTime.Now;
			animation.Play("f_hit");
		} 
	}
}
