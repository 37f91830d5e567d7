// Stand-in for the host program, the part Unity plays for a game: it runs frames, clicks and sets the device's
// input, platform and resources. This is not Unity API; tests and the example drive the game through it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Host
	{
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<(MonoBehaviour behaviour, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();

		public static string OpenedUrl;
		public static List<string> Errors = new List<string>(), Labels = new List<string>();

		// One frame: Start before a script's first Update, Update, due Invokes and OnGUI of enabled scripts
		// on active objects, then destroys and a pending level load. Input set for the frame is then cleared.
		public static void Frame(float seconds = 0.02f)
		{
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Labels.Clear();
			foreach (MonoBehaviour mb in Running())
				if (!mb.started && Runs(mb)) { mb.started = true; mb.Call("Start", null); }
			foreach (MonoBehaviour mb in Running())
				if (mb.started && Runs(mb)) mb.Call("Update", null);
			foreach (var invoke in invokes.Where(i => i.due <= Time.time).ToList())
			{
				invokes.Remove(invoke);
				if (invoke.behaviour != null) invoke.behaviour.Call(invoke.method, null);
			}
			foreach (MonoBehaviour mb in Running())
				if (Runs(mb)) mb.Call("OnGUI", null);
			EndOfFrame();
			Input.touchList.Clear();
			Input.keysDown.Clear();
			Input.buttons.Clear();
			Input.buttonsUp.Clear();
			Input.axes.Clear();
		}

		static List<MonoBehaviour> Running() { return GameObject.ActiveComponents().OfType<MonoBehaviour>().ToList(); }

		static bool Runs(MonoBehaviour mb) { return mb.enabled && mb.gameObject.activeInHierarchy; }

		static void EndOfFrame()
		{
			foreach (Object o in destroyQueue.ToList())
			{
				var c = o as Component;
				if (c != null) { c.destroyed = true; c.gameObject.components.Remove(c); }
				else ((GameObject)o).Kill();
			}
			destroyQueue.Clear();
			string level = Application.pendingLevel;
			if (level == null) return;
			Application.pendingLevel = null;
			foreach (GameObject g in GameObject.scene.ToList())
				if (g.transform.parent == null && !g.keep) g.Kill();
			Application.loadedLevelName = level;
		}

		// A click on an object: OnMouseDown, then OnMouseUp.
		public static void Click(GameObject target)
		{
			target.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
			target.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
		}

		// Input for the next frame.
		public static void Touch(Vector2 position, TouchPhase phase = TouchPhase.Began, Vector2 delta = default(Vector2))
		{
			Input.touchList.Add(new Touch { position = position, phase = phase, deltaPosition = delta });
		}
		public static void Key(KeyCode key) { Input.keysDown.Add(key); }
		public static void MouseButton(int button, bool released = false) { (released ? Input.buttonsUp : Input.buttons).Add(button); }
		public static void Axis(string name, float value) { Input.axes[name] = value; }

		public static void Platform(RuntimePlatform platform) { Application.platform = platform; }

		// A resource for Resources.Load; a GameObject becomes an asset, out of the scene.
		public static void Register(string name, Object asset)
		{
			var go = asset as GameObject;
			var all = new List<GameObject>();
			if (go != null) go.Collect(all);
			GameObject.scene.RemoveAll(all.Contains);
			Resources.assets[name] = asset;
		}

		// Marks the object's NetworkView as owned by another peer.
		public static void OwnedElsewhere(GameObject player) { player.GetComponent<NetworkView>().mine = false; }

		// Everything back to a fresh start between runs.
		public static void Reset()
		{
			GameObject.scene.Clear();
			destroyQueue.Clear();
			invokes.Clear();
			PlayerPrefs.values.Clear();
			Resources.assets.Clear();
			Errors.Clear();
			Labels.Clear();
			OpenedUrl = null;
			Application.pendingLevel = Application.loadedLevelName = null;
			Application.platform = RuntimePlatform.Android;
			Time.time = 0f;
			Time.timeScale = 1f;
			Network.peerType = NetworkPeerType.Disconnected;
			RenderSettings.fogEndDistance = 300f;
			AdMobAndroid.Reset();
		}
	}
}
