using System.Reflection;
using UnityEngine;
using Xunit;

public class CombatTests : Scene
{
	[Fact]
	public void ShootingTakesRoundsAndHitsEnemiesWallsAndBlocks()
	{
		WeaponManager manager = Player();
		GameObject button = Gui<GUITexture>("Shoot", 0.8f, 0.2f);
		ShootButton shootButton = button.AddComponent<ShootButton>();
		AIController enemy = Box("Enemy", "Enemy", 10f).AddComponent<AIController>();
		enemy.enabled = false;
		Host.Frame();
		Gun gun = CurrentGun(manager);

		Ago(manager, "lastShot", 1);
		Tap(button);
		Host.Frame();
		Assert.Equal(29, gun.Ammo);
		Assert.True(gun.audio.isPlaying);
		Assert.Equal(100f, enemy.health);
		Host.Click(button);
		Assert.Equal(29, gun.Ammo);

		enemy.enabled = true;
		shootButton.AllowClick = true;
		Ago(manager, "lastShot", 1);
		Host.Click(button);
		Host.Click(button);
		Assert.Equal(28, gun.Ammo);
		Assert.Equal(75f, enemy.health);

		enemy.transform.position = new Vector3(0f, 0.5f, 200f);
		MPDestructibleBlock block = Box("Block", "Destructible", 20f).AddComponent<MPDestructibleBlock>();
		Box("Wall", "Untagged", 30f);
		Host.Platform(RuntimePlatform.WindowsPlayer);
		foreach (float z in new[] { 20f, 30f })
		{
			Ago(manager, "lastShot", 1);
			Host.MouseButton(0);
			Host.Frame();
			Assert.Equal(new Vector3(0f, 0.5f, z - 0.5f), GameObject.Find("BulletHitEffect(Clone)").transform.position);
			Object.Destroy(GameObject.Find("BulletHitEffect(Clone)"));
			block.transform.position = new Vector3(0f, 0.5f, 40f);
		}
		Assert.Equal(50f, block.Health);
		Assert.Equal(75f, enemy.health);

		gun.Ammo = 0;
		Ago(manager, "lastShot", 1);
		manager.Shoot();
		Assert.True(GameObject.Find("Audio_DryFire").audio.isPlaying);

		gun.Ammo = 5;
		manager.MyPlayer.GetComponent<HealthController>().dead = true;
		Ago(manager, "lastShot", 1);
		manager.Shoot();
		Assert.Equal(5, gun.Ammo);
	}

	[Fact]
	public void WeaponKicksUpOnAShotAndSettlesBack()
	{
		WeaponManager manager = Player();
		Host.Frame();
		Transform gun = CurrentGun(manager).transform;
		Ago(manager, "lastShot", 1);
		manager.Shoot();
		Assert.Equal(358f, gun.localEulerAngles.x, 3);
		Host.Frame();
		Assert.InRange(gun.localEulerAngles.x, 358.1f, 359.9f);
		Frames(5);
		Assert.Equal(Quaternion.identity, gun.localRotation);
	}

	[Fact]
	public void AimingZoomsAndLowersSensitivityAndAimAssistTurnsToTheNearestLiveEnemy()
	{
		PlayerPrefs.SetInt("AutoAim", 1);
		WeaponManager manager = Player();
		IronSights sights = manager.transform.FindChild("MP5").GetComponent<IronSights>();
		sights.AimPosition = new Vector3(0f, -0.2f, 0.3f);
		GameObject aim = Gui<GUITexture>("Aim", 0.8f, 0.5f);
		aim.AddComponent<AimButton>();
		foreach (var (name, x, z, health) in new[] { ("Dead", 0f, 5f, 0f), ("Behind", 0f, -5f, 100f), ("Live", 5f, 10f, 100f) })
		{
			GameObject enemy = Box(name, "Enemy", z);
			enemy.transform.position = new Vector3(x, 0f, z);
			Obj("enemy_head", "Untagged", enemy.transform).AddComponent<MeshRenderer>();
			enemy.AddComponent<Enemy>();
			enemy.AddComponent<AIController>().health = health;
		}
		Camera camera = Camera.main;
		TouchLook look = manager.MyPlayer.GetComponent<TouchLook>();
		Host.Frame();

		Tap(aim);
		Host.Frame();
		Host.Frame(0.25f);
		Assert.Equal(sights.AimPosition, sights.transform.localPosition);
		Assert.False(GameObject.Find("Crosshair").guiTexture.enabled);
		Assert.Equal(30f, camera.fieldOfView);
		Assert.Equal(15f / 4f, look.sensitivityX);
		Assert.Equal(new Vector3(5f, 0f, 10f).normalized, manager.MyPlayer.transform.forward);

		Host.Platform(RuntimePlatform.WindowsEditor);
		Host.MouseButton(1, true);
		Host.Frame();
		Host.Frame(0.25f);
		Assert.Equal(sights.HipPosition, sights.transform.localPosition);
		Assert.True(GameObject.Find("Crosshair").guiTexture.enabled);
		Assert.Equal(60f, camera.fieldOfView);
		Assert.Equal(15f, look.sensitivityX);

		manager.SelectWeapon(Weapon.Sniper);
		Host.Frame();
		manager.Aim();
		Assert.True(GameObject.Find("SniperScope").guiTexture.enabled);
		Assert.False(GameObject.Find("SniperRifle").renderer.enabled);
		Assert.Equal(30f, camera.fieldOfView);
		Assert.Equal(30f, GameObject.Find("Gun Camera").GetComponent<Camera>().fieldOfView);
		manager.Aim();
		Assert.False(GameObject.Find("SniperScope").guiTexture.enabled);
		Assert.Equal(60f, camera.fieldOfView);
	}

	[Fact]
	public void EmptyClipShowsReloadAndReloadsRefillAtMostOnceASecond()
	{
		WeaponManager manager = Player();
		GameObject display = Gui<GUIText>("Ammo", 0.1f, 0.1f);
		display.AddComponent<AmmoDisplay>();
		GameObject reloadAmmo = Gui<GUIText>("ReloadAmmo", 0.3f, 0.1f);
		Reload_Ammo keyReload = reloadAmmo.AddComponent<Reload_Ammo>();
		GameObject reload = GameObject.Find("Reload");
		Host.Frame();
		Gun gun = CurrentGun(manager);
		Assert.Equal("30", display.guiText.text);
		Assert.False(reload.guiText.enabled);

		gun.Ammo = 0;
		Host.Frame();
		Assert.Equal("0", display.guiText.text);
		Assert.True(reload.guiText.enabled);
		Host.Click(reload);
		Assert.Equal(0, gun.Ammo);
		Ago(reload.GetComponent<Reload>(), "lastReload", 1.1);
		Tap(reload);
		Host.Frame();
		Assert.Equal(30, gun.Ammo);
		Assert.True(GameObject.Find("Audio_Reload").audio.isPlaying);

		gun.Ammo = 3;
		Ago(keyReload, "lastReload", 1.1);
		Host.Key(KeyCode.R);
		Host.Frame();
		Assert.Equal(30, gun.Ammo);
		gun.Ammo = 3;
		Tap(reloadAmmo);
		Host.Frame();
		Assert.Equal(3, gun.Ammo);
		Ago(keyReload, "lastReload", 1.1);
		Tap(reloadAmmo);
		Host.Frame();
		Assert.Equal(30, gun.Ammo);
	}

	[Fact]
	public void ChosenWeaponIsShownAndSetsIntervalRangeDamageAndClip()
	{
		GameObject choice = Obj("Choose");
		choice.AddComponent<ChooseWeapon>().WeaponName = "Sniper";
		Host.Click(choice);
		Host.Frame();
		Assert.Equal("MultiplayerMenu", Application.loadedLevelName);
		Assert.Equal("Sniper", PlayerPrefs.GetString("ClassWeapon"));

		WeaponManager manager = Player();
		AIController enemy = Box("Enemy", "Enemy", 200f).AddComponent<AIController>();
		Host.Platform(RuntimePlatform.WindowsPlayer);
		Host.Key(KeyCode.Q);
		Frames(2);
		Assert.Equal(Weapon.AK47, manager.SelectedWeapon);
		Assert.True(GameObject.Find("AK47") != null && GameObject.Find("MP5") == null && GameObject.Find("SniperRifle") == null);
		Gun gun = CurrentGun(manager);
		Ago(manager, "lastShot", 1);
		manager.Shoot();
		Ago(manager, "lastShot", 0.15);
		manager.Shoot();
		Assert.Equal(65f, enemy.health);
		Assert.Equal(29, gun.Ammo);
		Ago(manager, "lastShot", 0.2);
		manager.Shoot();
		Assert.Equal(30f, enemy.health);

		manager.SelectWeapon(Weapon.Sniper);
		Host.Frame();
		Assert.Equal(10, CurrentGun(manager).Ammo);
		enemy.transform.position = new Vector3(0f, 0.5f, 400f);
		Ago(manager, "lastShot", 1.1);
		manager.Shoot();
		Assert.False(enemy.enabled);
	}

	[Fact]
	public void HealthRegainsShowsHurtFlashesAndEndsTheGameAtZero()
	{
		WeaponManager manager = Player();
		HealthController health = manager.MyPlayer.GetComponent<HealthController>();
		GameObject indicator = GameObject.Find("DamageIndicator");
		Host.Frame();
		Assert.False(indicator.guiTexture.enabled);

		health.ApplyDamage(70f);
		Host.Frame();
		Assert.Equal(30f, health.Health);
		Assert.True(indicator.guiTexture.enabled);
		Assert.True(GameObject.Find("Blood").guiTexture.enabled && GameObject.Find("YouAreHurt").guiText.enabled);
		Ago(indicator.GetComponent<DamageIndicator>(), "lastHit", 1);
		Host.Frame();
		Assert.False(indicator.guiTexture.enabled);

		for (int i = 0; i < 4; i++)
		{
			Ago(health, "lastRegen", 10.1);
			Host.Frame();
		}
		Assert.Equal(100f, health.Health);
		Assert.False(GameObject.Find("Blood").guiTexture.enabled);

		health.ApplyDamage(100f);
		Host.Frame();
		Assert.Equal("GameOver", Application.loadedLevelName);
	}

	[Fact]
	public void EnemyWakesNearThePlayerAndHurtsItUntilShotDead()
	{
		WeaponManager manager = Player();
		HealthController health = manager.MyPlayer.GetComponent<HealthController>();
		GameObject enemy = Box("Enemy", "Enemy", 120f);
		Obj("enemy_head", "Untagged", enemy.transform).AddComponent<MeshRenderer>();
		Enemy script = enemy.AddComponent<Enemy>();
		AIController ai = enemy.AddComponent<AIController>();
		ai.enabled = false;
		Host.Frame();
		Assert.Equal("enemy_head", script.Head.name);
		Assert.False(ai.enabled);
		Assert.True(script.CanSeeMe());

		enemy.transform.position = new Vector3(30f, 0f, 30f);
		Frames(2);
		Assert.True(ai.enabled);
		Assert.Equal(new Vector3(-1f, 0f, -1f).normalized, enemy.transform.forward);
		Assert.False(script.CanSeeMe());
		Assert.Equal(100f, health.Health);
		Ago(ai, "lastAttack", 1);
		Host.Frame();
		Assert.Equal(90f, health.Health);

		ai.ApplyDamage(100f);
		Ago(ai, "lastAttack", 1);
		Host.Frame();
		Assert.False(ai.enabled);
		Assert.Equal(90f, health.Health);
	}

	[Fact]
	public void SprintSpeedsThePlayerForThreeSecondsAndRestsForSix()
	{
		WeaponManager manager = Player();
		Transform player = manager.MyPlayer.transform;
		player.gameObject.AddComponent<FPSInputController>();
		GameObject button = Gui<GUITexture>("Sprint", 0.2f, 0.2f);
		SprintButton sprint = button.AddComponent<SprintButton>();
		Host.Frame();

		Tap(button);
		Host.Frame();
		Assert.False(button.guiTexture.enabled);
		Host.Axis("Vertical", 1f);
		Host.Frame(0.5f);
		Assert.Equal(6f, player.position.z, 3);

		Ago(sprint, "lastSprint", 3.1);
		Host.Frame();
		Host.Axis("Vertical", 1f);
		Host.Frame(0.5f);
		Assert.Equal(9f, player.position.z, 3);
		Tap(button);
		Host.Frame();
		Assert.False(button.guiTexture.enabled);
		Ago(sprint, "lastSprint", 3);
		Host.Frame();
		Assert.True(button.guiTexture.enabled);
	}

	[Fact]
	public void TouchesAndMouseAxesTurnTheViewAndResetYLevelsIt()
	{
		WeaponManager manager = Player();
		Transform camera = Camera.main.transform;
		Host.Frame();
		Host.Touch(new Vector2(500f, 300f), TouchPhase.Moved, new Vector2(20f, 0f));
		Host.Frame();
		Assert.InRange(manager.MyPlayer.transform.localEulerAngles.y, 1f, 2f);

		Camera.main.GetComponent<TouchLook>().enabled = false;
		foreach (float x in new[] { 200f, 800f, 600f })
		{
			Host.Touch(new Vector2(x, 300f), TouchPhase.Moved);
			Host.Axis("Mouse X", 1f);
			Host.Axis("Mouse Y", 1f);
			Host.Frame();
		}
		Assert.Equal(new Vector3(345f, 15f, 0f), camera.localEulerAngles);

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
		GameObject ak47 = Obj("AK47");
		ak47.AddComponent<GUITexture>().enabled = false;
		Obj("Unlocker").AddComponent<WeaponUnlocker>();
		Host.Click(locked);
		Host.Frame();
		Assert.Equal(0, PlayerPrefs.GetInt("HasWeapon_AK47"));
		Assert.False(ak47.guiTexture.enabled);

		typeof(AppStore).GetField("paid", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, true);
		try
		{
			Host.Click(locked);
			Host.Frame();
		}
		finally
		{
			typeof(AppStore).GetField("paid", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
		}
		Assert.Equal(1, PlayerPrefs.GetInt("HasWeapon_AK47"));
		Assert.True(ak47.guiTexture.enabled);
		Assert.True(locked == null);
	}

	[Fact]
	public void OwnBodyIsHiddenAndTheCameraComesOnFromTheFirstFrame()
	{
		GameObject body = Obj("Body");
		body.AddComponent<MeshRenderer>();
		body.AddComponent<HideBody>();
		Camera camera = Obj("Camera").AddComponent<Camera>();
		camera.enabled = false;
		camera.gameObject.AddComponent<CameraHack>();
		Host.Frame();
		Assert.False(body.renderer.enabled);
		Assert.True(camera.enabled);
	}
}
