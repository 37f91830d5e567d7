using System;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Builds the objects a scene would hold and drives them as Unity does.
public abstract class Scene
{
	protected Scene()
	{
		Host.Reset();
		Score.TeamKills = new int[3];
	}

	protected static GameObject Obj(string name, string tag = "Untagged", Transform parent = null)
	{
		var go = new GameObject(name) { tag = tag };
		go.transform.parent = parent;
		return go;
	}

	// A GUI element centred on the screen point (x, y) in viewport units.
	protected static GameObject Gui<T>(string name, float x = 0.5f, float y = 0.5f) where T : GUIElement, new()
	{
		GameObject go = Obj(name);
		go.transform.position = new Vector3(x, y, 0f);
		go.transform.localScale = new Vector3(0.1f, 0.1f, 1f);
		var text = go.AddComponent<T>() as GUIText;
		if (text != null) text.text = "x";
		return go;
	}

	// A touch that begins on the element's position, for the next frame.
	protected static void Tap(GameObject go, TouchPhase phase = TouchPhase.Began)
	{
		Host.Touch(new Vector2(go.transform.position.x * Screen.width + 1f, go.transform.position.y * Screen.height - 1f), phase);
	}

	protected static void Frames(int count, float seconds = 0.02f)
	{
		for (int i = 0; i < count; i++) Host.Frame(seconds);
	}

	// Moves a script's DateTime timer back, as if that time had passed.
	protected static void Ago(object script, string field, double seconds)
	{
		FieldInfo f = script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
		f.SetValue(script, ((DateTime)f.GetValue(script)).AddSeconds(-seconds));
	}
}
