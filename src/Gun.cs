using UnityEngine;

public class Gun : MonoBehaviour 
{
	public Weapon type;
	public int Ammo;
	private float recoil = 0f;
	
	public Gun()
	{
	}
	
	// Use this for initialization
	void Start () {
		Ammo = WeaponManager.GetWeaponClipSize(type);
	}
	
	// Update is called once per frame
	void Update () {
		// Settles back from the recoil over the next frames.
		if(recoil > 0f)
		{
			float settle = Mathf.Clamp(recoil, 0f, 20f * Time.deltaTime);
			recoil -= settle;
			transform.Rotate(settle, 0f, 0f);
		}
	}
	
	void Recoil()
	{
		// Kicks the weapon up a little.
		recoil += 2f;
		transform.Rotate(-2f, 0f, 0f);
	}
	
	public void Shoot()
	{
		if(Ammo > 0)
		{
			//play audio
			Ammo--;
			audio.Play();
		}
	}
	
	public void PlaySound()
	{
		audio.Play();
	}
	
	public void Reload()
	{
		Ammo = WeaponManager.GetWeaponClipSize(type);
	}
}
