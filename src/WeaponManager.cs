/*
 * Manages the player's guns, which are child objects named MP5, SniperRifle and AK47. Only the
 * selected gun is active, and its Gun component holds the ammo. Shoot limits the fire rate by
 * weapon speed, casts a ray from the camera, and sends damage to AI enemies, to networked players
 * by RPC, or to Destructible objects. Aim switches the current gun's sights. On Windows, Update
 * reads mouse and key input, and on every platform it shows the Reload label when the clip is
 * empty. Static tables give each weapon's fire interval, range, damage and clip size.
 */
using UnityEngine;
using System;

public class WeaponManager : MonoBehaviour
{
	public Weapon SelectedWeapon = Weapon.MP5;
	bool aiming = false;

	public Transform BulletHitEffect;
	/// <summary>
	/// Wall-clock time of the last shot. It is set when the component is created, so the first shot
	/// also has to wait one interval.
	/// </summary>
	DateTime lastShot = DateTime.Now;
	/// <summary>
	/// Reads through to the active gun's Gun component, so the value changes when the weapon is
	/// switched.
	/// </summary>
	public int Ammo {
		get { 
			return GetCurrentWeaponObject ().GetComponent<Gun>().Ammo;
		}
	}

	Camera mainCam;
	public GameObject MyPlayer;
	GUIText reloadText;
	// Use this for initialization
	void Start ()
	{
		FindCamera ();
		SelectWeapon (SelectedWeapon);
		// The Reload label is optional. If it is missing here, Update keeps looking for it until
		// it appears.
		if(GameObject.Find("Reload") != null)
			reloadText = GameObject.Find("Reload").GetComponent<GUIText>();
		
		// MyPlayer must be assigned and must carry a HealthController, because Aim and Shoot check
		// its dead flag.
		healthController = MyPlayer.GetComponent<HealthController>();
	}
	HealthController healthController;

	void FindCamera ()
	{
		// Camera.main needs the MainCamera tag. Without it, the first enabled camera named Camera
		// is used, and mainCam stays null if no camera matches.
		if (Camera.main != null)
			mainCam = Camera.main;
		else {
			foreach (Camera c in Camera.allCameras) {
				if (c.name == "Camera" && c.enabled == true) {
					mainCam = c;
					break;
				}
			}
		}
	}

	// Update is called once per frame
	void Update ()
	{
		// Mouse and keyboard are read only on Windows. Releasing the right button toggles aiming,
		// holding the left button fires at the weapon's rate, and Q selects the AK47.
		if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer) {
			if (Input.GetMouseButtonUp (1))
				Aim ();
			if (Input.GetMouseButton (0))
				Shoot ();
			if (Input.GetKeyDown(KeyCode.Q)){
				SelectWeapon(Weapon.AK47);
			}
			
		}
		if(reloadText == null && GameObject.Find("Reload") != null)
			reloadText = GameObject.Find("Reload").GetComponent<GUIText>();
		if(reloadText != null){
			// The label shows only when ammo is exactly zero.
			if(Ammo == 0){
				reloadText.enabled = true;
			}else{
				reloadText.enabled = false;
			}
		}
	}

	public void Aim ()
	{
		if (healthController.dead)
			return;
		// Each call flips the aiming state. The sniper uses SniperSights and the other guns use
		// IronSights, so each gun object needs the matching component.
		if (!aiming) {
			aiming = true;
			if (SelectedWeapon == Weapon.Sniper)
				GetCurrentWeaponObject ().GetComponent<SniperSights>().Aim ();
			else
				GetCurrentWeaponObject ().GetComponent<IronSights>().Aim ();
		} else {
			aiming = false;
			if(SelectedWeapon == Weapon.Sniper){
				GetCurrentWeaponObject ().GetComponent<SniperSights>().Release ();
			}
			else{
				GetCurrentWeaponObject ().GetComponent<IronSights>().Release ();
			}
		}
	}

	public void Shoot ()
	{
		
		if (healthController.dead)
			return;

		// Looks for the camera again in case there was none when Start ran.
		if (mainCam == null)
			FindCamera ();

		TimeSpan ts = DateTime.Now - lastShot;
		// For example, the MP5's 100 ms allows about ten shots a second. lastShot is updated
		// before the ammo check, so dry fire clicks at the same rate.
		if (ts.TotalMilliseconds > GetWeaponSpeed (SelectedWeapon)) {
			lastShot = DateTime.Now;
			if (GetCurrentWeaponObject ().GetComponent<Gun>().Ammo > 0) {
				GetCurrentWeaponObject ().GetComponent<Gun>().Shoot ();
				GetCurrentWeaponObject ().SendMessage ("Recoil");

				NetworkView nw = null;
				// The animation RPC is sent only when MyPlayer has a NetworkView. Offline, nw
				// stays null and the damage RPC passes NetworkViewID.unassigned as the shooter.
				if (MyPlayer.GetComponent<NetworkView> () != null) {
					nw = MyPlayer.GetComponent<NetworkView> ();
					nw.RPC ("ShootAnim", RPCMode.All, nw.viewID);
				}

				RaycastHit hit = new RaycastHit ();
				// The ray runs forward from the camera up to the weapon's range, for example 500
				// units for the sniper.
				if (Physics.Raycast (new Ray (mainCam.transform.position, mainCam.transform.TransformDirection (Vector3.forward)), out hit, GetWeaponRange (SelectedWeapon))) {

					if (hit.transform.gameObject.tag == "Enemy") {
						// An AI enemy whose controller is disabled takes no damage.
						if (hit.transform.gameObject.GetComponent<AIController> ().enabled)
						hit.transform.gameObject.GetComponent<AIController> ().ApplyDamage (GetWeaponDamage (SelectedWeapon));
					} else if (hit.transform.gameObject.tag == "Player") {
						NetworkView enemyView = hit.transform.gameObject.GetComponent<NetworkView> ();
						Team enemyTeam = hit.transform.gameObject.GetComponent<ClassManager> ().Team;
						Team ourTeam = MyPlayer.GetComponent<ClassManager> ().Team;
						GameType gt = (GameType)PlayerPrefs.GetInt ("GameType");
						// Player hits do damage only in Deathmatch or when the two teams differ.
						// The game type is read from the GameType preference, which is stored as
						// an int.
						if (gt == GameType.Deathmatch || ourTeam != enemyTeam) {
							enemyView.RPC ("TakeDamage", RPCMode.All, enemyView.viewID, GetWeaponDamage (SelectedWeapon), nw != null ? nw.viewID : NetworkViewID.unassigned);
						
						}
					} else {
						// The impact effect spawns only on hits that are tagged neither Enemy nor
						// Player.
						Instantiate (BulletHitEffect, hit.point, Quaternion.identity);
					}

					// This check is separate from the one above, so a Destructible object gets
					// both the impact effect and the damage message.
					if (hit.transform.gameObject.tag == "Destructible") {
						hit.transform.gameObject.SendMessage("ApplyDamage", GetWeaponDamage (SelectedWeapon));
					}

				}
			} else {
				GameObject.Find("Audio_DryFire").GetComponent<AudioSource>().Play();
			}
		}
	}



	public void PlayCurrentGunSound ()
	{
		GetCurrentWeaponObject ().GetComponent<Gun>().PlaySound ();
	}

	public void SelectWeapon (Weapon weapon)
	{
		// Releases the sights on the old gun before switching, so aiming never carries over to the
		// new one.
		if (aiming)
			Aim ();
		SelectedWeapon = weapon;

        // Deactivates every child, then reactivates only the selected gun.
        for (int i = 0; i < transform.childCount; i++) {
            transform.GetChild(i).gameObject.SetActiveRecursively(false);
        }

		GetCurrentWeaponObject ().gameObject.SetActiveRecursively (true);
	}


	/// <summary>
	/// Maps the selected weapon to its child object by name, so each of the three names has to
	/// exist under this transform.
	/// </summary>
	GameObject GetCurrentWeaponObject ()
	{
		switch (SelectedWeapon) {
		case Weapon.MP5:
			return transform.FindChild ("MP5").gameObject;
		case Weapon.Sniper:
			return transform.FindChild ("SniperRifle").gameObject;
		case Weapon.AK47:
			return transform.FindChild ("AK47").gameObject;
		}
		return null;
	}

	public void Reload(){
		GetCurrentWeaponObject().GetComponent<Gun>().Reload();
		GameObject.Find("Audio_Reload").GetComponent<AudioSource>().Play();
	}

	/// <summary>
	/// Minimum milliseconds between shots. For example, 1000 for the sniper means one shot a
	/// second, and weapons not listed get 250.
	/// </summary>
	public static float GetWeaponSpeed (Weapon weapon)
	{
		switch (weapon) {
		case Weapon.MP5:
			return 100;
		case Weapon.AK47:
			return 175;
		case Weapon.Sniper:
			return 1000;
		default:
			return 250;
		}
	}
	
	/// <summary>
	/// Ray length in world units: 500 for the sniper, 250 for the AK47, and 100 for the MP5 and
	/// anything else.
	/// </summary>
	public static float GetWeaponRange (Weapon weapon)
	{
		switch (weapon) {
		case Weapon.Sniper:
			return 500;
		case Weapon.AK47:
			return 250;
		default:
			return 100;
		}
	}
	
	/// <summary>
	/// Damage per hit: 450 for the sniper, 35 for the AK47, and 25 for the MP5 and anything else.
	/// </summary>
	public static float GetWeaponDamage (Weapon weapon)
	{
		switch (weapon) {
		case Weapon.Sniper:
			return 450;
		case Weapon.AK47:
			return 35;
		default:
			return 25;
		}
	}
	
	/// <summary>
	/// Rounds per clip: 30 for the MP5 and AK47, 10 for the sniper, and 16 for anything else.
	/// </summary>
	public static int GetWeaponClipSize (Weapon weapon)
	{
		switch (weapon) {
		case Weapon.MP5:
			return 30;
		case Weapon.AK47:
			return 30;
		case Weapon.Sniper:
			return 10;
		default:
			return 16;
		}
	}


}
