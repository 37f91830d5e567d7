/*
 * On start, initializes the Android ad plugin, places a smart banner at top center and preloads an
 * interstitial.
 */
using UnityEngine;

public class CallAds : MonoBehaviour {
 
	void Start() {
		AdMobAndroid.init("YOUR_ADMOB_PUBLISHER_ID");
		AdMobAndroid.createBanner("YOUR_BANNER_AD_UNIT_ID", AdMobAndroidAd.smartBanner, AdMobAdPlacement.TopCenter);
		AdMobAndroid.requestInterstital("YOUR_INTERSTITIAL_AD_UNIT_ID");
	}
}
