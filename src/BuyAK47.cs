using UnityEngine;

public class BuyAK47 : MonoBehaviour {
	void OnMouseUp() {
	}
}
