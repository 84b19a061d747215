/*
 * Play-mode tests that drive a level built by LevelTest.BuildLevel through simulated touches, key
 * presses and frames, then read back UserProfile, PlayerInfo and the scene objects. Each test
 * first sets the UserProfile fields the level reads, builds the level, and runs one Host.Frame so
 * the first enemy exists before any touch is sent. The static helpers add the extra objects some
 * tests need: instantiated pickups, waypoints, more spawn zones, hostages and a bomb panel. A test
 * that builds a second level inside itself then works only through the new LevelScene it gets
 * back.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Hosting;
using Xunit;

public class LevelTests : LevelTest
{
	/// <summary>
	/// World points on the default enemy, which stands at the zone (0,0,10). The chest matches the
	/// ragdoll chest at y 1.2 and the head matches the "Xg.Co" sphere 0.5 above it. Feet is a
	/// ground point just in front of the enemy, where grenades are thrown.
	/// </summary>
	static readonly Vector3 Chest = new Vector3(0, 1.2f, 10), Head = new Vector3(0, 1.7f, 10), Feet = new Vector3(0, 0.05f, 9.7f);
	/// <summary>
	/// Touch points on the 800x480 screen for the switch-gun, reload and grenade controls; Fire
	/// uses (735,65).
	/// </summary>
	static readonly Vector2 SwitchZone = new Vector2(610, 50), ReloadZone = new Vector2(750, 180), BomZone = new Vector2(500, 50);

	/// <summary>
	/// Aims and fires in two frames, then runs five more so hits, effects and deaths are done
	/// before the test asserts.
	/// </summary>
	static void Shoot(LevelScene L, Vector3 at) { L.Aim(at); L.Fire(); Host.Frames(5); }

	/// <summary>
	/// Builds a prefab with one sphere collider and instantiates it, so the scene object is named
	/// name + "(Clone)"; shooting tests find items by that name.
	/// </summary>
	static GameObject Spawned(string name, Vector3 at, float radius = 0.3f, string tag = "Untagged")
	{
		var prefab = Host.Prefab(name, g => { g.tag = tag; g.AddComponent<SphereCollider>().radius = radius; });
		return Object.Instantiate(prefab, at, Quaternion.identity);
	}

	/// <summary>
	/// A bare waypoint; with area set it gets a ShootArea but no trigger collider, unlike the "WP
	/// 1" made in BuildLevel.
	/// </summary>
	static Transform Waypoint(Vector3 at, bool area = false)
	{
		var wp = Make("WP", null);
		wp.transform.position = at;
		if (area) wp.AddComponent<ShootArea>();
		return wp.transform;
	}

	/// <summary>
	/// A second spawn zone wired like "Zone 1" in BuildLevel: one moveType 1 entry, the shared
	/// enemy prefab, and a ShootArea waypoint at the zone's own position.
	/// </summary>
	static SpawnEnemy AddZone(LevelScene L, string name, Vector3 at)
	{
		var zone = Make(name);
		zone.transform.position = at;
		var s = Make<SpawnEnemy>("Spawn", zone.transform);
		s.moveType = new[] { 1 };
		s.enemyPrefab = new[] { L.EnemyPrefab };
		s.waypoints = new[] { Waypoint(at, true) };
		return s;
	}

	/// <summary>
	/// Adds a hostage spawner with timeCreate 0, so that, as J25 expects, its hostage is already
	/// there after the first frame. The prefab gets a left-arm bag and the same kinematic chest rig
	/// as the enemy, so shots and triggers find it.
	/// </summary>
	static CreateHostage AddHostages(Vector3 at, params Vector3[] wps)
	{
		var root = Make("Spawn Hostage");
		root.transform.position = at;
		var c = Make<CreateHostage>("Spawn", root.transform);
		c.timeCreate = 0;
		c.waypoints = wps.Select(w => Waypoint(w)).ToArray();
		c.hostage = Host.Prefab("Hostage", h =>
		{
			h.tag = "Hostage";
			h.AddComponent<Animator>();
			h.AddComponent<HostageSeekSteer>();
			// The DestroyTimer starts disabled; J25 and the shooting test expect the hostage to be
			// removed later.
			h.AddComponent<DestroyTimer>().enabled = false;
			Make("Bag", Bones(h.transform, "T"));
			Transform chest = h.transform.Find("Ctrl Center/Ctrl Xg Bung Center/Ctrl Xg Chau/Xg.Bung/Xg.Long Nguc");
			chest.localPosition = new Vector3(0, 1.2f, 0);
			chest.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.6f, 0.8f, 0.4f);
			chest.gameObject.AddComponent<Rigidbody>().isKinematic = true;
		});
		return c;
	}

	/// <summary>
	/// The end of the enemy's right-arm chain; its first child is the enemy's gun, or the grenade
	/// in the thrower test.
	/// </summary>
	static Transform EnemyHand(GameObject enemy) { return enemy.transform.Find(string.Format(Arm, "P")); }

	[Fact]
	public void J20_SetUpKeepsChosenCharacterVehicleGunsAndTopsUp()
	{
		// Character 1 is "SWAT" in CharNames; gun index 4 is "M4A1" in PriNames and sub index 0 is
		// "Desert Eagle".
		UserProfile.currentChar = 1; UserProfile.xejeep = 1;
		UserProfile.currentPrigun = 4; UserProfile.playerPrigunAmmo[4] = 10; UserProfile.playerPrigunAmmoSec[4] = 50;
		UserProfile.currentSubgun = 0; UserProfile.playerSubgunAmmo[0] = 2; UserProfile.playerSubgunAmmoSec[0] = 5;
		var L = BuildLevel("Dust Dai");
		Host.Frame();
		// Set-up keeps only the chosen character; the other entries of the array are expected to
		// be destroyed.
		Assert.Equal(new[] { "SWAT" }, L.Characters.Where(c => c != null).Select(c => c.name));
		Assert.True(L.Player.activeSelf);
		Assert.True(L.XeZip1.activeSelf);
		Assert.True(L.XeZip == null);
		// The expected results of set-up: xejeep 1 keeps "Jeep 1" and removes "Jeep", and
		// "Character Manager" itself is gone.
		Assert.True(GameObject.Find("Character Manager") == null);
		Assert.Equal(new[] { "M4A1" }, L.LeftHand.Cast<Transform>().Select(t => t.name));
		Assert.Equal(new[] { "Desert Eagle" }, L.RightHand.Cast<Transform>().Select(t => t.name));
		// The primary tops up from spares: 10 in the magazine plus 50 spares gives a full 30 and
		// 30 left over, so the 60 rounds are kept.
		Assert.Equal(new[] { 30, 30 }, new[] { UserProfile.playerPrigunAmmo[4], UserProfile.playerPrigunAmmoSec[4] });
		// The sidearm's 2 + 5 spares is under its magazine of 12, so all 7 go in and no spares
		// remain.
		Assert.Equal(new[] { 7, 0 }, new[] { UserProfile.playerSubgunAmmo[0], UserProfile.playerSubgunAmmoSec[0] });
	}

	[Fact]
	public void J21_DragAimsAndFireHitsAndKillsEnemy()
	{
		UserProfile.currentPrigun = 1; UserProfile.playerPrigunAmmo[1] = 30;
		// Crosshair movement is delta times sens: the (50,10) drag moves the crosshair by
		// (100,20), from the screen centre (400,240) to (500,260).
		GameSetting.sens = 2;
		var L = BuildLevel();
		Host.Frame();
		Host.SetTouches(new Touch { position = new Vector2(200, 300), deltaPosition = new Vector2(50, 10), phase = TouchPhase.Moved });
		Host.Frame();
		Assert.Equal(new Vector2(500, 260), L.Cross.touchpos);
		Assert.Equal(new Vector3(504, 220, 0), L.Cross.crossLeft.RelativePosition);
		// A (900,900) drag, doubled by sens, goes off the screen, and the crosshair is expected to
		// stop at the corner (800,480).
		Host.SetTouches(new Touch { position = new Vector2(200, 300), deltaPosition = new Vector2(900, 900), phase = TouchPhase.Moved });
		Host.Frame();
		Assert.Equal(new Vector2(800, 480), L.Cross.touchpos);
		L.Aim(Chest);
		L.Fire();
		var enemy = L.Enemy;
		// One body hit with damage 40 (set in Gun) takes the enemy from 100 to 60 HP.
		Assert.Equal(60, enemy.GetComponent<EnemyInfo>().HP);
		Assert.Equal(29, UserProfile.playerPrigunAmmo[1]);
		Assert.Equal(new[] { 1, 1 }, new[] { L.Info.Shooted, L.Info.ShootedAcc });
		Assert.NotNull(GameObject.Find("Blood(Clone)"));
		Assert.NotNull(GameObject.Find("Bullet Trail(Clone)"));
		Assert.NotNull(GameObject.Find("Gun Trash(Clone)"));
		// These three frames are expected to fall inside the gun's 0.09 s reAttack gap, so the
		// magazine stays at 29.
		for (int i = 0; i < 3; i++) L.Fire();
		Assert.Equal(29, UserProfile.playerPrigunAmmo[1]);
		for (int i = 0; i < 7; i++) L.Fire();
		// Two more 40-damage hits take the enemy from 60 to -20 HP and kill it, using two more
		// rounds.
		Assert.Equal(27, UserProfile.playerPrigunAmmo[1]);
		Assert.Equal(1, L.Info.KilledGun);
		Assert.Equal(1, UserProfile.kill_AK47);
		Assert.False(enemy.GetComponent<Animator>().enabled);
		Assert.True(enemy.GetComponent<DestroyTimer>().enabled);
		// On death the enemy's gun is expected to leave its hand, so the hand has no children.
		Assert.Null(EnemyHand(enemy).Cast<Transform>().FirstOrDefault());
	}

	[Fact]
	public void J22_ReloadFromSparesAndSwitchGunsDropsScope()
	{
		// Index 2 is "AWP", which the checks below expect to turn on the zoom camera and the IsAWP
		// animator flag.
		UserProfile.currentPrigun = 2; UserProfile.playerPrigunAmmo[2] = 30; UserProfile.playerPrigunAmmoSec[2] = 40;
		UserProfile.currentSubgun = 2; UserProfile.playerSubgunAmmo[2] = 12;
		dfButton toggle = null;
		// Adds the switch button during set-up, before Awake, so ToogleSwitchGun can read the
		// starting gun.
		var L = BuildLevel(extra: l => toggle = Make<dfButton>("Switch", l.ControlPanel.transform).gameObject.AddComponent<ToogleSwitchGun>().GetComponent<dfButton>());
		Host.Frame();
		Assert.True(L.ZoomCam.enabled);
		Assert.True(L.Anim.GetBool("IsAWP"));
		Assert.Equal("gun1", toggle.BackgroundSprite);
		Assert.Equal(Language.RELOAD, L.ReloadLabel.GetComponent<dfLabel>().Text);
		// Aims high and far, so the one shot hits nothing and only uses a round.
		L.Aim(new Vector3(0, 5, 20));
		L.Fire();
		Host.Frames(5);
		L.Tap(ReloadZone);
		Assert.True(L.Anim.GetBool("IsReload"));
		Assert.Equal(29, UserProfile.playerPrigunAmmo[2]);
		// The reload only finishes once the animator reaches the "Reload" state; it is forced here
		// instead of waiting for the clip.
		L.Anim.Play("Reload");
		Host.Frame();
		// One round is moved from spares: 29 + 1 = 30 in the magazine and 40 - 1 = 39 spares.
		Assert.Equal(new[] { 30, 39 }, new[] { UserProfile.playerPrigunAmmo[2], UserProfile.playerPrigunAmmoSec[2] });
		Assert.True(L.ReloadLabel.activeSelf);
		L.Anim.Play("Idle");
		Host.Frame();
		Assert.False(L.ReloadLabel.activeSelf);
		// The switch goes from the AWP to the sidearm: the zoom is dropped, the right-hand gun
		// shows and the left-hand gun hides.
		L.Tap(SwitchZone);
		Assert.False(L.Anim.GetBool("IsHighGun"));
		Assert.False(L.ZoomCam.enabled);
		Assert.True(L.RightHand.GetChild(0).gameObject.activeSelf);
		Assert.False(L.LeftHand.GetChild(0).gameObject.activeSelf);
		Assert.Equal("shotgun1", toggle.BackgroundSprite);
		L.Fire();
		Assert.Equal(11, UserProfile.playerSubgunAmmo[2]);
		Assert.Equal(30, UserProfile.playerPrigunAmmo[2]);
	}

	[Fact]
	public void J23_HeGrenadeThrownAfterDelayKillsEnemy()
	{
		// Slot 0 of playerSpecialWeapons holds HE grenades; with two, one is left after the throw.
		UserProfile.playerSpecialWeapons[0] = 2;
		var L = BuildLevel();
		Host.Frame();
		L.Aim(Feet);
		float t0 = Time.time;
		L.Tap(BomZone);
		Assert.True(L.Anim.GetBool("IsHE"));
		Assert.True(Host.RunUntil(() => GameObject.Find("HE(Clone)") != null, 50));
		// The grenade is expected 0.4 to 0.43 s after the tap, the delay of the throw animation.
		Assert.InRange(Time.time - t0, 0.4f, 0.43f);
		Assert.Equal(1, PlayerInfo.heInGame);
		Assert.Equal(1, UserProfile.playerSpecialWeapons[0]);
		Assert.Equal(1, L.Info.Bomb);
		Assert.True(Host.RunUntil(() => GameObject.Find("HE(Clone)") == null, 200));
		Assert.NotNull(GameObject.Find("Explosion(Clone)"));
		Assert.False(L.Enemy.GetComponent<Animator>().enabled);
		Assert.Equal(1, L.Info.KilledBom);
		// The blast at the enemy's feet kills it, but the player at z 0 stays at full HP.
		Assert.Equal(100, L.Info.HP);

		// A strafing enemy whose ragdoll has two bodies in the blast is replaced and counted once.
		L = BuildLevel(extra: l =>
		{
			l.Spawner.moveType = new[] { 5 };
			l.Spawner.du = Host.Prefab("Du");
			l.Zone.transform.position = new Vector3(3, 0, 14);
			l.Spawner.waypoints = new[] { Waypoint(new Vector3(3, 0, 15), true) };
			// A kinematic body on the head gives the ragdoll a second Rigidbody in the blast, in
			// addition to the chest.
			l.EnemyPrefab.transform.Find("Ctrl Center/Ctrl Xg Bung Center/Ctrl Xg Chau/Xg.Bung/Xg.Long Nguc/Xg.Co").gameObject.AddComponent<Rigidbody>().isKinematic = true;
		});
		Host.Frame();
		var enemy = L.Enemy;
		var du = enemy.transform.Find("Du(Clone)");
		L.Aim(new Vector3(3, 0.05f, 14.7f));
		L.Tap(BomZone);
		Assert.True(Host.RunUntil(() => L.Info.KilledBom > 0, 200));
		Host.Frame();
		Assert.Equal(1, L.Info.KilledBom);
		Assert.True(enemy == null);
		// The killed strafing enemy is destroyed, and its "Du" child is detached and left in the
		// scene.
		Assert.True(du != null && du.parent == null);
	}

	[Fact]
	public void J24_EnemyWalksInAttacksLessArmourThenDiesAndVanishesWithGun()
	{
		// Armour level 2; with it a 20-damage hit is expected to cost the player 14 HP (100 to
		// 86).
		UserProfile.aogiap = 2;
		UserProfile.currentPrigun = 1; UserProfile.playerPrigunAmmo[1] = 30;
		var L = BuildLevel(extra: l =>
		{
			l.Zone.transform.position = new Vector3(3, 0, 14);
			// The enemy starts at a plain waypoint 5 m off and must walk to the ShootArea at
			// (0,0,10) before it attacks.
			l.Spawner.waypoints = new[] { Waypoint(new Vector3(3, 0, 14)), l.Area.transform };
		});
		Host.Frame();
		var enemy = L.Enemy;
		var anim = enemy.GetComponent<Animator>();
		Assert.Equal(1, anim.GetInteger("MoveType"));
		Assert.True(anim.GetBool("IsGun"));
		Assert.True(Host.RunUntil(() => anim.GetBool("ShootArea"), 300));
		Assert.True(Vector3.Distance(enemy.transform.position, new Vector3(0, 0, 10)) < 1);
		// Once at the ShootArea, the enemy's steering is expected to be switched off.
		Assert.False(enemy.GetComponent<SeekSteer>().enabled);
		Assert.True(Host.RunUntil(() => L.Info.HP < 100, 300));
		Assert.True(anim.GetBool("IsAttack"));
		Assert.Equal(86, L.Info.HP);
		// Host.Vibrations counts calls to vibrate; the player is hit once.
		Assert.Equal(1, Host.Vibrations);
		Transform gun = EnemyHand(enemy).GetChild(0);
		// Three 40-damage chest hits (120) are more than the enemy's 100 HP.
		for (int i = 0; i < 3; i++) Shoot(L, enemy.transform.position + new Vector3(0, 1.2f, 0));
		Assert.False(anim.enabled);
		Assert.Null(gun.parent);
		Assert.NotNull(gun.GetComponent<Rigidbody>());
		// Between 240 and 260 frames after death, the corpse and its dropped gun, which now has a
		// Rigidbody, are removed together.
		Host.Frames(240);
		Assert.True(enemy != null);
		Host.Frames(20);
		Assert.True(enemy == null);
		Assert.True(gun == null);
	}

	[Fact]
	public void J25_HostageWalksToSafetyOneAtATime()
	{
		CreateHostage spawn = null;
		var L = BuildLevel(extra: l => spawn = AddHostages(new Vector3(-4, 0, 8), new Vector3(-4, 0, 6), new Vector3(-8, 0, 6)));
		Host.Frame();
		var hostage = spawn.transform.GetChild(0).gameObject;
		// The check inside the predicate runs every frame, so at no point may more than one
		// hostage be under the spawner.
		Assert.True(Host.RunUntil(() => { Assert.True(spawn.transform.childCount <= 1); return L.Info.SaveHostage == 1; }, 500));
		Host.Frame();
		Assert.True(hostage == null);
		Host.Frames(100);
		Assert.Equal(0, spawn.transform.childCount);
		Assert.Equal(1, L.Info.SaveHostage);
	}

	static LevelScene BombLevel()
	{
		return BuildLevel(extra: l =>
		{
			// A spawn delay of 1000 keeps the enemy away, so nothing shoots the player during the
			// bomb tests.
			l.Spawner.timeCreateEnemy = 1000;
			var b = l.BombPanel.AddComponent<Bomb>();
			b.randomLabel = Make<dfLabel>("Code", l.BombPanel.transform);
			b.inputLabel = Make<dfLabel>("Input", l.BombPanel.transform);
			b.countDown = Make<dfLabel>("Count Down", l.BombPanel.transform);
			var d = l.BombPanel.AddComponent<DefuseBoom>();
			d.bombPanel = l.BombPanel; d.gameControlPanel = l.ControlPanel;
			// The digit buttons are named "Button 0" to "Button 9", which lets TypeCode click one
			// by its character.
			for (int i = 0; i < 10; i++) Make<dfButton>("Button " + i, l.BombPanel.transform);
			Make<dfButton>("Button Enter", l.BombPanel.transform);
			var a = Make<ActiveBomb>("Active Bomb");
			a.bombPanel = l.BombPanel; a.gameControlPanel = l.ControlPanel;
			a.atomic = Make("Atomic");
			a.atomic.SetActive(false);
		});
	}

	static void TypeCode(LevelScene L, string code)
	{
		foreach (char c in code) Click(L.BombPanel, "Button " + c);
	}

	[Fact]
	public void J26_BombPanelAfterDelayAndRightCodeDefuses()
	{
		UserProfile.playerPrigunAmmo[7] = 30;
		var L = BombLevel();
		// The bomb panel opens after 10 to 20 s of play and hides the control panel and the zoom
		// camera.
		Assert.True(Host.RunUntil(() => L.BombPanel.activeSelf, 100, 0.25f));
		Assert.InRange(Time.time, 10f, 20f);
		Assert.False(L.ControlPanel.activeSelf);
		Assert.False(L.ZoomCam.enabled);
		string code = Bomb.randomString;
		Assert.Matches("^[0-9]{6}$", code);
		Assert.Equal(code, L.BombPanel.transform.Find("Code").GetComponent<dfLabel>().Text);
		Assert.Equal("TIME TO DEATH: 10", L.BombPanel.transform.Find("Count Down").GetComponent<dfLabel>().Text);
		L.Aim(Chest);
		L.Fire();
		// While the bomb panel is open, fire touches are not turned into shots.
		Assert.Equal(0, L.Info.Shooted);
		TypeCode(L, code);
		Host.Frame();
		Assert.Equal(code, L.BombPanel.transform.Find("Input").GetComponent<dfLabel>().Text);
		Click(L.BombPanel, "Button Enter");
		Assert.False(L.BombPanel.activeSelf);
		Assert.True(L.ControlPanel.activeSelf);
		Host.Frame();
		Assert.Equal(1, L.Info.DisableBom);
		Assert.True(L.ZoomCam.enabled);
		// Defusing clears the static code and removes the "Active Bomb" object.
		Assert.Equal("", Bomb.randomString);
		Assert.True(GameObject.Find("Active Bomb") == null);
		Assert.Equal(100, L.Info.HP);
	}

	[Fact]
	public void BombCodeFailsOnWrongDigitSeventhDigitAndTimeOut()
	{
		// Mode 0 types a wrong third digit, mode 1 types all six digits and one more, and mode 2
		// types nothing and waits for the countdown.
		foreach (int mode in new[] { 0, 1, 2 })
		{
			var L = BombLevel();
			var atomic = GameObject.Find("Active Bomb").GetComponent<ActiveBomb>().atomic;
			Assert.True(Host.RunUntil(() => L.BombPanel.activeSelf, 100, 0.25f));
			float t0 = Time.time;
			string code = Bomb.randomString;
			// Types the first two digits and then the third plus one, wrapping at 9; for the code
			// 123456 this sends "124".
			if (mode == 0) TypeCode(L, code.Substring(0, 2) + (char)('0' + (code[2] - '0' + 1) % 10));
			if (mode == 1) TypeCode(L, code + "0");
			Assert.True(Host.RunUntil(() => L.GameOverPanel.activeSelf, mode == 2 ? 60 : 3, 0.25f));
			// A wrong input ends the game at once (within 0.5 s); a timeout takes 10.5 to 12 s,
			// which fits the "TIME TO DEATH: 10" countdown.
			Assert.InRange(Time.time - t0, mode == 2 ? 10.5f : 0f, mode == 2 ? 12f : 0.5f);
			Assert.Equal(0, L.Info.HP);
			Assert.False(PlayerInfo.isWon);
			Assert.True(atomic.activeSelf);
			Assert.False(L.BombPanel.activeSelf);
			Assert.Equal(0, L.Info.DisableBom);
		}
	}

	[Fact]
	public void HeadshotAndBodyDamageGiveKillStatisticsByGun()
	{
		// Index 6 is "M249"; a body hit and then a head hit use the damages 40 and 100 set in Gun.
		UserProfile.currentPrigun = 6; UserProfile.playerPrigunAmmo[6] = 30;
		var L = BuildLevel();
		Host.Frame();
		Shoot(L, Chest);
		Assert.Equal(60, L.Enemy.GetComponent<EnemyInfo>().HP);
		Shoot(L, Head);
		// The headshot does 100 to the 60 HP left, giving -40, and counts as one kill.
		Assert.Equal(-40, L.Enemy.GetComponent<EnemyInfo>().HP);
		Assert.Equal(new[] { 2, 1, 1 }, new[] { L.Info.ShootedAcc, L.Info.HeadShot, L.Info.KilledGun });
		Assert.Equal(new[] { 1, 0, 0 }, new[] { UserProfile.kill_M249, UserProfile.kill_Pistol_All_Headshot, UserProfile.kill_FL });

		// Index 3 in SubNames is "Golt Anaconda"; this second level checks the sidearm statistics.
		UserProfile.currentSubgun = 3; UserProfile.playerSubgunAmmo[3] = 6;
		L = BuildLevel();
		Host.Frame();
		L.Tap(SwitchZone);
		// The "Bi Mu" state puts the enemy in its blinded state before the headshot; kill_FS is
		// then counted along with the pistol headshot.
		L.Enemy.GetComponent<Animator>().Play("Bi Mu");
		Shoot(L, Head);
		Assert.Equal(5, UserProfile.playerSubgunAmmo[3]);
		Assert.Equal(new[] { 1, 1, 1 }, new[] { L.Info.ShootedAcc, L.Info.HeadShot, L.Info.KilledGun });
		Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { UserProfile.kill_M249, UserProfile.kill_Pistol_All_Headshot, UserProfile.kill_FS, UserProfile.kill_FL });
	}

	[Fact]
	public void RayPicksUpItemsHitsBoardsAndMarksWhatElseItHits()
	{
		UserProfile.currentPrigun = 1; UserProfile.playerPrigunAmmo[1] = 30; UserProfile.playerPrigunAmmoSec[1] = 0;
		var L = BuildLevel(extra: l => l.Spawner.timeCreateEnemy = 1000);
		Host.Frame();
		// Each item is hit by a shot: the heart heals, the ammo fills spares, the bird drops a
		// heart, the "Bia" board counts a kill and the clock slows time.
		var heart = Spawned("Heart", new Vector3(-2, 1.5f, 8));
		var ammo = Spawned("Ammo", new Vector3(2, 1.5f, 8));
		var bird = Spawned("CHIM", new Vector3(-3, 1.5f, 12));
		var board = Spawned("Board", new Vector3(2, 3, 8), tag: "Bia");
		var clock = Spawned("SandClock", new Vector3(0, 3, 8));
		Spawned("Dead Body", new Vector3(0, 1, 6));
		Shoot(L, heart.transform.position);
		Assert.True(heart == null);
		// The heart adds 15 HP to the full 100.
		Assert.Equal(115, L.Info.HP);
		Assert.True(bird != null);
		Shoot(L, ammo.transform.position);
		Assert.Equal(30, UserProfile.playerPrigunAmmoSec[1]);
		Shoot(L, bird.transform.position);
		Assert.True(bird == null);
		// The shot bird drops a "Heart" prefab at its own position.
		Assert.Equal(new Vector3(-3, 1.5f, 12), GameObject.Find("Heart(Clone)").transform.position);
		Shoot(L, board.transform.position);
		Assert.True(board == null);
		Assert.Equal(1, L.Info.KilledGun);
		Shoot(L, new Vector3(0, 1, 6));
		Assert.NotNull(GameObject.Find("Blood(Clone)"));
		Shoot(L, new Vector3(0, 0, 4));
		Assert.NotNull(GameObject.Find("Bullet Impact(Clone)"));
		Shoot(L, clock.transform.position);
		// The sand clock halves the time scale, which comes back to 1 after about four seconds of
		// play.
		Assert.Equal(0.5f, Time.timeScale);
		Assert.True(Host.RunUntil(() => Time.timeScale == 1f, 400));
		Assert.InRange(Time.time, 3.5f, 4.5f);
		Assert.Equal(0, L.Info.ShootedAcc);
		// All seven shots count as fired, but none of them counts as an accurate hit.
		Assert.Equal(7, L.Info.Shooted);
	}

	[Fact]
	public void FireIgnoredWhenPausedOrMagazineEmptyAndShortSparesAllGoIn()
	{
		UserProfile.currentPrigun = 1; UserProfile.playerPrigunAmmo[1] = 30;
		UserProfile.currentSubgun = 2; UserProfile.playerSubgunAmmo[2] = 0; UserProfile.playerSubgunAmmoSec[2] = 0;
		var L = BuildLevel();
		Host.Frame();
		// Escape pauses the game (time scale 0), so the fire below is ignored; a second Escape
		// resumes it.
		Host.KeyUp(KeyCode.Escape);
		Host.Frame();
		Assert.Equal(0f, Time.timeScale);
		L.Fire();
		Host.KeyUp(KeyCode.Escape);
		Host.Frame();
		// The sidearm's magazine is empty, so firing it is also ignored and the primary's 30
		// rounds are untouched.
		L.Tap(SwitchZone);
		L.Fire();
		Assert.Equal(0, L.Info.Shooted);
		Assert.Equal(30, UserProfile.playerPrigunAmmo[1]);
		UserProfile.playerSubgunAmmoSec[2] = 5;
		L.Tap(ReloadZone);
		L.Anim.Play("Reload");
		Host.Frame();
		// Five spares are fewer than the 12-round magazine, so all five go in.
		Assert.Equal(new[] { 5, 0 }, new[] { UserProfile.playerSubgunAmmo[2], UserProfile.playerSubgunAmmoSec[2] });
	}

	[Fact]
	public void HeBlastHurtsPlayerByArmourAndCountsThreeKills()
	{
		UserProfile.aogiap = 2; UserProfile.playerSpecialWeapons[0] = 1;
		SpawnEnemy[] zones = null;
		var L = BuildLevel(extra: l =>
		{
			l.Spawner.timeCreateEnemy = 1000;
			// Three more zones at x -1.2, 0 and 1.2 on z 4.5 put three enemies near the throw
			// point at z 3.5.
			zones = new[] { -1.2f, 0f, 1.2f }.Select((x, i) => AddZone(l, "Zone " + (i + 2), new Vector3(x, 0, 4.5f))).ToArray();
		});
		Host.Frame();
		L.Aim(new Vector3(0, 0, 3.5f));
		L.Tap(BomZone);
		Assert.True(Host.RunUntil(() => L.Info.KilledBom > 0, 200));
		Assert.Equal(3, L.Info.KilledBom);
		Assert.Equal(1, UserProfile.kill_3_ByOneHe);
		// The player, with armour 2, loses 5 HP from the nearby blast.
		Assert.Equal(95, L.Info.HP);
		Assert.All(zones, z => Assert.False(z.transform.GetChild(0).GetComponent<Animator>().enabled));
	}

	[Fact]
	public void FlashbangBlindsEnemiesAndMolotovBurstsAndBurns()
	{
		// Special weapon slot 1 is the flashbang.
		UserProfile.currentSpecialWeapon = 1; UserProfile.playerSpecialWeapons[1] = 1;
		var L = BuildLevel();
		Host.Frame();
		var anim = L.Enemy.GetComponent<Animator>();
		L.Aim(Feet);
		L.Tap(BomZone);
		Assert.True(Host.RunUntil(() => anim.GetBool("BiMu"), 200));
		// The flash makes the light brighter than 6 and blinds the enemy; both return to normal
		// when the grenade is removed.
		Assert.True(GameObject.Find("Directional light").GetComponent<Light>().intensity > 6);
		Assert.True(Host.RunUntil(() => GameObject.Find("Flashbang(Clone)") == null, 100));
		Assert.False(anim.GetBool("BiMu"));
		Assert.Equal(1f, GameObject.Find("Directional light").GetComponent<Light>().intensity);

		UserProfile.currentSpecialWeapon = 2; UserProfile.playerSpecialWeapons[2] = 1;
		// With 4 HP, the enemy in the fire dies after two seconds at 2 HP per second.
		L = BuildLevel(extra: l => l.EnemyPrefab.GetComponent<EnemyInfo>().HP = 4);
		Host.Frame();
		L.Aim(Feet);
		L.Tap(BomZone);
		Assert.True(Host.RunUntil(() => GameObject.Find("Molotov(Clone)") != null, 50));
		var molotov = GameObject.Find("Molotov(Clone)").transform;
		// The prefab's children are Bottle (0), Fire (1) and Smoke (2); when the bottle breaks it
		// hides and fire and smoke show.
		Assert.True(Host.RunUntil(() => molotov.GetChild(1).gameObject.activeSelf, 200));
		Assert.False(molotov.GetChild(0).gameObject.activeSelf);
		Assert.True(molotov.GetChild(2).gameObject.activeSelf);
		// Each of the colliders in the fire has its own trigger message; the enemy still burns 2 HP a second.
		float burst = Time.time;
		var info = L.Enemy.GetComponent<EnemyInfo>();
		Assert.True(Host.RunUntil(() => info.HP < 4, 100));
		// The first HP loss comes about a second after the burst and the death about two seconds
		// after it.
		Assert.InRange(Time.time - burst, 0.95f, 1.05f);
		Assert.True(Host.RunUntil(() => L.Info.KilledBom == 1, 500));
		Assert.InRange(Time.time - burst, 1.95f, 2.05f);
		Assert.False(L.Enemy.GetComponent<Animator>().enabled);
		Assert.True(Host.RunUntil(() => molotov == null, 600));
	}

	[Fact]
	public void GrenadeThrowerThrowsAtPlayerThenFallsBackAndEscapes()
	{
		var L = BuildLevel(extra: l =>
		{
			var info = l.EnemyPrefab.GetComponent<EnemyInfo>();
			// The enemy prefab's gun is turned into a live HE grenade, and moveType 4 makes the
			// enemy throw it instead of shooting.
			info.timeWaitToAttack = 0.5f;
			var nade = EnemyHand(l.EnemyPrefab).GetChild(0).gameObject;
			nade.AddComponent<SphereCollider>().radius = 0.1f;
			nade.AddComponent<HegrenScript>().effect = Host.Prefab("Explosion");
			l.Spawner.moveType = new[] { 4 };
			l.Zone.transform.position = new Vector3(3, 0, 14);
			l.Spawner.waypoints = new[] { Waypoint(new Vector3(3, 0, 14)), l.Area.transform };
		});
		Host.Frame();
		var enemy = L.Enemy;
		var anim = enemy.GetComponent<Animator>();
		Assert.False(anim.GetBool("IsGun"));
		var nadeT = EnemyHand(enemy).GetChild(0);
		Assert.True(Host.RunUntil(() => nadeT.parent == null, 300));
		Assert.Equal("HE", nadeT.tag);
		Assert.True(anim.GetBool("TimeOut"));
		// Forces the fall-back state, so the enemy leaves without waiting for its animation.
		anim.Play("MovePhase1");
		Assert.True(Host.RunUntil(() => enemy == null, 300));
		// An enemy that escapes counts as not killed, and the grenade's blast costs the player 15
		// HP.
		Assert.Equal(1, L.Info.NotKillEnemy);
		Assert.True(Host.RunUntil(() => nadeT == null, 200));
		Assert.Equal(85, L.Info.HP);
	}

	[Fact]
	public void StrafingEnemyWithDuLeavesDeadBodyGhostAndFadingDu()
	{
		UserProfile.currentPrigun = 1; UserProfile.playerPrigunAmmo[1] = 30;
		var L = BuildLevel(extra: l =>
		{
			l.Spawner.moveType = new[] { 5 };
			// moveType 5 gives the enemy a "Du" child; FollowDu and the Renderer are used once the
			// Du is detached.
			l.Spawner.du = Host.Prefab("Du", d => { d.AddComponent<Renderer>(); d.AddComponent<FollowDu>(); });
			l.Zone.transform.position = new Vector3(3, 0, 14);
			l.Spawner.waypoints = new[] { Waypoint(new Vector3(3, 0, 15), true) };
			// A dead body with a hidden "Spirit" under the bone path that GhostCreater shows.
			l.Cross.deadBody = Host.Prefab("Dead Body", b =>
			{
				b.AddComponent<GhostCreater>();
				Make("Spirit", Make("Ctrl Xg Nguc", Make("Ctrl Xg Bung", Make("Ctrl Xg Bung Center", Make("Ctrl Center", b.transform).transform).transform).transform).transform).SetActive(false);
			});
		});
		Host.Frame();
		var enemy = L.Enemy;
		// With a Du, the spawned enemy's name has " Du" added before "(Clone)".
		Assert.Equal("Enemy Du(Clone)", enemy.name);
		var du = enemy.transform.Find("Du(Clone)");
		Host.Frames(50);
		Shoot(L, enemy.transform.position + new Vector3(0, 1.7f, 0));
		Assert.True(enemy == null);
		Assert.Equal(1, L.Info.KilledGun);
		// The killed enemy is replaced by a dead body, which keeps the "Enemy" tag.
		var body = GameObject.FindGameObjectWithTag("Enemy");
		Assert.Equal("Dead Body(Clone)", body.name);
		Assert.True(du != null && du.parent == null);
		Assert.True(Host.RunUntil(() => du == null, 150));
		var spirit = body.transform.Find("Ctrl Center/Ctrl Xg Bung Center/Ctrl Xg Bung/Ctrl Xg Nguc/Spirit").gameObject;
		Assert.False(spirit.activeSelf);
		Assert.True(Host.RunUntil(() => spirit.activeSelf, 100));
		// The spirit appears about four seconds into the level.
		Assert.InRange(Time.time, 4f, 4.5f);
	}

	[Fact]
	public void ShootingHostageKillsItAndDropsItsBag()
	{
		UserProfile.playerPrigunAmmo[7] = 30;
		CreateHostage spawn = null;
		var L = BuildLevel(extra: l => { l.Spawner.timeCreateEnemy = 1000; spawn = AddHostages(new Vector3(-2, 0, 8), new Vector3(-2, 0, 20)); });
		Host.Frame();
		var hostage = spawn.transform.GetChild(0).gameObject;
		// The bag is the first child of the hostage's left hand, added in AddHostages.
		Transform bag = hostage.transform.Find(string.Format(Arm, "T")).GetChild(0);
		Shoot(L, hostage.transform.position + new Vector3(0, 1.2f, 0));
		Assert.Equal(1, L.Info.KillHostage);
		Assert.False(hostage.GetComponent<Animator>().enabled);
		Assert.False(hostage.GetComponent<HostageSeekSteer>().enabled);
		// Killing the hostage frees its bag; both are removed later and no save is counted.
		Assert.Null(bag.parent);
		Assert.True(Host.RunUntil(() => hostage == null && bag == null, 300));
		Assert.Equal(0, L.Info.SaveHostage);
	}
}
