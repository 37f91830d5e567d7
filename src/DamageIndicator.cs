using UnityEngine;
using System;

public class DamageIndicator : MonoBehaviour {

	private DateTime lastHit = DateTime.Now;
	private int flashDuration = 250;

	// Use this for initialization
	void Start () {
		guiTexture.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(guiTexture.enabled && (DateTime.Now - lastHit).TotalMilliseconds > flashDuration)
			guiTexture.enabled = false;
	}

	void FlashWhenHit () {
		lastHit = DateTime.Now;
		guiTexture.enabled = true;
	}
}
