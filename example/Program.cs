// Does Unity's part of starting the game: builds the objects of each screen with the game's own scripts,
// runs frames, clicks and taps, and prints each level as it loads and each message shown.
using System;
using System.Collections.Generic;
using UnityEngine;

static class Program
{
	/// <summary>
	/// Each GUIText is printed once, on the first check that finds it enabled; the set holds
	/// objects, so the second LoadingText prints again.
	/// </summary>
	static readonly HashSet<GUIText> shown = new HashSet<GUIText>();

	/// <summary>
	/// Position is in viewport units and scale in screen fractions: at (0.5, 0.6) on the 960 by 640
	/// screen, a GUITexture here covers 192 by 64 pixels centred on (480, 384).
	/// </summary>
	static GameObject Make(string name, float x = 0.5f, float y = 0.5f)
	{
		var go = new GameObject(name);
		go.transform.position = new Vector3(x, y, 0f);
		go.transform.localScale = new Vector3(0.2f, 0.1f, 1f);
		return go;
	}

	static GUIText Text(string name, string text)
	{
		GUIText label = Make(name).AddComponent<GUIText>();
		label.text = text;
		label.enabled = false;
		return label;
	}

	// Runs frames until the next level is loaded, printing the messages that appear on the way.
	static string Run(Action eachFrame = null)
	{
		string level = Application.loadedLevelName;
		// At most 1000 frames of 0.05 s, 50 s of game time; if no level loads by then, the same
		// name is printed again.
		for (int i = 0; i < 1000 && Application.loadedLevelName == level; i++)
		{
			// Runs before each frame, since Host.Frame clears input such as axes after every
			// frame.
			if (eachFrame != null) eachFrame();
			ShowMessages();
			Host.Frame(0.05f);
		}
		Console.WriteLine("level: " + Application.loadedLevelName);
		return Application.loadedLevelName;
	}

	static void ShowMessages()
	{
		foreach (GUIText text in UnityEngine.Object.FindObjectsOfType(typeof(GUIText)))
			if (text.enabled && shown.Add(text)) Console.WriteLine("message: " + text.text.Replace("\n", " / "));
	}

	static void Main()
	{
		Host.Reset();
		Console.WriteLine("level: AmmoniteSplash");
		Make("Splash").AddComponent<AmmoniteSplash>();
		Run();

		Make("SplashAd").AddComponent<SplashAd>();
		Run();

		GameObject newGame = Make("New", 0.5f, 0.6f);
		newGame.AddComponent<GUITexture>();
		newGame.AddComponent<New>();
		Text("LoadingText", "Loading...");
		Host.Frame();
		Console.WriteLine("click: New");
		Host.Click(newGame);
		ShowMessages();
		Run();

		GameObject loading = Make("Loading");
		loading.AddComponent<GUITexture>();
		loading.AddComponent<Loading>();
		foreach (string level in new[] { "MiddleEast", "Snow", "Facility", "Airfield", "City", "Mansion", "City2" })
			Make("Loading_" + level).AddComponent<GUITexture>().enabled = false;
		Text("LoadingText", "Loading...");
		Text("TapToContinue", "Tap to continue").enabled = true;
		Host.Frame();
		ShowMessages();
		Console.WriteLine("tap: Loading");
		// The touch at the screen centre, (480, 320), is seen by the first frame Run plays and is
		// cleared after it.
		Host.Touch(new Vector2(Screen.width / 2, Screen.height / 2));
		Run();

		var player = new GameObject("Player") { tag = "Player" };
		player.AddComponent<CharacterController>();
		player.AddComponent<FPSInputController>();
		var goal = new GameObject("EndGoal");
		// With Vertical at 1, the player moves 6 × 0.05 = 0.3 units along z per frame; its 1 by 2
		// by 1 box meets the goal's unit box once z reaches 19, at frame 64.
		goal.transform.position = new Vector3(0f, 0f, 20f);
		goal.AddComponent<BoxCollider>().isTrigger = true;
		goal.AddComponent<MiddleEast_EndGoal>();
		Console.WriteLine("walk: to the end goal");
		Run(() => Host.Axis("Vertical", 1f));
		Console.WriteLine("saved level: " + PlayerPrefs.GetString("CurrentLevel"));
	}
}
