/*
 * Reload button drawn as GUI text. Once enabled, a touch that begins on it or a mouse click
 * reloads the local WeaponManager, at most once per second. Offline, the manager is set in Start;
 * otherwise owned networked players are searched each frame until one is found.
 */
using System;
using UnityEngine;

public class Reload : MonoBehaviour 
{
	private DateTime lastReload = DateTime.Now;
	private WeaponManager weaponManager;
	// Use this for initialization
	void Start () {
		if(Network.peerType == NetworkPeerType.Disconnected && GameObject.Find("Weapons") != null)
			weaponManager = GameObject.Find("Weapons").GetComponent<WeaponManager>();
		// It starts hidden, and touches and clicks are ignored while it stays hidden.
		guiText.enabled = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(weaponManager == null)
		{
			FindWeapons();
			return;
		}
		
		if(gameObject.guiText.enabled && Input.touchCount > 0)
		{
			foreach (Touch myTouch in Input.touches) {
				if(myTouch.phase == TouchPhase.Began && guiText.HitTest(myTouch.position))
				{
					DoReload();
				}
			}
		}
	}
	
	void OnMouseDown()
	{
		if(gameObject.guiText.enabled)
		{
			DoReload();
		}
	}
	
	public void DoReload()
	{
		// Example: a call 800 ms after the last reload is dropped. The timer starts when the
		// object is created, so nothing reloads during the first second.
		if((DateTime.Now - lastReload).TotalMilliseconds > 1000)
		{
			weaponManager.Reload();
			lastReload = DateTime.Now;
		}
	}
	
	private void FindWeapons()
	{
		foreach (GameObject g in GameObject.FindGameObjectsWithTag("Player"))
		{
			if(g.GetComponent<NetworkView>() != null)
			{
				NetworkView nview = g.GetComponent<NetworkView>();
				if(nview.isMine)
				{
					weaponManager = g.GetComponent<ClassManager>().WeaponsObject.GetComponent<WeaponManager>();
				}
			}
		}
	}
}
