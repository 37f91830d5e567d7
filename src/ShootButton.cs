/*
 * Fire button: calls Shoot on the local WeaponManager for each touch over its GUI texture every
 * frame, and on mouse clicks when AllowClick is set.
 */
using UnityEngine;

public class ShootButton : MonoBehaviour {
	private WeaponManager weaponManager;
	public bool AllowClick;
	
	void Update () {

		if(weaponManager == null)
		{
			FindWeaponManager();
		}
		
		if(Input.touchCount > 0 && weaponManager != null)
		{
			foreach (Touch myTouch in Input.touches) {
				// There is no phase check, so a held finger fires every frame, and two fingers on
				// the button shoot twice per frame.
				if(guiTexture.HitTest(myTouch.position))
				{
					weaponManager.Shoot();
				}
			}
		}
	}
	
	private void FindWeaponManager()
	{
		// An owned networked player supplies its weapons object, and a Player without a
		// NetworkView falls back to the scene's Weapons object.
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
			else
			{
				weaponManager = GameObject.Find("Weapons").GetComponent<WeaponManager>();
			}
		}
	}
	
	void OnMouseDown()
	{
		if(AllowClick && weaponManager != null)
		{
			weaponManager.Shoot();
		}
	}
}
