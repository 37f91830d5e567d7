using UnityEngine;

public class IAPBuyer : MonoBehaviour
{
	public void Buy(string weapon)
	{
		AppStore.Purchase(weapon, OnPurchased);
	}

	// Only a paid purchase unlocks the weapon.
	void OnPurchased(string weapon, bool paid)
	{
		if(paid)
			PlayerPrefs.SetInt("HasWeapon_" + weapon, 1);
	}
}
