using UnityEngine;

public class Gun : MonoBehaviour 
{
	public Weapon type;
	public int Ammo;
	
	public Gun()
	{
	}
	
	// Use this for initialization
	void Start () {
		Ammo = WeaponManager.GetWeaponClipSize(type);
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
