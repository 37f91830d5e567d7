/*
 * Checks the menu, splash, settings, pause, ad and campaign scripts by building each scene from
 * the Scene helpers, then pressing or walking and stepping frames through Host. Each case is
 * judged by the level that ends up loaded, the values saved in PlayerPrefs, and the state of the
 * GUI, camera or object being tested. Tests that loop over cases call Host.Reset between them, and
 * several repeat each case once with a click and once with a tap.
 */
using System;
using UnityEngine;
using Xunit;

public class ScreenTests : Scene
{
	[Fact]
	public void SplashScreensLoadInTurnAndATouchOpensTheStore()
	{
		Obj("Splash").AddComponent<AmmoniteSplash>();
		// 145 frames of 0.02 s make 2.9 s, with nothing loaded yet; after 10 more, at 3.1 s, the
		// splash has moved on to SplashAd.
		Frames(145);
		Assert.Null(Application.loadedLevelName);
		Frames(10);
		Assert.Equal("SplashAd", Application.loadedLevelName);
		Obj("SplashAd").AddComponent<SplashAd>();
		// 255 frames, or 5.1 s, of the ad load MainMenu without opening any page.
		Frames(255);
		Assert.Equal(("MainMenu", null), (Application.loadedLevelName, Host.OpenedUrl));

		// A touch during the ad loads MainMenu and opens a store page; only the page for the first
		// store is expected to contain "google".
		foreach (Store store in new[] { Store.Google, Store.Amazon })
		{
			Host.Reset();
			Obj("SplashAd").AddComponent<SplashAd>().ActiveStore = store;
			Host.Touch(new Vector2(5f, 5f));
			Host.Frame();
			Assert.Equal(("MainMenu", store == Store.Google), (Application.loadedLevelName, Host.OpenedUrl.Contains("google")));
		}
	}

	[Fact]
	public void NewGameAndContinueShowLoadingTextAndOpenTheLoadingScreen()
	{
		foreach (bool tap in new[] { false, true })
		{
			Host.Reset();
			GUIText text = HiddenText("LoadingText");
			GameObject newGame = Gui<GUITexture>("New", 0.2f, 0.2f);
			newGame.AddComponent<New>();
			// New also saves "MiddleEast" as the current level.
			Assert.Equal(("Loading", true, "MiddleEast"), (Press(newGame, tap), text.enabled, PlayerPrefs.GetString("CurrentLevel")));

			Host.Reset();
			text = HiddenText("LoadingText");
			newGame = Gui<GUITexture>("Continue");
			newGame.AddComponent<Continue>();
			Assert.Equal(("Loading", true), (Press(newGame, tap), text.enabled));
		}
	}

	[Fact]
	public void LoadingScreenShowsTheSavedLevelAndLoadsItOnAClickOrATap()
	{
		// Cases: an empty saved level, which falls back to MiddleEast and is pressed with a tap,
		// and "Snow", which is pressed with a click.
		foreach (var (saved, tap) in new[] { ("", true), ("Snow", false) })
		{
			Host.Reset();
			PlayerPrefs.SetString("CurrentLevel", saved);
			GUIText text = HiddenText("LoadingText"), tapText = Gui<GUIText>("TapToContinue").guiText;
			foreach (string level in new[] { "MiddleEast", "Snow" })
				Gui<GUITexture>("Loading_" + level).guiTexture.enabled = false;
			GameObject loading = Gui<GUITexture>("Loading", 0.5f, 0.8f);
			loading.AddComponent<Loading>();
			// One frame is enough for Loading to show the picture of the expected level.
			Host.Frame();
			string expected = saved == "" ? "MiddleEast" : saved;
			Assert.True(GameObject.Find("Loading_" + expected).guiTexture.enabled);
			// The press loads that level, shows the loading text and hides the tap prompt.
			Assert.Equal((expected, true, false), (Press(loading, tap), text.enabled, tapText.enabled));
		}
		GameObject splash = Gui<GUITexture>("Splash");
		splash.AddComponent<Splash>();
		Assert.Equal("Loading", Press(splash, true));
	}

	[Fact]
	public void MenuButtonsLoadTheirScreensOpenPagesAndStopTheMusic()
	{
		// Each button is paired with the level it loads. Every button but Graphics and Sensititivy
		// is expected to destroy the Music object, even though it was marked to survive loads.
		var buttons = new (Func<GameObject, Component> add, string loads)[] {
			(g => g.AddComponent<Options>(), "OptionsMenu"), (g => g.AddComponent<Graphics>(), "Options"), (g => g.AddComponent<Sensititivy>(), "Sensitivity"),
			(g => g.AddComponent<Back>(), "Credits"), (g => g.AddComponent<SaveAndQuit>(), "MainMenu") };
		foreach (var (add, loads) in buttons)
		{
			Host.Reset();
			GameObject music = Obj("Music"), button = Obj("Button");
			UnityEngine.Object.DontDestroyOnLoad(music);
			var back = add(button) as Back;
			// Back only loads its To level, and it is tested with a running server.
			if (back != null) { back.To = "Credits"; Network.InitializeServer(15, 25000, true); }
			// Time is stopped before each press so that the check after the loop can show that it
			// was restored.
			Time.timeScale = 0f;
			Assert.Equal((loads, loads != "Options" && loads != "Sensitivity"), (Press(button, false), music == null));
		}
		Assert.Equal((NetworkPeerType.Disconnected, 1f), (Network.peerType, Time.timeScale));

		GameObject page = Obj("Page"), store = Obj("Store");
		page.AddComponent<OpenPage>().Address = "http://example.com/help";
		store.AddComponent<OpenStore>();
		Host.Click(page);
		Assert.Equal("http://example.com/help", Host.OpenedUrl);
		Host.Click(store);
		Assert.Contains("play.google.com", Host.OpenedUrl);
	}

	[Fact]
	public void GraphicsQualityIsSavedAndSetsFarClipAndFogOnceACameraIsFound()
	{
		// Low gives a far clip of 45 and fog end of 70, and Medium gives 60 and 150. A null case
		// saves nothing and expects 200 and 300.
		foreach (var (quality, far, fog) in new (GraphicsQuality?, float, float)[] { (GraphicsQuality.Low, 45, 70), (GraphicsQuality.Medium, 60, 150), (null, 200, 300) })
		{
			Host.Reset();
			if (quality != null)
			{
				GameObject setter = Gui<GUITexture>("Set");
				setter.AddComponent<SetGraphics>().Quality = quality.Value;
				Assert.Equal("MainMenu", Press(setter, quality == GraphicsQuality.Low));
			}
			Obj("Quality").AddComponent<GraphicsQualityManager>();
			// The manager runs a frame before any camera exists, then is expected to apply the
			// setting in the frame after the camera appears.
			Host.Frame();
			Camera camera = Obj("Camera", "MainCamera").AddComponent<Camera>();
			Host.Frame();
			Assert.Equal((far, fog), (camera.farClipPlane, RenderSettings.fogEndDistance));
		}
	}

	[Fact]
	public void LookSensitivityIsSavedAndScalesTouchLookWhichTurnsOnTheRightOfTheScreen()
	{
		foreach (var (quality, factor) in new[] { (GraphicsQuality.Low, 0.5f), (GraphicsQuality.Medium, 1f), (GraphicsQuality.High, 2f) })
		{
			Host.Reset();
			GameObject setter = Obj("Set");
			setter.AddComponent<Setsensitivity>().Quality = quality;
			Assert.Equal("MainMenu", Press(setter, false));
			TouchLook look = Obj("Camera").AddComponent<TouchLook>();
			Host.Frame();
			// Sensitivity is 15 times the factor: 7.5, 15 or 30. The look checked below has 30,
			// from the last case.
			Assert.Equal(15f * factor, look.sensitivityY);
		}
		// The touch at x 100 is expected to do nothing; the three moves at x 800, each 30 pixels
		// in y, tilt the camera.
		foreach (float x in new[] { 100f, 800f, 800f, 800f })
		{
			Host.Touch(new Vector2(x, 300f), TouchPhase.Moved, new Vector2(5f, 30f));
			Host.Frame(0.1f);
		}
		// 305 to 307 degrees is a pitch of 53 to 55 degrees on the other side of zero.
		Assert.InRange(GameObject.Find("Camera").transform.localEulerAngles.x, 305f, 307f);
	}

	[Fact]
	public void AimAssistFlipsOnEachClick()
	{
		GameObject toggle = Gui<GUIText>("AutoAim");
		toggle.AddComponent<AutoAim>();
		// The first click shows ON and the second shows OFF.
		foreach (string shown in new[] { "ON", "OFF" })
		{
			Host.Click(toggle);
			Host.Frame();
			Assert.Equal("Aim Assist: " + shown, toggle.guiText.text);
		}
	}

	[Fact]
	public void GoalMarkersTurnToThePlayerOrItsCamera()
	{
		Obj("Player").transform.rotation = Quaternion.Euler(0f, 90f, 0f);
		Obj("Goal").AddComponent<Goal>();
		// Near stands at the origin and far at z 150, and both are set to face the player. The
		// marker faces the camera, which is placed 10 along x.
		GameObject near = Box("Near", "Untagged", 0f), far = Box("Far", "Untagged", 150f), facing = Obj("Marker");
		near.AddComponent<FacePlayer>();
		far.AddComponent<FacePlayer>();
		facing.AddComponent<FaceLocalPlayer>();
		Obj("Camera").AddComponent<Camera>().transform.position = new Vector3(10f, 0f, 0f);
		Host.Frame();
		foreach (GameObject turned in new[] { GameObject.Find("Goal"), near })
			Assert.Equal((90f, true), (turned.transform.rotation.eulerAngles.y, turned.transform.localScale.y < 0f));
		// Only the near box stays visible. The marker at the origin points along +x, straight at
		// the camera.
		Assert.Equal((true, false, new Vector3(1f, 0f, 0f)), (near.renderer.enabled, far.renderer.enabled, facing.transform.forward));
	}

	[Fact]
	public void HostageWalksToItsTargetAndStopsNear()
	{
		GameObject hostage = Obj("Hostage");
		hostage.AddComponent<CharacterController>();
		hostage.AddComponent<Animation>();
		hostage.AddComponent<FollowPlayer>().Target = Obj("Player").transform;
		// The hostage starts 20 units behind the player, who stands at the origin.
		hostage.transform.position = new Vector3(0f, 0f, -20f);
		Host.Frame(0.1f);
		Assert.True(hostage.animation.isPlaying);
		// After 10 more seconds it has stopped between 3.6 and 4 units short of the player.
		Frames(100, 0.1f);
		Assert.False(hostage.animation.isPlaying);
		Assert.InRange(hostage.transform.position.z, -4f, -3.6f);
	}

	[Fact]
	public void PauseStopsTimeOrShowsTheNetworkMenuAndResumeHidesIt()
	{
		// An interstitial is requested first, so the pause below can show one.
		AdMobAndroid.requestInterstital("unit");
		GameObject menu = Obj("PauseMenu"), mpMenu = Obj("MPMenu");
		GameObject resume = Gui<GUITexture>("Resume", 0.8f, 0.8f);
		resume.transform.parent = menu.transform;
		resume.AddComponent<ResumeGame>();
		GameObject pause = Gui<GUITexture>("Pause", 0.2f, 0.2f);
		pause.AddComponent<PauseMenu>();
		Host.Frame();
		Assert.False(menu.activeSelf || mpMenu.activeSelf);
		Press(pause, true);
		// Offline, pausing opens PauseMenu, stops time and shows exactly one interstitial.
		Assert.Equal((true, 0f, 1), (menu.activeSelf, Time.timeScale, AdMobAndroid.InterstitialsShown));
		Press(resume, true);
		Assert.Equal((false, 1f), (menu.activeSelf, Time.timeScale));

		// With a server running, pausing opens MPMenu instead and leaves time running.
		Network.InitializeServer(15, 25000, true);
		Press(pause, true);
		Assert.Equal((true, false), (mpMenu.activeSelf, menu.activeSelf));
		resume.transform.parent = mpMenu.transform;
		// Once resume is moved under MPMenu, a click on it is expected to hide MPMenu.
		Host.Click(resume);
		Assert.False(mpMenu.activeSelf);
	}

	[Fact]
	public void GameOverAndToBeContinuedReturnToTheMenuOnlyAfterTheirWait()
	{
		// GameOver waits 2 s and TBC waits 10 s. Moving the start back by the wait minus 0.5
		// leaves the press ignored, and another 0.5 makes it load MainMenu.
		foreach (var (add, wait) in new (Func<GameObject, MonoBehaviour>, double)[] { (g => g.AddComponent<GameOver>(), 2), (g => g.AddComponent<TBC>(), 10) })
			foreach (bool tap in new[] { false, true })
			{
				Host.Reset();
				GameObject screen = Gui<GUITexture>("Screen");
				MonoBehaviour script = add(screen);
				Ago(script, "startTime", wait - 0.5);
				Assert.Null(Press(screen, tap));
				Ago(script, "startTime", 0.5);
				Assert.Equal("MainMenu", Press(screen, tap));
			}
	}

	[Fact]
	public void AdsShowABannerAndOneInterstitialWhenReady()
	{
		Obj("Ads").AddComponent<CallAds>();
		Host.Frame();
		// One frame of CallAds sets the ids and has an interstitial ready.
		Assert.True(AdMobAndroid.PublisherId != null && AdMobAndroid.BannerUnitId != null && AdMobAndroid.isInterstitalReady());
		Obj("Interstitial").AddComponent<CallInterstatal>();
		Frames(3);
		// Over three frames exactly one interstitial is shown, and another is ready afterwards.
		Assert.Equal(1, AdMobAndroid.InterstitialsShown);
		Assert.True(AdMobAndroid.isInterstitalReady());
	}

	static void Walk(GameObject walker, float z)
	{
		// Moves by the difference to (0, 0, z), so the walker ends on the z axis, then runs a
		// frame so the triggers can fire.
		walker.GetComponent<CharacterController>().Move(new Vector3(0f, 0f, z) - walker.transform.position);
		Host.Frame();
	}

	[Fact]
	public void CampaignRunsFromTheMiddleEastToCity2()
	{
		// Each row gives the level, its optional first goal, its end goal, the level it saves as
		// current and the level it loads. City2 saves itself and ends on TBC.
		var levels = new (string level, Func<GameObject, Component> goal1, Func<GameObject, Component> end, string saves, string loads)[] {
			("MiddleEast", null, g => g.AddComponent<MiddleEast_EndGoal>(), "Snow", "Loading"),
			("Snow", g => g.AddComponent<Snow_Goal1>(), g => g.AddComponent<Snow_Goal2>(), "Facility", "TBC"),
			("Facility", g => g.AddComponent<Facility_Goal1>(), g => g.AddComponent<Facility_EndGoal>(), "Airfield", "Loading"),
			("Airfield", g => g.AddComponent<Airfield_Goal1>(), g => g.AddComponent<Airfield_EndGoal>(), "City", "Loading"),
			("City", null, g => g.AddComponent<City_EndGoal>(), "Mansion", "Loading"),
			("Mansion", g => g.AddComponent<Mansion_Goal1>(), g => g.AddComponent<Mansion_EndGoal>(), "City2", "Loading"),
			("City2", null, g => g.AddComponent<City2_EndGoal>(), "City2", "TBC") };
		// Registered once for all levels. The message is later found as its clone.
		Host.Register("HUDMessage", Obj("HUDMessage").AddComponent<GUIText>().gameObject);

		foreach (var (level, goal1, end, saves, loads) in levels)
		{
			// The level loaded at the start, used to check that nothing loads too early.
			string before = Application.loadedLevelName;
			// The end goal is placed at z 20, and the first goal at z 10 if the level has one. The
			// hostage starts far off at x 50, not following.
			GameObject player = Obj("Player", "Player"), hostage = Obj("Hostage"), goal2 = Box("Goal2", "Untagged", 20f), first = goal1 == null ? null : Box("Goal1", "Untagged", 10f);
			player.AddComponent<CharacterController>();
			hostage.AddComponent<CharacterController>();
			hostage.AddComponent<Animation>();
			hostage.transform.position = new Vector3(50f, 0f, 0f);
			FollowPlayer follow = hostage.AddComponent<FollowPlayer>();
			follow.Target = player.transform;
			follow.enabled = false;
			end(goal2);
			if (first != null) goal1(first);
			// The colliders are made triggers, so walking into a box fires its goal instead of
			// being blocked.
			foreach (BoxCollider trigger in UnityEngine.Object.FindObjectsOfType(typeof(BoxCollider))) trigger.isTrigger = true;
			Host.Frame();

			// Before the first goal is met, walking to the end goal and back loads nothing.
			// CurrentLevel still holds this level, as the previous row saved it.
			if (level != "MiddleEast")
			{
				if (first == null) goal2.renderer.enabled = false;
				Walk(player, 20f);
				Walk(player, 0f);
				Assert.Equal((before, level), (Application.loadedLevelName, PlayerPrefs.GetString("CurrentLevel")));
			}
			if (first != null)
			{
				Walk(player, 10f);
				// Reaching the first goal destroys it, so Unity's == reports it as null. The end
				// goal is shown, a HUD message has text, and only in Mansion does the hostage
				// start to follow.
				Assert.Equal((true, true, true, level == "Mansion"), (first == null, goal2.renderer.enabled, GameObject.Find("HUDMessage(Clone)").guiText.text.Length > 0, follow.enabled));
			}
			else goal2.renderer.enabled = true;

			Walk(player, 20f);
			// City2 also needs the hostage at the end goal: the player alone loads nothing.
			if (level == "City2")
			{
				Assert.Equal(before, Application.loadedLevelName);
				Walk(hostage, 20f);
			}
			Assert.Equal((loads, saves), (Application.loadedLevelName, PlayerPrefs.GetString("CurrentLevel")));
		}
	}
}
