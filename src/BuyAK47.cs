/*
 * Clicking this object starts an in-app purchase of AK47 through the IAPBuyer object.
 */
using UnityEngine;

public class BuyAK47 : MonoBehaviour {
	void OnMouseUp() {
		GameObject.Find("IAPBuyer").GetComponent<IAPBuyer>().Buy("AK47");
	}
}
