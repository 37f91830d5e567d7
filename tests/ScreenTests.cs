using System;
using UnityEngine;
using Xunit;

public class ScreenTests : Scene
{
	static string Loaded()
	{
		Host.Frame();
		return Application.loadedLevelName;
	}

	[Fact]
	public void SplashScreensLoadInTurnAndATouchOpensTheStore()
	{
		Obj("Splash").AddComponent<AmmoniteSplash>();
		Frames(140);
		Assert.Null(Application.loadedLevelName);
		Frames(15);
		Assert.Equal("SplashAd", Application.loadedLevelName);

		Obj("SplashAd").AddComponent<SplashAd>();
		Frames(240);
		Assert.Equal("SplashAd", Application.loadedLevelName);
		Frames(15);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Null(Host.OpenedUrl);

		foreach (Store store in new[] { Store.Google, Store.Amazon })
		{
			Host.Reset();
			Obj("SplashAd").AddComponent<SplashAd>().ActiveStore = store;
			Host.Frame();
			Host.Touch(new Vector2(5f, 5f));
			Assert.Equal("MainMenu", Loaded());
			Assert.Contains(store == Store.Google ? "play.google.com" : "amazon.com", Host.OpenedUrl);
		}
	}

	[Fact]
	public void NewGameStartsInTheMiddleEastOnAClickOrATapOnItsTexture()
	{
		GameObject loadingText = Gui<GUIText>("LoadingText");
		loadingText.guiText.enabled = false;
		GameObject newGame = Gui<GUITexture>("New", 0.2f, 0.2f);
		newGame.AddComponent<New>();
		Host.Frame();
		Host.Touch(new Vector2(900f, 600f));
		Assert.Null(Loaded());

		Tap(newGame);
		Assert.Equal("Loading", Loaded());
		Assert.Equal("MiddleEast", PlayerPrefs.GetString("CurrentLevel"));

		Host.Reset();
		Gui<GUIText>("LoadingText").guiText.enabled = false;
		newGame = Obj("New");
		newGame.AddComponent<New>();
		Host.Click(newGame);
		Assert.True(GameObject.Find("LoadingText").guiText.enabled);
		Assert.Equal("Loading", Loaded());
	}

	GameObject LoadingScreen()
	{
		Gui<GUIText>("LoadingText").guiText.enabled = false;
		Gui<GUIText>("TapToContinue");
		foreach (string level in new[] { "MiddleEast", "Snow" })
			Gui<GUITexture>("Loading_" + level).guiTexture.enabled = false;
		GameObject loading = Gui<GUITexture>("Loading", 0.5f, 0.8f);
		loading.AddComponent<Loading>();
		Host.Frame();
		return loading;
	}

	[Fact]
	public void ContinueOpensTheLoadingScreenOfTheSavedLevel()
	{
		PlayerPrefs.SetString("CurrentLevel", "Snow");
		Gui<GUIText>("LoadingText").guiText.enabled = false;
		GameObject continueButton = Gui<GUITexture>("Continue");
		continueButton.AddComponent<Continue>();
		Tap(continueButton);
		Assert.Equal("Loading", Loaded());

		LoadingScreen();
		Assert.True(GameObject.Find("Loading_Snow").guiTexture.enabled);
		Assert.False(GameObject.Find("Loading_MiddleEast").guiTexture.enabled);
	}

	[Fact]
	public void LoadingScreenShowsTheLevelAndLoadsItOnAClickOrATap()
	{
		GameObject loading = LoadingScreen();
		Assert.True(GameObject.Find("Loading_MiddleEast").guiTexture.enabled);
		Tap(loading);
		Host.Frame();
		Assert.Equal("MiddleEast", Application.loadedLevelName);

		Host.Reset();
		PlayerPrefs.SetString("CurrentLevel", "Snow");
		loading = LoadingScreen();
		Host.Click(loading);
		Assert.True(GameObject.Find("LoadingText").guiText.enabled);
		Assert.False(GameObject.Find("TapToContinue").guiText.enabled);
		Assert.Equal("Snow", Loaded());

		Host.Reset();
		GameObject splash = Gui<GUITexture>("Splash");
		splash.AddComponent<Splash>();
		Tap(splash);
		Assert.Equal("Loading", Loaded());
	}

	[Fact]
	public void MenuButtonsLoadTheirScreensOpenPagesAndStopTheMusic()
	{
		var buttons = new (Func<GameObject, Component> add, string loads, bool stopsMusic)[] {
			(g => g.AddComponent<Options>(), "OptionsMenu", true), (g => g.AddComponent<Graphics>(), "Options", false),
			(g => g.AddComponent<Sensititivy>(), "Sensitivity", false), (g => g.AddComponent<Back>(), "Credits", true),
			(g => g.AddComponent<SaveAndQuit>(), "MainMenu", true) };
		foreach (var (add, loads, stopsMusic) in buttons)
		{
			Host.Reset();
			GameObject music = Obj("Music");
			UnityEngine.Object.DontDestroyOnLoad(music);
			GameObject button = Obj("Button");
			var back = add(button) as Back;
			if (back != null) { back.To = "Credits"; Network.InitializeServer(15, 25000, true); }
			Time.timeScale = 0f;
			Host.Click(button);
			Assert.Equal(loads, Loaded());
			Assert.Equal(stopsMusic, music == null);
		}
		Assert.Equal(NetworkPeerType.Disconnected, Network.peerType);
		Assert.Equal(1f, Time.timeScale);

		GameObject page = Obj("Page");
		page.AddComponent<OpenPage>().Address = "http://example.com/help";
		Host.Click(page);
		Assert.Equal("http://example.com/help", Host.OpenedUrl);
		GameObject store = Obj("Store");
		store.AddComponent<OpenStore>();
		Host.Click(store);
		Assert.Contains("play.google.com", Host.OpenedUrl);
	}

	[Fact]
	public void GraphicsQualitySetsFarClipAndFogOnceACameraIsFound()
	{
		GameObject low = Gui<GUITexture>("Low");
		low.AddComponent<SetGraphics>().Quality = GraphicsQuality.Low;
		Tap(low);
		Assert.Equal("MainMenu", Loaded());
		Assert.Equal("Low", PlayerPrefs.GetString("Quality"));

		var expected = new (string quality, float far, float fog)[] { ("Low", 45, 70), ("Medium", 60, 150), ("", 200, 300) };
		foreach (var (quality, far, fog) in expected)
		{
			Host.Reset();
			GameObject setter = Obj("Set");
			setter.AddComponent<SetGraphics>().Quality = GraphicsQuality.Medium;
			if (quality == "Medium") { Host.Click(setter); Host.Frame(); }
			else if (quality != "") PlayerPrefs.SetString("Quality", quality);
			Obj("Quality").AddComponent<GraphicsQualityManager>();
			Host.Frame();
			Camera camera = Obj("Camera", "MainCamera").AddComponent<Camera>();
			Host.Frame();
			Assert.Equal(far, camera.farClipPlane);
			Assert.Equal(fog, RenderSettings.fogEndDistance);
		}
	}

	[Fact]
	public void LookSensitivityIsSavedAndScalesTouchLook()
	{
		GameObject high = Obj("High");
		high.AddComponent<Setsensitivity>().Quality = GraphicsQuality.High;
		Host.Click(high);
		Assert.Equal("MainMenu", Loaded());
		Assert.Equal("High", PlayerPrefs.GetString("Sensitivity"));

		foreach (var (saved, factor) in new[] { ("Low", 0.5f), ("Medium", 1f), ("High", 2f) })
		{
			Host.Reset();
			PlayerPrefs.SetString("Sensitivity", saved);
			TouchLook look = Obj("Camera").AddComponent<TouchLook>();
			Host.Frame();
			Assert.Equal(15f * factor, look.sensitivityX);
			Assert.Equal(15f * factor, look.sensitivityY);
		}

		TouchLook camera = GameObject.Find("Camera").GetComponent<TouchLook>();
		Host.Touch(new Vector2(100f, 300f), TouchPhase.Moved, new Vector2(5f, 30f));
		Host.Frame();
		Assert.Equal(Quaternion.identity, camera.transform.localRotation);
		Host.Touch(new Vector2(800f, 300f), TouchPhase.Moved, new Vector2(5f, 30f));
		Host.Frame();
		Assert.True(camera.transform.localEulerAngles.x > 300f);
	}

	[Fact]
	public void AimAssistFlipsOnEachClick()
	{
		GameObject toggle = Gui<GUIText>("AutoAim");
		toggle.AddComponent<AutoAim>();
		Host.Frame();
		Assert.Equal("Aim Assist: OFF", toggle.guiText.text);
		Host.Click(toggle);
		Host.Frame();
		Assert.Equal(1, PlayerPrefs.GetInt("AutoAim"));
		Assert.Equal("Aim Assist: ON", toggle.guiText.text);
		Host.Click(toggle);
		Host.Frame();
		Assert.Equal("Aim Assist: OFF", toggle.guiText.text);
	}

	[Fact]
	public void GoalMarkersTurnToThePlayerOrItsCamera()
	{
		GameObject player = Obj("Player", "Player");
		player.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
		GameObject goal = Obj("Goal");
		goal.AddComponent<Goal>();
		GameObject near = Obj("Near");
		near.AddComponent<MeshRenderer>();
		near.AddComponent<FacePlayer>();
		GameObject far = Obj("Far");
		far.transform.position = new Vector3(0f, 0f, 150f);
		far.AddComponent<MeshRenderer>();
		far.AddComponent<FacePlayer>();
		GameObject marker = Obj("Marker");
		marker.AddComponent<FaceLocalPlayer>();
		Obj("Camera").AddComponent<Camera>().transform.position = new Vector3(10f, 0f, 0f);
		Host.Frame();

		foreach (GameObject turned in new[] { goal, near })
		{
			Assert.Equal(player.transform.rotation, turned.transform.rotation);
			Assert.True(turned.transform.localScale.y < 0f && turned.transform.localScale.z < 0.001f);
		}
		Assert.True(near.renderer.enabled);
		Assert.False(far.renderer.enabled);
		Assert.Equal(Quaternion.identity, far.transform.rotation);
		Assert.Equal(new Vector3(1f, 0f, 0f), marker.transform.forward);
	}

	[Fact]
	public void HostageWalksToItsTargetAndStopsNear()
	{
		GameObject player = Obj("Player");
		player.transform.position = new Vector3(0f, 0f, 20f);
		GameObject hostage = Obj("Hostage");
		hostage.AddComponent<CharacterController>();
		hostage.AddComponent<Animation>();
		hostage.AddComponent<FollowPlayer>().Target = player.transform;
		Frames(10, 0.1f);
		Assert.True(hostage.animation.isPlaying);
		Assert.Equal(3.25f, hostage.transform.position.z, 3);

		Frames(100, 0.1f);
		Assert.False(hostage.animation.isPlaying);
		Assert.InRange(hostage.transform.position.z, 16f, 16.4f);
	}

	[Fact]
	public void PauseStopsTimeOrShowsTheNetworkMenuAndResumeHidesIt()
	{
		AdMobAndroid.requestInterstital("unit");
		GameObject menu = Obj("PauseMenu");
		GameObject mpMenu = Obj("MPMenu");
		GameObject resume = Gui<GUITexture>("Resume", 0.8f, 0.8f);
		resume.transform.parent = menu.transform;
		resume.AddComponent<ResumeGame>();
		GameObject pause = Gui<GUITexture>("Pause", 0.2f, 0.2f);
		pause.AddComponent<PauseMenu>();
		Host.Frame();
		Assert.False(menu.activeSelf || mpMenu.activeSelf);

		Tap(pause);
		Host.Frame();
		Assert.True(menu.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(1, AdMobAndroid.InterstitialsShown);
		Tap(resume);
		Host.Frame();
		Assert.False(menu.activeSelf);
		Assert.Equal(1f, Time.timeScale);

		Host.Click(pause);
		Assert.True(menu.activeSelf);
		Host.Click(resume);
		Assert.False(menu.activeSelf);

		Network.InitializeServer(15, 25000, true);
		Tap(pause);
		Host.Frame();
		Assert.True(mpMenu.activeSelf);
		Assert.False(menu.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		mpMenu.transform.parent = null;
		resume.transform.parent = mpMenu.transform;
		Host.Click(resume);
		Assert.False(mpMenu.activeSelf);
	}

	[Fact]
	public void GameOverAndToBeContinuedReturnToTheMenuOnlyAfterTheirWait()
	{
		foreach (var (add, wait) in new (Func<GameObject, MonoBehaviour> add, double wait)[] { (g => g.AddComponent<GameOver>(), 2), (g => g.AddComponent<TBC>(), 10) })
		{
			Host.Reset();
			GameObject screen = Gui<GUITexture>("Screen");
			MonoBehaviour script = add(screen);
			Tap(screen);
			Host.Click(screen);
			Assert.Null(Loaded());
			Ago(script, "startTime", wait - 0.5);
			Tap(screen);
			Assert.Null(Loaded());
			Ago(script, "startTime", 0.5);
			Tap(screen);
			Assert.Equal("MainMenu", Loaded());
			Host.Reset();
			script = add(Obj("Screen"));
			Ago(script, "startTime", wait);
			Host.Click(script.gameObject);
			Assert.Equal("MainMenu", Loaded());
		}
	}

	[Fact]
	public void AdsShowABannerAndOneInterstitialWhenReady()
	{
		Obj("Ads").AddComponent<CallAds>();
		Host.Frame();
		Assert.Equal("YOUR_ADMOB_PUBLISHER_ID", AdMobAndroid.PublisherId);
		Assert.Equal("YOUR_BANNER_AD_UNIT_ID", AdMobAndroid.BannerUnitId);
		Assert.True(AdMobAndroid.isInterstitalReady());

		Obj("Interstitial").AddComponent<CallInterstatal>();
		Frames(3);
		Assert.Equal(1, AdMobAndroid.InterstitialsShown);
		Assert.True(AdMobAndroid.isInterstitalReady());
	}
}
