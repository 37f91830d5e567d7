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
		go.transform.localPosition = Vector3.zero;
		return go;
	}

	// A player named Player with its camera, weapons and the HUD objects the scripts find by name.
	protected static WeaponManager Player()
	{
		GameObject player = Obj("Player", "Player");
		player.AddComponent<CharacterController>();
		player.AddComponent<TouchLook>().axes = TouchLook.RotationAxes.MouseX;
		player.AddComponent<HealthController>();
		GameObject camera = Obj("Camera", "MainCamera", player.transform);
		camera.transform.localPosition = new Vector3(0f, 0.5f, 0f);
		camera.AddComponent<Camera>();
		camera.AddComponent<TouchLook>();
		camera.AddComponent<IphoneMouseLook>();
		Obj("Gun Camera").AddComponent<Camera>().enabled = false;
		GameObject weapons = Obj("Weapons", "Untagged", camera.transform);
		foreach (var (name, type) in new[] { ("MP5", Weapon.MP5), ("AK47", Weapon.AK47), ("SniperRifle", Weapon.Sniper) })
		{
			GameObject gun = Obj(name, "Untagged", weapons.transform);
			gun.AddComponent<AudioSource>();
			gun.AddComponent<MeshRenderer>();
			gun.AddComponent<Gun>().type = type;
			if (type == Weapon.Sniper) gun.AddComponent<SniperSights>();
			else gun.AddComponent<IronSights>();
		}
		foreach (string name in new[] { "Crosshair", "SniperScope", "Blood", "DamageIndicator" })
			Gui<GUITexture>(name, 0.9f, 0.9f);
		GameObject.Find("DamageIndicator").AddComponent<DamageIndicator>();
		Gui<GUIText>("YouAreHurt", 0.9f, 0.9f);
		Gui<GUIText>("Reload", 0.1f, 0.9f).AddComponent<Reload>();
		Obj("Audio_DryFire").AddComponent<AudioSource>();
		Obj("Audio_Reload").AddComponent<AudioSource>();
		GameObject hit = Obj("BulletHitEffect");
		Host.Register("BulletHitEffect", hit);
		WeaponManager manager = weapons.AddComponent<WeaponManager>();
		manager.MyPlayer = player;
		manager.BulletHitEffect = hit.transform;
		return manager;
	}

	// A box the ray can hit, ahead of the player at the origin.
	protected static GameObject Box(string name, string tag, float z)
	{
		GameObject box = Obj(name, tag);
		box.transform.position = new Vector3(0f, 0.5f, z);
		box.AddComponent<BoxCollider>();
		box.AddComponent<MeshRenderer>();
		return box;
	}

	protected static Gun CurrentGun(WeaponManager manager)
	{
		return manager.transform.FindChild(manager.SelectedWeapon == Weapon.Sniper ? "SniperRifle" : manager.SelectedWeapon.ToString()).GetComponent<Gun>();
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
