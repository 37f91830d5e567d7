/*
 * Shows the first interstitial that becomes ready, only once for this component's lifetime, then
 * requests the next one.
 */
using UnityEngine;

public class CallInterstatal : MonoBehaviour {
	bool interstitialDisplayed = false;
	void Update() {
		if(AdMobAndroid.isInterstitalReady() && !interstitialDisplayed) {
			interstitialDisplayed = true;
			AdMobAndroid.displayInterstital();
			AdMobAndroid.requestInterstital("YOUR_INTERSTITIAL_AD_UNIT_ID");
		}
	}
}
