using UnityEngine;

public class WeaponUnlocker : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		// Polled every frame. Once the flag is 1, an object named AK47 must exist.
		if(PlayerPrefs.GetInt("HasWeapon_AK47") == 1) {
			Destroy(GameObject.Find("AK47_Locked"));
			GameObject.Find("AK47").GetComponent<GUITexture>().enabled = true;
		}
	}
}
