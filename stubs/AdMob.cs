// Stand-in for the AdMob Android plug-in the game calls. No ad network is reached: it remembers what it was
// asked, a requested interstitial becomes ready, and displaying it uses it up.
public enum AdMobAndroidAd { smartBanner }

public enum AdMobAdPlacement { TopCenter }

public static class AdMobAndroid
{
	public static string PublisherId, BannerUnitId, InterstitialUnitId;
	public static AdMobAndroidAd BannerType;
	public static AdMobAdPlacement BannerPlacement;
	public static int InterstitialsShown;
	static bool interstitialReady;

	public static void init(string publisherId) { PublisherId = publisherId; }

	public static void createBanner(string adUnitId, AdMobAndroidAd type, AdMobAdPlacement placement)
	{
		BannerUnitId = adUnitId;
		BannerType = type;
		BannerPlacement = placement;
	}

	public static void requestInterstital(string adUnitId)
	{
		InterstitialUnitId = adUnitId;
		interstitialReady = true;
	}

	public static bool isInterstitalReady() { return interstitialReady; }

	public static void displayInterstital()
	{
		if (!interstitialReady) return;
		interstitialReady = false;
		InterstitialsShown++;
	}

	internal static void Reset()
	{
		PublisherId = BannerUnitId = InterstitialUnitId = null;
		InterstitialsShown = 0;
		interstitialReady = false;
	}
}
