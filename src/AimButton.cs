/*
 * On-screen aim button. Each frame it makes sure a WeaponManager is known. It then calls Aim on
 * that manager for every touch that begins inside this object's GUI texture.
 */
using UnityEngine;

public class AimButton : MonoBehaviour 
{
	private WeaponManager weaponManager;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// The lookup is retried every frame while no manager has been found.
		if(weaponManager == null)
		{
			FindWeaponManager();
		}
		
		if(Input.touchCount > 0 && weaponManager != null)
		{
			foreach (Touch myTouch in Input.touches) {
				if(myTouch.phase == TouchPhase.Began && guiTexture.HitTest(myTouch.position))
				{
					weaponManager.Aim();
				}
			}
		}	
	}
	
	private void FindWeaponManager()
	{
		// The last matching Player wins. An owned networked player supplies its ClassManager's
		// weapons object, and a Player without a NetworkView falls back to the scene object named
		// Weapons.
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
	}
}
