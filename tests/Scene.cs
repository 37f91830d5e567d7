using System;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Builds the objects a scene would hold and drives them as Unity does.
public abstract class Scene
{
	/// <summary>
	/// xUnit builds a new instance for each test, so this runs before every test; TeamKills gets
	/// three slots, all zero.
	/// </summary>
	protected Scene()
	{
		Host.Reset();
		Score.TeamKills = new int[3];
	}

	protected static GameObject Obj(string name, string tag = "Untagged", Transform parent = null)
	{
		var go = new GameObject(name) { tag = tag };
		go.transform.parent = parent;
		// This is set after parenting, so a child starts at its parent's origin; the camera below
		// is then lifted 0.5 above the player.
		go.transform.localPosition = Vector3.zero;
		return go;
	}

	// A player with its camera, weapons and the HUD objects the scripts find by name.
	protected static WeaponManager Player(string name = "Player")
	{
		GameObject player = Obj(name, "Player");
		player.AddComponent<CharacterController>();
		player.AddComponent<TouchLook>();
		player.AddComponent<HealthController>();
		GameObject camera = Obj("Camera", "MainCamera", player.transform);
		camera.transform.localPosition = new Vector3(0f, 0.5f, 0f);
		camera.AddComponent<Camera>();
		camera.AddComponent<TouchLook>();
		camera.AddComponent<IphoneMouseLook>();
		GameObject weapons = Obj("Weapons", "Untagged", camera.transform);
		foreach (string gunName in new[] { "MP5", "AK47", "SniperRifle" })
		{
			GameObject gun = Obj(gunName, "Untagged", weapons.transform);
			gun.AddComponent<AudioSource>();
			gun.AddComponent<MeshRenderer>();
			// The cast binds before the subtraction. After each gun is added, childCount is 1, 2
			// and then 3, so MP5, AK47 and SniperRifle get Weapon values 0, 1 and 2, which is the
			// child order CurrentGun depends on.
			gun.AddComponent<Gun>().type = (Weapon)weapons.transform.childCount - 1;
			if (gunName == "SniperRifle") gun.AddComponent<SniperSights>();
			else gun.AddComponent<IronSights>();
		}
		// The HUD and shared objects are built only for the first player, so a second player adds
		// no duplicates of the names the scripts find.
		if (GameObject.Find("Blood") == null)
		{
			foreach (string hud in new[] { "Crosshair", "SniperScope", "Blood", "DamageIndicator" })
				Gui<GUITexture>(hud, 0.9f, 0.9f);
			GameObject.Find("DamageIndicator").AddComponent<DamageIndicator>();
			Gui<GUIText>("YouAreHurt", 0.9f, 0.9f);
			Gui<GUIText>("Reload", 0.1f, 0.9f).AddComponent<Reload>();
			Obj("Gun Camera").AddComponent<Camera>().enabled = false;
			Obj("Audio_DryFire").AddComponent<AudioSource>();
			Obj("Audio_Reload").AddComponent<AudioSource>();
			Host.Register("BulletHitEffect", Obj("BulletHitEffect"));
			Host.Register("HUDMessage", Obj("HUDMessage").AddComponent<GUIText>().gameObject);
		}
		WeaponManager manager = weapons.AddComponent<WeaponManager>();
		manager.MyPlayer = player;
		// Loads by the same name registered just above.
		manager.BulletHitEffect = ((GameObject)Resources.Load("BulletHitEffect")).transform;
		return manager;
	}

	// A network player with a name tag, and the spawns of both teams.
	protected static ClassManager NetPlayer(string name, float z, Team team, bool mine = false)
	{
		// Two spawns are made once per scene, whatever the number of network players: Red at z 40
		// and Blue at z -40.
		if (GameObject.Find("Spawn") == null)
			foreach (var (spawnTeam, at) in new[] { (Team.Red, 40f), (Team.Blue, -40f) })
			{
				GameObject spawn = Obj("Spawn", "SpawnPoint");
				spawn.transform.position = new Vector3(0f, 0f, at);
				spawn.AddComponent<TeamSpawn>().Team = spawnTeam;
			}
		WeaponManager manager = Player(name);
		GameObject player = manager.MyPlayer;
		player.transform.position = new Vector3(0f, 0f, z);
		player.AddComponent<NetworkView>();
		// A player not marked as mine is handed to Host as owned by another peer.
		if (!mine) Host.OwnedElsewhere(player);
		player.AddComponent<Animation>();
		player.AddComponent<PlayerAnimation>();
		player.AddComponent<Score>();
		Obj("NameTag", "Untagged", player.transform).AddComponent<MeshRenderer>().gameObject.AddComponent<TextMesh>();
		ClassManager classManager = player.AddComponent<ClassManager>();
		classManager.WeaponsObject = manager.gameObject;
		classManager.Team = team;
		return classManager;
	}

	protected static GameObject Box(string name, string tag, float z, float x = 0f)
	{
		GameObject box = Obj(name, tag);
		box.transform.position = new Vector3(x, 0.5f, z);
		box.AddComponent<BoxCollider>();
		box.AddComponent<MeshRenderer>();
		return box;
	}

	protected static Gun CurrentGun(WeaponManager manager)
	{
		// The child index equals the Weapon value because of the order in which Player adds the
		// guns.
		return manager.transform.GetChild((int)manager.SelectedWeapon).GetComponent<Gun>();
	}

	// A GUI element centred at (x, y) in viewport units.
	protected static GameObject Gui<T>(string name, float x = 0.5f, float y = 0.5f) where T : GUIElement, new()
	{
		GameObject go = Obj(name);
		go.transform.position = new Vector3(x, y, 0f);
		go.transform.localScale = new Vector3(0.1f, 0.1f, 1f);
		// The as-cast gives null for a GUITexture, so only text elements get the placeholder text.
		var text = go.AddComponent<T>() as GUIText;
		if (text != null) text.text = "x";
		return go;
	}

	protected static GUIText HiddenText(string name)
	{
		GUIText text = Gui<GUIText>(name).guiText;
		text.enabled = false;
		return text;
	}

	// A tap or a click, then a frame; gives the level loaded.
	protected static string Press(GameObject go, bool tap)
	{
		// A tap turns the viewport position into pixels, shifted 1 right and 1 down; on an 800 by
		// 600 screen, (0.2, 0.2) gives (161, 119). The level name is read after one frame, so the
		// caller sees what the press loaded.
		if (tap) Host.Touch(new Vector2(go.transform.position.x * Screen.width + 1f, go.transform.position.y * Screen.height - 1f));
		else Host.Click(go);
		Host.Frame();
		return Application.loadedLevelName;
	}

	protected static void Frames(int count, float seconds = 0.02f)
	{
		// With the default 0.02 s step, 50 frames make one second.
		for (int i = 0; i < count; i++) Host.Frame(seconds);
	}

	protected static FieldInfo Field(object script, string field)
	{
		// Finds public or private instance fields and gives null when none matches.
		return script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
	}

	// Moves a timer back, as if that time had passed.
	protected static void Ago(object script, string field, double seconds)
	{
		// The field must hold a DateTime or the cast throws. Calls add up: moving back 1.5 and
		// then 0.5 moves the timer back 2 seconds in all.
		Field(script, field).SetValue(script, ((DateTime)Field(script, field).GetValue(script)).AddSeconds(-seconds));
	}
}
