// Stand-in for Unity's engine services (UnityEngine 4.x): saved settings, levels, time, input, screen, log,
// resources and the immediate-mode GUI. Unity is not on these machines; the host (Host.cs) sets what the device would.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> values = new Dictionary<string, object>();
		public static string GetString(string key) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : ""; }
		public static int GetInt(string key) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : 0; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void SetInt(string key, int value) { values[key] = value; }
	}

	public enum RuntimePlatform { WindowsPlayer, WindowsEditor, IPhonePlayer, Android }

	public static class Application
	{
		internal static string pendingLevel;
		public static string loadedLevelName { get; internal set; }
		public static RuntimePlatform platform { get; internal set; }
		public static bool runInBackground;

		// The level is loaded at the end of the frame.
		public static void LoadLevel(string name) { pendingLevel = name; }
		public static void OpenURL(string url) { Host.OpenedUrl = url; }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1f;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	public enum KeyCode { E = 101, Q = 113, R = 114 }

	public static class Input
	{
		internal static List<Touch> touchList = new List<Touch>();
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static HashSet<int> buttons = new HashSet<int>(), buttonsUp = new HashSet<int>();
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();

		public static Touch[] touches { get { return touchList.ToArray(); } }
		public static int touchCount { get { return touchList.Count; } }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetMouseButton(int button) { return buttons.Contains(button); }
		public static bool GetMouseButtonUp(int button) { return buttonsUp.Contains(button); }
		/// <summary>
		/// Gives the set value at once, with none of the smoothing Unity applies to keyboard axes.
		/// </summary>
		public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0f; }
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 960 by 640 here, whatever the device; Unity reports the real screen size.
		/// </summary>
		public static int width { get { return 960; } }
		public static int height { get { return 640; } }
		public static bool showCursor = true;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		internal static void LogError(object message)
		{
			Host.Errors.Add(message.ToString());
			Console.Error.WriteLine(message);
		}
	}

	public static class Resources
	{
		internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();
		public static Object Load(string path) { Object o; return assets.TryGetValue(path, out o) ? o : null; }
	}

	public class GUIStyle
	{
		public Font font;
	}

	public class GUISkin
	{
		public Font font;
	}

	public class GUILayoutOption { }

	public static class GUI
	{
		public static GUISkin skin = new GUISkin();

		// Nothing is drawn; the text is kept for the frame, as a screen would show it.
		public static void Label(Rect position, string text) { Host.Labels.Add(text); }
	}

	public static class GUILayout
	{
		/// <summary>
		/// Always false, so no click is ever reported; Unity returns true on the frame the button
		/// is clicked.
		/// </summary>
		public static bool Button(string text, params GUILayoutOption[] options) { return false; }
		public static GUILayoutOption MinHeight(float minHeight) { return new GUILayoutOption(); }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void EndVertical() { }
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	public class RPC : Attribute { }
}
