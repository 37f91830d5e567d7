/*
 * Drives the single-player combat scripts through the Scene helpers and Host. Each test builds
 * objects and GUI elements, runs frames, and feeds in clicks, keys, touches and axes. It then
 * asserts on ammo, health, cameras and GUI state. Each timed action comes after an Ago call on a
 * timer field such as lastShot, lastReload or lastRegen.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class CombatTests : Scene
{
	[Fact]
	public void ShootingTakesRoundsRecoilsAndHitsEnemiesWallsAndBlocks()
	{
		WeaponManager manager = Player();
		GameObject button = Gui<GUITexture>("Shoot", 0.8f, 0.2f);
		ShootButton shootButton = button.AddComponent<ShootButton>();
		AIController enemy = Box("Enemy", "Enemy", 10f).AddComponent<AIController>();
		// The enemy starts disabled, so the first shot only checks ammo, sound and recoil, and the
		// enemy's health must stay at 100.
		enemy.enabled = false;
		GameObject block = Box("Block", "Destructible", 20f, -5f), wall = Box("Wall", "Untagged", 30f, 5f);
		block.AddComponent<MPDestructibleBlock>();
		Host.Frame();
		Gun gun = CurrentGun(manager);
		Ago(manager, "lastShot", 1);
		Press(button, true);
		Assert.Equal((29, 100f, true), (gun.Ammo, enemy.health, gun.audio.isPlaying));
		// An x angle of 358 is a 2-degree upward kick, and five frames later the gun must be back
		// at identity.
		Assert.Equal(358f, gun.transform.localEulerAngles.x, 3);
		Frames(5);
		Assert.Equal(Quaternion.identity, gun.transform.localRotation);

		enemy.enabled = true;
		Ago(manager, "lastShot", 1);
		// AllowClick refuses the first click. Ammo going from 29 to 28 shows that only one of the
		// two allowed clicks fires, and 75 is the enemy's 100 less one 25-point hit.
		foreach (bool allowClick in new[] { false, true, true })
		{
			shootButton.AllowClick = allowClick;
			Host.Click(button);
		}
		// Hitting an enemy leaves no BulletHitEffect clone, unlike the block and wall shots below.
		Assert.Equal((28, 75f, null), (gun.Ammo, enemy.health, GameObject.Find("BulletHitEffect(Clone)")));

		// From here on, shots come from the left mouse button on the Windows player, aimed by
		// turning the main camera to each target.
		Host.Platform(RuntimePlatform.WindowsPlayer);
		foreach (GameObject target in new[] { block, wall })
		{
			Camera.main.transform.LookAt(target.transform.position);
			Ago(manager, "lastShot", 1);
			Host.MouseButton(0);
			Host.Frame();
			// The effect lands half a unit short of the target's centre in z.
			Assert.Equal(target.transform.position.z - 0.5f, GameObject.Find("BulletHitEffect(Clone)").transform.position.z, 3);
			// Destroy only queues the effect, and the next pass's Frame removes it before that
			// pass's Find, so Find sees only the new effect.
			Object.Destroy(GameObject.Find("BulletHitEffect(Clone)"));
		}
		// The wall shot must leave the block alone, so 50 is the block's health after its single
		// hit.
		Assert.Equal(50f, block.GetComponent<MPDestructibleBlock>().Health);

		// With an empty clip, Shoot plays Audio_DryFire instead of firing.
		gun.Ammo = 0;
		Ago(manager, "lastShot", 1);
		manager.Shoot();
		Assert.True(GameObject.Find("Audio_DryFire").audio.isPlaying);
		gun.Ammo = 5;
		// A dead owner cannot shoot, so the clip stays at 5 even after the Ago call.
		manager.MyPlayer.GetComponent<HealthController>().dead = true;
		Ago(manager, "lastShot", 1);
		manager.Shoot();
		Assert.Equal(5, gun.Ammo);
	}

	[Fact]
	public void AimingZoomsAndLowersSensitivityAndAimAssistTurnsToTheNearestLiveEnemy()
	{
		// This turns on the aim assist that the forward check below relies on.
		PlayerPrefs.SetInt("AutoAim", 1);
		WeaponManager manager = Player();
		IronSights sights = manager.transform.GetChild(0).GetComponent<IronSights>();
		sights.AimPosition = new Vector3(0f, -0.2f, 0.3f);
		GameObject aim = Gui<GUITexture>("Aim", 0.8f, 0.5f);
		aim.AddComponent<AimButton>();
		// The nearer enemy at z 5 has health 0, so aim assist must skip it and face the live one
		// at (5, 0, 10).
		foreach (var (x, z, health) in new[] { (0f, 5f, 0f), (5f, 10f, 100f) })
		{
			GameObject enemy = Box("Enemy", "Enemy", z, x);
			Obj("enemy_head", "Untagged", enemy.transform).AddComponent<MeshRenderer>();
			enemy.AddComponent<Enemy>();
			enemy.AddComponent<AIController>().health = health;
		}
		Camera camera = Camera.main;
		TouchLook look = manager.MyPlayer.GetComponent<TouchLook>();
		Host.Frame();
		Press(aim, true);
		Host.Frame(0.25f);
		// After a quarter second of aiming, the sights sit at AimPosition, the crosshair hides,
		// the field of view is 30 and sensitivity is 3.75. That is a quarter of the 15 seen once
		// aiming ends.
		Assert.Equal((sights.AimPosition, false, 30f, 15f / 4f), (sights.transform.localPosition, GameObject.Find("Crosshair").guiTexture.enabled, camera.fieldOfView, look.sensitivityX));
		Assert.Equal(new Vector3(5f, 0f, 10f).normalized, manager.MyPlayer.transform.forward);

		// On the editor platform the right mouse button drives aiming. After its input and a
		// quarter second, the crosshair shows again, the field of view is back to 60 and
		// sensitivity is back to 15.
		Host.Platform(RuntimePlatform.WindowsEditor);
		Host.MouseButton(1, true);
		Host.Frame();
		Host.Frame(0.25f);
		Assert.Equal((true, 60f, 15f), (GameObject.Find("Crosshair").guiTexture.enabled, camera.fieldOfView, look.sensitivityX));

		// Aiming the sniper shows the scope overlay and hides the rifle model, and sets both the
		// main camera and the gun camera to 30.
		manager.SelectWeapon(Weapon.Sniper);
		Host.Frame();
		manager.Aim();
		Assert.Equal((true, false, 30f, 30f), (GameObject.Find("SniperScope").guiTexture.enabled, GameObject.Find("SniperRifle").renderer.enabled, camera.fieldOfView, GameObject.Find("Gun Camera").GetComponent<Camera>().fieldOfView));
	}

	[Fact]
	public void EmptyClipShowsReloadAndReloadsRefillAtMostOnceASecond()
	{
		Gun gun = CurrentGun(Player());
		GameObject display = Gui<GUIText>("Ammo", 0.1f, 0.1f), reload = GameObject.Find("Reload");
		display.AddComponent<AmmoDisplay>();
		Reload_Ammo keyReload = Gui<GUIText>("ReloadAmmo", 0.3f, 0.1f).AddComponent<Reload_Ammo>();
		Host.Frame();
		// After a frame with an empty clip, AmmoDisplay shows 0 and the Reload text is enabled.
		gun.Ammo = 0;
		Host.Frame();
		Assert.Equal(("0", true), (display.guiText.text, reload.guiText.enabled));
		// A press with false leaves the clip at 0. With lastReload moved back 1.1 seconds, a press
		// with true refills it to 30 and plays Audio_Reload.
		Press(reload, false);
		Assert.Equal(0, gun.Ammo);
		Ago(reload.GetComponent<Reload>(), "lastReload", 1.1);
		Press(reload, true);
		Assert.Equal((30, true), (gun.Ammo, GameObject.Find("Audio_Reload").audio.isPlaying));

		// The R key, handled by Reload_Ammo, refills a partial clip of 3 to the full 30.
		gun.Ammo = 3;
		Ago(keyReload, "lastReload", 1.1);
		Host.Key(KeyCode.R);
		Host.Frame();
		Assert.Equal(30, gun.Ammo);
	}

	[Fact]
	public void ChosenWeaponIsShownAndSetsIntervalRangeDamageAndClip()
	{
		GameObject choice = Obj("Choose");
		choice.AddComponent<ChooseWeapon>().WeaponName = "Sniper";
		// Pressing the choice returns MultiplayerMenu and stores Sniper under ClassWeapon.
		Assert.Equal(("MultiplayerMenu", "Sniper"), (Press(choice, false), PlayerPrefs.GetString("ClassWeapon")));

		WeaponManager manager = Player();
		AIController enemy = Box("Enemy", "Enemy", 200f).AddComponent<AIController>();
		Host.Platform(RuntimePlatform.WindowsPlayer);
		// On the Windows player, Q switches weapons; after two frames only the AK47 model exists.
		Host.Key(KeyCode.Q);
		Frames(2);
		Assert.Equal((true, null, null), (GameObject.Find("AK47") != null, GameObject.Find("MP5"), GameObject.Find("SniperRifle")));
		// The three shots come 1, 0.15 and 0.2 seconds after the previous one. Ammo of 28 means
		// two fired, so the 0.15 gap is refused and the 0.2 gap is accepted. The enemy 200 units
		// away drops from 100 to 30, which is 35 per hit.
		foreach (double wait in new[] { 1, 0.15, 0.2 })
		{
			Ago(manager, "lastShot", wait);
			manager.Shoot();
		}
		Assert.Equal((30f, 28), (enemy.health, CurrentGun(manager).Ammo));

		// The sniper's clip holds 10, against 30 for the rifle.
		manager.SelectWeapon(Weapon.Sniper);
		Host.Frame();
		Assert.Equal(10, CurrentGun(manager).Ammo);
	}

	[Fact]
	public void HealthRegainsShowsHurtFlashesAndEndsTheGameAtZero()
	{
		HealthController health = Player().MyPlayer.GetComponent<HealthController>();
		GameObject indicator = GameObject.Find("DamageIndicator");
		Host.Frame();
		// 70 damage leaves 30 health and turns on the damage indicator, the blood overlay and the
		// hurt text.
		health.ApplyDamage(70f);
		Host.Frame();
		Assert.True(health.Health == 30f && indicator.guiTexture.enabled && GameObject.Find("Blood").guiTexture.enabled && GameObject.Find("YouAreHurt").guiText.enabled);
		Ago(indicator.GetComponent<DamageIndicator>(), "lastHit", 1);
		// Four regen steps, each with lastRegen moved 10.1 seconds back, take health from 30 to
		// the 100 ceiling. With lastHit already moved back, both overlays go off.
		for (int i = 0; i < 4; i++)
		{
			Ago(health, "lastRegen", 10.1);
			Host.Frame();
		}
		Assert.Equal((100f, false, false), (health.Health, indicator.guiTexture.enabled, GameObject.Find("Blood").guiTexture.enabled));
		// 100 damage at full health reaches zero and loads the GameOver level.
		health.ApplyDamage(100f);
		Host.Frame();
		Assert.Equal("GameOver", Application.loadedLevelName);
	}

	[Fact]
	public void EnemyWakesNearThePlayerAndHurtsItUntilShotDead()
	{
		HealthController health = Player().MyPlayer.GetComponent<HealthController>();
		GameObject enemy = Box("Enemy", "Enemy", 120f);
		Obj("enemy_head", "Untagged", enemy.transform).AddComponent<MeshRenderer>();
		Enemy script = enemy.AddComponent<Enemy>();
		AIController ai = enemy.AddComponent<AIController>();
		ai.enabled = false;
		// At 120 units the head is found and CanSeeMe is true, yet the AI stays off.
		Host.Frame();
		Assert.Equal(("enemy_head", true, false), (script.Head.name, script.CanSeeMe(), ai.enabled));

		// Moved to (30, 0, 30), the enemy wakes within two frames and turns along (-1, 0, -1),
		// back toward the origin.
		enemy.transform.position = new Vector3(30f, 0f, 30f);
		Frames(2);
		Assert.Equal((true, false, new Vector3(-1f, 0f, -1f).normalized), (ai.enabled, script.CanSeeMe(), enemy.transform.forward));
		// Health stays at 90 across both passes. One 10-point attack lands in the 0-damage pass,
		// and the 100-damage pass kills the enemy before it attacks again, which leaves its AI
		// off.
		foreach (float damage in new[] { 0f, 100f })
		{
			ai.ApplyDamage(damage);
			Ago(ai, "lastAttack", 1);
			Host.Frame();
			Assert.Equal(90f, health.Health);
		}
		Assert.False(ai.enabled);
	}

	[Fact]
	public void SprintSpeedsThePlayerForThreeSecondsAndRestsForSix()
	{
		Transform player = Player().MyPlayer.transform;
		player.gameObject.AddComponent<FPSInputController>();
		GameObject button = Gui<GUITexture>("Sprint", 0.2f, 0.2f);
		SprintButton sprint = button.AddComponent<SprintButton>();
		Host.Frame();
		// The button stays hidden through each pass. Reaching z 6 and then z 9 means the second
		// half second adds only 3 units, so the press made 3.1 seconds after the first gives no
		// sprint.
		Press(button, true);
		foreach (float z in new[] { 6f, 9f })
		{
			Assert.False(button.guiTexture.enabled);
			Host.Axis("Vertical", 1f);
			Host.Frame(0.5f);
			Assert.Equal(z, player.position.z, 3);
			Ago(sprint, "lastSprint", 3.1);
			Press(button, true);
		}
		// With lastSprint three seconds back, the button shows again.
		Ago(sprint, "lastSprint", 3);
		Host.Frame();
		Assert.True(button.guiTexture.enabled);
	}

	[Fact]
	public void TouchesAndMouseAxesTurnTheViewAndResetYLevelsIt()
	{
		Player();
		Transform camera = Camera.main.transform;
		camera.GetComponent<TouchLook>().enabled = false;
		Host.Frame();
		// Each of the three passes starts level, so the first two frames leave the camera
		// unturned. After the touch at x 600, the angles are a pitch of 345 (-15) and a yaw of 15.
		foreach (float x in new[] { 200f, 800f, 600f })
		{
			Assert.Equal(Quaternion.identity, camera.localRotation);
			Host.Touch(new Vector2(x, 300f), TouchPhase.Moved);
			Host.Axis("Mouse X", 1f);
			Host.Axis("Mouse Y", 1f);
			Host.Frame();
		}
		Assert.Equal(new Vector3(345f, 15f, 0f), camera.localEulerAngles);
		// ResetY brings the pitch back to 0 while the yaw stays at 15.
		camera.SendMessage("ResetY");
		Host.Touch(new Vector2(600f, 300f), TouchPhase.Moved);
		Host.Frame();
		Assert.Equal(new Vector3(0f, 15f, 0f), camera.localEulerAngles);
	}

	[Fact]
	public void OnlyAPaidPurchaseUnlocksTheAK47()
	{
		Obj("IAPBuyer").AddComponent<IAPBuyer>();
		GameObject locked = Obj("AK47_Locked");
		locked.AddComponent<BuyAK47>();
		GUITexture ak47 = Obj("AK47").AddComponent<GUITexture>();
		ak47.enabled = false;
		Obj("Unlocker").AddComponent<WeaponUnlocker>();
		// paid is a private static of AppStore, set by reflection to choose the purchase result.
		// It is cleared after each press so one pass cannot carry into the next.
		FieldInfo paid = typeof(AppStore).GetField("paid", BindingFlags.Static | BindingFlags.NonPublic);
		foreach (bool pays in new[] { false, true })
		{
			paid.SetValue(null, pays);
			Press(locked, false);
			paid.SetValue(null, false);
			Assert.Equal(pays, PlayerPrefs.GetInt("HasWeapon_AK47") == 1);
			// A paid press shows the AK47 icon and destroys the locked button; an unpaid one
			// changes neither.
			Assert.Equal(pays, ak47.enabled && locked == null);
		}
	}

	[Fact]
	public void OwnBodyIsHiddenAndTheCameraComesOnFromTheFirstFrame()
	{
		GameObject body = Obj("Body");
		body.AddComponent<MeshRenderer>();
		body.AddComponent<HideBody>();
		Camera camera = body.AddComponent<Camera>();
		camera.enabled = false;
		body.AddComponent<CameraHack>();
		// After one frame, HideBody has turned the renderer off and CameraHack has turned the
		// disabled camera on.
		Host.Frame();
		Assert.Equal((false, true), (body.renderer.enabled, camera.enabled));
	}
}
