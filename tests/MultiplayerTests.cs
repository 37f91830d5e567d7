/*
 * Exercises the networked game scripts in one process through the stub Network layer and the Scene
 * helpers. The tests cover hosting, team set-up, RPCs, kills and respawns, block building and
 * breaking, owner-only components and idle kicks. A remote player is an object whose NetworkView
 * Host.OwnedElsewhere marks as another peer's. Timers are moved with Ago and frames are advanced
 * through Host.
 */
using System;
using UnityEngine;
using Xunit;

public class MultiplayerTests : Scene
{
	/// <summary>
	/// Records that the OnNetworkLoadedLevel message reached the Level object.
	/// </summary>
	class LevelLoaded : MonoBehaviour
	{
		public bool loaded;
		void OnNetworkLoadedLevel() { loaded = true; }
	}

	[Fact]
	public void HostingStartsAServerAndShowsItsAddress()
	{
		foreach (bool dedicated in new[] { false, true })
		{
			// Resetting between passes keeps the first server from leaking into the dedicated one.
			Host.Reset();
			PlayerPrefs.SetInt("DedicatedServer", dedicated ? 1 : 0);
			Obj("Network").AddComponent<ConnectionGUI>();
			LevelLoaded level = Obj("Level").AddComponent<LevelLoaded>();
			Host.Frame();
			// A dedicated server takes 16 connections instead of 15 and loads no level for itself.
			// PlayerName defaults to Player.
			Assert.Equal((NetworkPeerType.Server, dedicated ? 16 : 15, !dedicated, "Player"), (Network.peerType, Network.maxConnections, level.loaded, PlayerPrefs.GetString("PlayerName")));
			Assert.Equal("Hosting on 127.0.0.1:25000", Assert.Single(Host.Labels));
		}
	}

	[Fact]
	public void PlayerSetUpEquipsAnnouncesJoinsTheSmallerTeamAndSpawns()
	{
		Network.InitializeServer(15, 25000, true);
		Gui<GUIText>("Team");
		PlayerPrefs.SetString("ClassWeapon", "MP5");
		PlayerPrefs.SetString("PlayerName", "Ann");
		PlayerPrefs.SetInt("Kills", 50);
		// With Bob already on Red, Blue is the smaller team. Ann asks for any team and lands on
		// Blue, at its spawn z of -40, with a blue name tag.
		ClassManager bob = NetPlayer("Bob", 10f, Team.Red);
		ClassManager ann = NetPlayer("Ann", 0f, Team.Any, true);
		WeaponManager weapons = ann.WeaponsObject.GetComponent<WeaponManager>();
		// Set to Sniper so the assert shows that set-up replaces it with the MP5 saved as
		// ClassWeapon.
		weapons.SelectedWeapon = Weapon.Sniper;
		Host.Frame();
		TextMesh tag = ann.transform.FindChild("NameTag").GetComponent<TextMesh>();
		Assert.Equal(Weapon.MP5, weapons.SelectedWeapon);
		// 50 kills give the rank Sergeant.
		Assert.Equal(("Ann", "Ann", "Sergeant", Team.Blue, "Blue"), (tag.text, ann.PlayerName, ann.PlayerRank, ann.Team, GameObject.Find("Team").guiText.text));
		Assert.Equal((Color.blue, -40f), (tag.renderer.material.color, ann.transform.position.z));
		// The RPC runs on Bob's scripts with Ann's view ID and the name Eve, and afterwards Bob's
		// name reads Player.
		bob.networkView.RPC("SetName", RPCMode.All, ann.networkView.viewID, "Eve");
		// Clearing the tag shows that OnPlayerConnected writes Ann's name back onto it.
		tag.text = "";
		ann.SendMessage("OnPlayerConnected", new NetworkPlayer());
		Assert.Equal(("Player", "Ann"), (bob.PlayerName, tag.text));
	}

	[Fact]
	public void ChangeTeamSwitchesAndRespawnsAtTheNewTeamsSpawn()
	{
		Gui<GUIText>("Team");
		GameObject menu = Obj("MPMenu");
		ClassManager ann = NetPlayer("Ann", 0f, Team.Red, true);
		GameObject change = Obj("ChangeTeam", "Untagged", menu.transform);
		change.AddComponent<ChangeTeam>();
		Host.Frame();
		// Ann starts on Red. The first click moves her to Blue at z -40 and the second moves her
		// back to Red at z 40, each time hiding the menu and updating the Team text.
		foreach (var (team, z) in new[] { (Team.Blue, -40f), (Team.Red, 40f) })
		{
			menu.SetActive(true);
			Host.Click(change);
			Assert.Equal((team, team.ToString(), z, false), (ann.Team, GameObject.Find("Team").guiText.text, ann.transform.position.z, menu.activeSelf));
		}
	}

	[Fact]
	public void ShotsKillAnEnemyNotATeamMateAndTheVictimRespawns()
	{
		Network.InitializeServer(15, 25000, true);
		PlayerPrefs.SetString("PlayerName", "Ann");
		PlayerPrefs.SetInt("Kills", 10);
		ClassManager ann = NetPlayer("Ann", 40f, Team.Red, true);
		ClassManager cat = NetPlayer("Cat", 45f, Team.Red);
		ClassManager bob = NetPlayer("Bob", 50f, Team.Blue);
		WeaponManager gun = ann.WeaponsObject.GetComponent<WeaponManager>();
		HealthController victim = bob.GetComponent<HealthController>();
		Frames(2);
		Ago(gun, "lastShot", 1);
		// While Cat stands in line, the shot leaves the Red team mate at 100 and does not reach
		// Bob, who is still at 100 before the next shots; Ann still plays f_shoot.
		gun.Shoot();
		Assert.Equal((100f, true), (cat.GetComponent<HealthController>().Health, ann.animation.IsPlaying("f_shoot")));

		// With Cat moved aside, four 25-point shots take Bob from 100 to 0. The first three play
		// f_hit and the last plays f_die.
		cat.transform.position = new Vector3(5f, 0f, 5f);
		for (int i = 0; i < 4; i++)
		{
			Ago(gun, "lastShot", 1);
			gun.Shoot();
			Assert.Equal(75f - 25f * i, victim.Health);
			Assert.True(bob.animation.IsPlaying(i == 3 ? "f_die" : "f_hit"));
		}
		Host.Frame();
		// The kill marks Bob dead and turns his controller off. It gives Ann and Red one kill
		// each, raises the saved Kills from 10 to 11, and sets Bob's deaths to 1.
		Assert.Equal((true, false, 1, 11, 1, 1), (victim.dead, bob.GetComponent<CharacterController>().enabled, ann.GetComponent<Score>().Kills, PlayerPrefs.GetInt("Kills"), Score.TeamKills[(int)Team.Red], bob.GetComponent<Score>().Deaths));
		// With 11 kills, Ann is named to Bob with the rank Private.
		Assert.Equal("You were killed by Ann\n(Private)", GameObject.Find("HUDMessage(Clone)").guiText.text);

		// With timeOfDeath 5.1 seconds back, Bob respawns at the Blue spawn with full health and
		// his controller on. The reload timer, moved back 1.1 seconds, lets Ann's clip refill from
		// 25 after five shots to 30.
		Ago(victim, "timeOfDeath", 5.1);
		Ago(GameObject.Find("Reload").GetComponent<Reload>(), "lastReload", 1.1);
		Host.Frame();
		Assert.Equal((false, true, 100f, -40f, 30), (victim.dead, bob.GetComponent<CharacterController>().enabled, victim.Health, bob.transform.position.z, CurrentGun(gun).Ammo));
	}

	[Fact]
	public void BlocksAreBuiltOnTheFloorGridAndNextToBlocksFromASupplyThatRefills()
	{
		Transform floor = Box("Floor", "Untagged", 0f).transform;
		floor.localScale = new Vector3(100f, 1f, 100f);
		floor.position = new Vector3(0f, -0.5f, 0f);
		GameObject prefab = Box("Block", "Destructible", 0f);
		Host.Register("Block", prefab);
		AudioSource sound = Obj("BuildSound").AddComponent<AudioSource>();
		BlockPlacer placer = Player().MyPlayer.AddComponent<BlockPlacer>();
		placer.Block = prefab;
		Transform camera = Camera.main.transform;
		Host.Frame();
		// Each pair is a point looked at and a block position that must exist after pressing E.
		// The floor point (3.1, 0, 2.9) gives (2.5, 1, 2.5), and aiming at that block gives its
		// neighbour (1.5, 1, 2.5). The third look repeats the second. The last, with a server
		// started, expects (-5, 1, 1).
		var builds = new[] { (new Vector3(3.1f, 0f, 2.9f), new Vector3(2.5f, 1f, 2.5f)), (new Vector3(2.5f, 1f, 2.5f), new Vector3(1.5f, 1f, 2.5f)), (new Vector3(2.5f, 1f, 2.5f), new Vector3(1.5f, 1f, 2.5f)), (new Vector3(-3.1f, 0f, 2.9f), new Vector3(-5f, 1f, 1f)) };
		foreach (var (target, built) in builds)
		{
			if (target.x < 0f) Network.InitializeServer(15, 25000, true);
			camera.LookAt(target);
			Ago(placer, "lastBlock", 1);
			Host.Key(KeyCode.E);
			Host.Frame();
			Assert.Contains(built, Array.ConvertAll(GameObject.FindGameObjectsWithTag("Destructible"), block => block.transform.position));
		}
		Assert.True(sound.isPlaying);
		// Clicks never change the Destructible count of 3. blocksLeft reads 61 after 0.1 seconds,
		// stays 0 once zeroed with 0.6 seconds, and reads 16 once 61 seconds have passed.
		foreach (var (wait, left, built) in new[] { (0.1, 61, 3), (0.6, 0, 3), (61.0, 16, 3) })
		{
			if (wait == 0.6) Field(placer, "blocksLeft").SetValue(placer, 0);
			Ago(placer, "lastBlock", wait);
			Host.Click(placer.gameObject);
			Assert.Equal((left, built), (Field(placer, "blocksLeft").GetValue(placer), GameObject.FindGameObjectsWithTag("Destructible").Length));
		}
	}

	[Fact]
	public void BlocksDarkenOnEachHitAndBreakOnTheThird()
	{
		GameObject block = Box("Block", "Destructible", 5f);
		block.AddComponent<MPDestructibleBlock>();
		Host.Frame();
		// Each 25-point hit lowers the green channel by 0.05, giving 0.95, 0.90 and 0.85.
		for (int hit = 1; hit <= 3; hit++)
		{
			Assert.True(block != null);
			block.SendMessage("ApplyDamage", 25f);
			Assert.Equal(1f - 0.05f * hit, block.renderer.material.color.g, 4);
			Host.Frame();
		}
		// Destroy only queues, so the frame after the third hit is needed before the block
		// compares equal to null.
		Assert.True(block == null);
	}

	[Fact]
	public void RemoteCopiesLoseControlsAndOnlyTheOwnerGetsCamerasAndHidesItsBody()
	{
		foreach (bool mine in new[] { true, false })
		{
			// Resetting keeps the owner pass from leaving objects for the remote pass.
			Host.Reset();
			GameObject player = NetPlayer("Ann", 0f, Team.Red, mine).gameObject, body = Obj("Body", "Untagged", player.transform), other = Obj("Other", "Untagged", player.transform);
			player.AddComponent<FPSInputController>();
			player.AddComponent<VCFirstPersonControl>();
			player.AddComponent<BlockPlacer>();
			player.AddComponent<AnimationHack>();
			DisableControls disable = player.AddComponent<DisableControls>();
			Camera camera = disable.camera = Camera.main;
			disable.gunCamera = GameObject.Find("Gun Camera").GetComponent<Camera>();
			camera.enabled = camera.gameObject.AddComponent<AudioListener>().enabled = false;
			body.AddComponent<MeshRenderer>();
			body.AddComponent<DontRender>().MyPlayer = player;
			other.AddComponent<NetworkView>();
			// In the remote pass, the child's view is marked as another peer's before
			// DisableIfNotLocal is added.
			if (!mine) Host.OwnedElsewhere(other);
			other.AddComponent<DisableIfNotLocal>();
			Host.Frame();
			// Loading Arena checks what outlives a level change: the player survives in both
			// passes, and the child with DisableIfNotLocal survives only for the owner.
			Application.LoadLevel("Arena");
			Ago(player.GetComponent<AnimationHack>(), "lastAnim", 11);
			Host.Frame();
			// Each control script is enabled only on the owner's copy, and the same holds for the
			// main and gun cameras.
			foreach (MonoBehaviour control in new MonoBehaviour[] { player.GetComponent<FPSInputController>(), player.GetComponent<VCFirstPersonControl>(), player.GetComponent<TouchLook>(), camera.GetComponent<TouchLook>(), player.GetComponent<HealthController>(), player.GetComponent<Score>(), player.GetComponent<BlockPlacer>() })
				Assert.Equal(mine, control.enabled);
			Assert.Equal((true, mine, mine, mine), (player != null, camera.enabled, disable.gunCamera.enabled, other != null));
			// With lastAnim 11 seconds back, only the remote copy shows its body and plays f_hit.
			Assert.Equal((!mine, !mine), (body.renderer.enabled, player.animation.IsPlaying("f_hit")));
		}
	}

	[Fact]
	public void IdlePlayerLeavesTheGameAfterAMinute()
	{
		Network.InitializeServer(15, 25000, true);
		GameObject player = Obj("Player", "Player");
		IdleTimeout idle = player.AddComponent<IdleTimeout>();
		Host.Frame();
		// Moving or turning before each 61-second check keeps the player in the game. The third
		// check, with no change, loads MainMenu and disconnects.
		foreach (bool moves in new[] { true, false })
		{
			Ago(idle, "lastCheck", 61);
			if (moves) player.transform.localPosition += Vector3.right;
			else player.transform.Rotate(0f, 30f, 0f);
			Host.Frame();
			Assert.Null(Application.loadedLevelName);
		}
		Ago(idle, "lastCheck", 61);
		Host.Frame();
		Assert.Equal(("MainMenu", NetworkPeerType.Disconnected), (Application.loadedLevelName, Network.peerType));
	}
}
