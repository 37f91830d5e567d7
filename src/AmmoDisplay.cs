/*
 * Shows the local player's ammo count in this object's GUI text. Offline, the WeaponManager is
 * taken once in Start; otherwise owned networked players are searched each frame until one is
 * found.
 */
using UnityEngine;

public class AmmoDisplay : MonoBehaviour 
{
	public WeaponManager weaponManager;
	
	public AmmoDisplay()
	{
		
	}
	
	// Use this for initialization
	void Start () {
		if(Network.peerType == NetworkPeerType.Disconnected && GameObject.Find("Weapons") != null)
			weaponManager = GameObject.Find("Weapons").GetComponent<WeaponManager>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(weaponManager == null)
		{
			FindWeapons();
			// Nothing is written on a frame that runs the search, so the count first appears on
			// the frame after a manager is set.
			return;
		}
		
		if(weaponManager != null)
			guiText.text = weaponManager.Ammo.ToString();
		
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
