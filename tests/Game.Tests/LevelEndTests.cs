/*
 * Drives whole levels frame by frame and checks how a mission ends: called allies, target boards,
 * the long-map ride, the pause and game-over panels, stars, bonus, unlocks and saving, effects,
 * and tweens. Each test builds its scene through BuildLevel or Host.LoadScene with a callback that
 * adds and wires the components under test. It then steps time with Host.Frame, Frames and
 * RunUntil, and asserts on transforms, panels and the static state in UserProfile, PlayerInfo and
 * similar classes. End both builds and finishes a level, so several End calls in one test play
 * successive missions against the same UserProfile.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Hosting;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelEndTests : LevelTest
{
	/// <summary>
	/// Aim points on the target at z 10: 1.7 high for the head and 1.2 for the chest. A shot at
	/// Head is what J31 scores as one kill and one headshot.
	/// </summary>
	static readonly Vector3 Chest = new Vector3(0, 1.2f, 10), Head = new Vector3(0, 1.7f, 10);

	/// <summary>
	/// Gives dfTweenVector4 a component with a public Vector4 field, v, to tween in J33.
	/// </summary>
	public class Holder : MonoBehaviour { public Vector4 v; }

	/// <summary>The zone's enemy never attacks nor falls back; the primary gun is loaded.</summary>
	static void Calm(LevelScene L)
	{
		// Fills the magazine of whichever primary gun is current, so the shots in a test have
		// ammunition.
		UserProfile.playerPrigunAmmo[UserProfile.currentPrigun] = 30;
		var e = L.EnemyPrefab.GetComponent<EnemyInfo>();
		// Both timers are set far beyond the times these tests reach, which keeps the enemy
		// passive. The loss test skips Calm so that the enemy does attack.
		e.timeWaitToAttack = e.timeToFallBack = 1000;
	}

	/// <summary>The game-over panel with InGameOverScript (stars and ticks hidden) and InGameButtonScript on the UI root.</summary>
	static InGameOverScript Results(LevelScene L)
	{
		Transform p = L.GameOverPanel.transform;
		var r = L.GameOverPanel.AddComponent<InGameOverScript>();
		// Labels are named after their field. Buttons get the names Click looks for: btnNext
		// becomes the Next button and any other button the Restart one. GameObject fields such as
		// the stars start inactive, so Stars sees only what the script turns on.
		foreach (var f in typeof(InGameOverScript).GetFields())
			if (f.FieldType == typeof(dfLabel)) f.SetValue(r, Make<dfLabel>(f.Name, p));
			else if (f.FieldType == typeof(dfButton)) f.SetValue(r, Make<dfButton>(f.Name == "btnNext" ? "Button GameOver Next" : "Button GameOver Restart", p));
			else if (f.FieldType == typeof(GameObject)) { var g = Make(f.Name, p); g.SetActive(false); f.SetValue(r, g); }
		// This button is not a field of the script; J30 clicks it by this name to share the score.
		Make<dfButton>("Button Facebook", p);
		// These are the panels InGameButtonScript shows and hides on pause, resume and option, as
		// J30 checks.
		var b = L.UI.AddComponent<InGameButtonScript>();
		b.gameControlPanel = L.ControlPanel; b.pausePanel = L.PausePanel; b.optionPanel = L.OptionPanel;
		return r;
	}

	/// <summary>
	/// One digit per star, s1 to s3, is 1 when that star is active. For example, s1 and s3 shown
	/// give "101", which mapStars then records as 2.
	/// </summary>
	static string Stars(InGameOverScript r) { return string.Concat(new[] { r.s1, r.s2, r.s3 }.Select(s => s.activeSelf ? "1" : "0")); }

	/// <summary>Ends mission `mission` in the first frame (won, or lost at 0 HP) with the counters `set` gives.</summary>
	static InGameOverScript End(int mission, Action<PlayerInfo> set, bool won = true)
	{
		UserProfile.currentMission = mission;
		InGameOverScript r = null;
		// The counters, and HP 0 for a loss, are set in the build callback, so the single frame
		// that follows already ends the mission.
		BuildLevel(killTime: won ? 0 : 99, extra: l => { Calm(l); r = Results(l); set(l.Info); if (!won) l.Info.HP = 0; });
		Host.Frame();
		// The panel must be up after that one frame and isWon must match the outcome asked for;
		// otherwise the star checks that follow would test the wrong result.
		Assert.True(r.gameObject.activeSelf);
		Assert.Equal(won, PlayerInfo.isWon);
		return r;
	}

	[Fact]
	public void J27_CalledTeamComesInShootsTheEnemyDiesAndVanishes()
	{
		UserProfile.currentChar = 3;
		var L = BuildLevel(extra: l =>
		{
			Calm(l);
			var blood = Host.Prefab("Team Blood");
			var ally = Host.Prefab("Ally", a =>
			{
				a.tag = "Ally";
				a.AddComponent<Animator>();
				a.AddComponent<TeamAI>().blood = blood;
				// The gun hangs under the arm bone, with Shell and a hidden Flash beneath it. The
				// test later finds Flash by the same bone path to see an ally fire.
				var gun = Make("Ally Gun", Bones(a.transform, "P"));
				Make("Shell", gun.transform);
				Make("Flash", gun.transform).SetActive(false);
			});
			// All five slots point at the same ally prefab.
			Make<TeamManagerScript>("TeamManager").teamList = Enumerable.Repeat(ally, 5).ToArray();
		});
		Host.Frame();
		// Tapping this screen point calls the team. Two allies appear, one on each side at x ±1.5,
		// near z -10 behind the player.
		L.Tap(new Vector2(750, 260));
		var allies = GameObject.FindGameObjectsWithTag("Ally");
		Assert.Equal(2, allies.Length);
		Assert.Equal(new[] { -1.5f, 1.5f }, allies.Select(a => a.transform.position.x).OrderBy(x => x));
		Assert.All(allies, a => Assert.InRange(a.transform.position.z, -10f, -9f));
		Host.Frames(100);
		// After 100 frames both allies have walked forward to between z -1 and -0.5.
		Assert.All(allies, a => Assert.InRange(a.transform.position.z, -1.01f, -0.49f));
		var enemy = L.Enemy.GetComponent<EnemyInfo>();
		Assert.True(Host.RunUntil(() => enemy.HP < 100, 300));
		// Either ally may be the one firing on this frame, so one active muzzle flash is enough.
		Assert.True(allies[0].transform.Find(string.Format(Arm, "P") + "/Ally Gun/Flash").gameObject.activeSelf
			|| allies[1].transform.Find(string.Format(Arm, "P") + "/Ally Gun/Flash").gameObject.activeSelf);
		Assert.NotNull(GameObject.Find("Team Blood(Clone)"));
		Assert.True(Host.RunUntil(() => allies.All(a => a.GetComponent<Animator>().GetBool("IsDead")), 400));
		// This is recorded once both allies play dead. After they are destroyed the enemy's HP
		// must not have fallen further, and the total lost, 100 − hp, must be a multiple of 5.
		int hp = enemy.HP;
		Assert.True(Host.RunUntil(() => allies.All(a => a == null), 300));
		Assert.Equal(hp, enemy.HP);
		Assert.Equal(0, (100 - hp) % 5);
		// A second tap brings no new allies, so the team is not called again.
		L.Tap(new Vector2(750, 260));
		Assert.Empty(GameObject.FindGameObjectsWithTag("Ally"));
	}

	[Fact]
	public void J28_TargetBoardsSpawnOneAtATimeHitsCountKillsTriggerRemovesThem()
	{
		var L = BuildLevel(extra: l =>
		{
			Calm(l);
			// Each board is a unit box that moves along +x at 2 units a second with no gravity.
			// Its Rigidbody is what lets the end trigger report it.
			var board = Host.Prefab("Bia", b =>
			{
				b.tag = "Bia";
				b.AddComponent<BoxCollider>();
				var rb = b.AddComponent<Rigidbody>();
				rb.useGravity = false; rb.velocity = new Vector3(2, 0, 0);
			});
			var spawner = Make<CreateBia>("Bia Spawner");
			// The spawner makes one board every second at x -3. The end trigger at x 4 is also a
			// unit box, so a board starting at the spawner first touches it with its centre at x
			// 3, 6 units or 3 s later.
			spawner.bia = board; spawner.timeCreate = 1;
			spawner.transform.position = new Vector3(-3, 1.5f, 6);
			var end = Make<BoxCollider>("Bia End");
			end.isTrigger = true;
			end.transform.position = new Vector3(4, 1.5f, 6);
			end.gameObject.AddComponent<BiaTrigger>();
		});
		Func<GameObject> board = () => GameObject.Find("Bia(Clone)");
		// The first board appears one second in, give or take one frame.
		Assert.True(Host.RunUntil(() => board() != null, 60));
		Assert.InRange(Time.time, 0.99f, 1.05f);
		var first = board();
		// Aiming 0.1 to the right of the board's centre puts the shot slightly ahead of the moving
		// board.
		L.Aim(first.transform.position + new Vector3(0.1f, 0, 0));
		L.Fire();
		Host.Frame();
		// A hit destroys the board at once and counts as one gun kill and one kill.
		Assert.True(first == null);
		Assert.Equal(1, L.Info.KilledGun);
		Assert.Equal(1, L.Info.Killed);
		// For 40 frames no new board appears; within 20 more frames one does.
		Host.Frames(40);
		Assert.Null(board());
		Assert.True(Host.RunUntil(() => board() != null, 20));
		var second = board();
		// Only one board is in the scene at a time.
		Host.Frames(50);
		Assert.Single(GameObject.FindGameObjectsWithTag("Bia"));
		// The second board, left alone, is removed on reaching the end zone, and that removal adds
		// no kill.
		Assert.True(Host.RunUntil(() => second == null, 200));
		Assert.Equal(1, L.Info.KilledGun);
		// With six more objects tagged Bia in the scene, no further board appears in 100 frames.
		for (int i = 0; i < 6; i++) Make("Board " + i).tag = "Bia";
		Host.Frames(100);
		Assert.Null(board());
	}

	[Fact]
	public void J29_LongMapRideStopsWhilePausedSlowsSwitchesSpawnsAndTheEndZoneWins()
	{
		// Mission 0 is also the furthest unlocked, so winning it raises lockMission to 1.
		UserProfile.currentMission = UserProfile.lockMission = 0;
		Transform car = null, wheel = null;
		GameObject groupA = null, groupB = null;
		var L = BuildLevel(extra: l =>
		{
			Calm(l);
			Results(l);
			car = Make<MovementLongMap>("Movements").transform;
			// The car's unit box sits at y 0.5, the same height as the trigger zones that Zone
			// makes.
			car.position = new Vector3(0, 0.5f, 0);
			car.gameObject.AddComponent<BoxCollider>();
			// The body is kinematic, so physics never moves the car, yet as a Rigidbody it lets
			// the zones' triggers report it.
			car.gameObject.AddComponent<Rigidbody>().isKinematic = true;
			var cc = car.gameObject.AddComponent<CarControl>();
			cc.banh1 = wheel = Make("Wheel 1", car).transform;
			cc.banh2 = Make("Wheel 2", car).transform;
			groupA = Make("Spawns A");
			groupB = Make("Spawns B");
			groupB.SetActive(false);
			// The slow zone at x 5 turns group A off and group B on. The zone at 6.5, with nothing
			// to switch, stands at the map's end.
			Zone("Slow Zone", 5, new[] { groupA }, new[] { groupB });
			Zone("Disable Zone endmap", 6.5f, new GameObject[0], new GameObject[0]);
			Make<dfButton>("Button Pause", l.ControlPanel.transform);
			Make<dfButton>("Button Resume", l.PausePanel.transform);
		});
		Host.Frame();
		// One frame moves the car 0.1 along x.
		Assert.Equal(0.1f, car.position.x, 3);
		Assert.True(groupA.activeSelf);
		// While paused the car stays put for 25 frames; after Resume the next frame moves it
		// another 0.1.
		Click(L.UI, "Button Pause");
		Host.Frames(25);
		Assert.Equal(0.1f, car.position.x, 3);
		Click(L.UI, "Button Resume");
		Host.Frame();
		Assert.Equal(0.2f, car.position.x, 3);
		// The slow zone's unit box and the car's meet once the car's centre reaches x 4, where the
		// speed drops to 0.008.
		Assert.True(Host.RunUntil(() => MovementLongMap.speed < 0.1f, 60));
		Assert.Equal(0.008f, MovementLongMap.speed);
		Assert.InRange(car.position.x, 3.9f, 4.1f);
		// By then both cameras ride on the car as its children.
		Assert.Same(car, L.MainCam.transform.parent);
		Assert.Same(car, L.ZoomCam.transform.parent);
		Assert.False(groupA.activeSelf);
		Assert.True(groupB.activeSelf);
		Assert.False(PlayerInfo.isWon);
		// At the slow speed the wheel turns about one degree a frame.
		Quaternion turning = wheel.rotation;
		Host.Frame();
		Assert.Equal(1f, Quaternion.Angle(turning, wheel.rotation), 1);
		// Reaching the end zone stops the car and wins the mission, with callFromOut set.
		Assert.True(Host.RunUntil(() => MovementLongMap.speed == 0, 300));
		Assert.True(PlayerInfo.isWon && PlayerInfo.callFromOut);
		// On the next frame the results panel replaces the controls and lockMission has risen.
		Host.Frame();
		Assert.True(L.GameOverPanel.activeSelf);
		Assert.False(L.ControlPanel.activeSelf);
		Assert.Equal(1, UserProfile.lockMission);
		// Once the car has stopped, neither the car nor its wheel moves any more.
		Vector3 at = car.position;
		Quaternion stopped = wheel.rotation;
		Host.Frames(5);
		Assert.Equal(at, car.position);
		Assert.Equal(stopped, wheel.rotation);
	}

	/// <summary>
	/// Makes a trigger box at the car's height whose LongMapTriggerControl gets the groups to
	/// switch off and on.
	/// </summary>
	static void Zone(string name, float x, GameObject[] off, GameObject[] on)
	{
		var z = Make<BoxCollider>(name);
		z.isTrigger = true;
		z.transform.position = new Vector3(x, 0.5f, 0);
		var t = z.gameObject.AddComponent<LongMapTriggerControl>();
		t.spawns = off; t.enableSpawns = on;
	}

	[Fact]
	public void J30_PauseResumeOptionEscapeAppPauseExitFacebookAndRestart()
	{
		PausePanelLanguage texts = null;
		InGameOverScript r = null;
		// The same setup builds the scene twice, once for each half of the test.
		Action<LevelScene> scene = l =>
		{
			Calm(l);
			r = Results(l);
			Make<dfButton>("Button Pause", l.ControlPanel.transform);
			texts = l.PausePanel.AddComponent<PausePanelLanguage>();
			texts.btnResume = Make<dfButton>("Button Resume", l.PausePanel.transform);
			texts.btnOption = Make<dfButton>("Button Option", l.PausePanel.transform);
			texts.btnExit = Make<dfButton>("Button Exit", l.PausePanel.transform);
			texts.pnlPause = Make<dfLabel>("Title", l.PausePanel.transform);
		};
		var L = BuildLevel(killTime: 1, extra: scene);
		// Paused means the pause panel is shown, time is stopped and the control panel is hidden;
		// unpaused is the reverse.
		Action<bool> paused = on =>
		{
			Assert.Equal(on, L.PausePanel.activeSelf);
			Assert.Equal(on ? 0f : 1f, Time.timeScale);
			Assert.Equal(!on, L.ControlPanel.activeSelf);
		};
		Host.Frame();
		Click(L.UI, "Button Pause");
		paused(true);
		// The labels show English after a frame. After ChangeLangToVn, the next frame gives each
		// label its Language constant.
		Host.Frame();
		Assert.Equal("RESUME", texts.btnResume.Text);
		Language.ChangeLangToVn();
		Host.Frame();
		Assert.Equal(new[] { Language.CONTINUE, Language.OPTION, Language.EXIT, Language.PAUSE },
			new[] { texts.btnResume.Text, texts.btnOption.Text, texts.btnExit.Text, texts.pnlPause.Text });
		Assert.NotEqual("RESUME", texts.btnResume.Text);
		// Option opens its panel in place of the pause panel. Escape then closes it, and the game
		// is still paused.
		Click(L.UI, "Button Option");
		Assert.True(L.OptionPanel.activeSelf);
		Assert.False(L.PausePanel.activeSelf);
		Host.KeyUp(KeyCode.Escape);
		Host.Frame();
		Assert.False(L.OptionPanel.activeSelf);
		paused(true);
		// Resume unpauses, and Escape then toggles pause on and off, each change seen after one
		// frame.
		Click(L.UI, "Button Resume");
		paused(false);
		Host.KeyUp(KeyCode.Escape);
		Host.Frame();
		paused(true);
		Host.KeyUp(KeyCode.Escape);
		Host.Frame();
		paused(false);
		// Losing focus pauses at once. Regaining focus leaves the game paused, and a second loss
		// keeps it paused rather than toggling.
		Host.ApplicationPause(true);
		paused(true);
		Host.ApplicationPause(false);
		paused(true);
		Host.ApplicationPause(true);
		paused(true);
		// Exit goes to ChooseMap with time running again and the PlayerPrefs file written.
		Click(L.UI, "Button Exit");
		Host.Frame();
		Assert.Equal("ChooseMap", SceneManager.GetActiveScene().name);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(File.Exists(prefsPath));

		L = BuildLevel(killTime: 1, extra: scene);
		var scenes = new List<string>();
		// Records every scene load and gives the Loading scene its LoadAsync, after which the list
		// shows Dust.
		Host.BuildScene = n => { scenes.Add(n); if (n == "Loading") Make<LoadAsync>("Loading"); };
		Host.Frame();
		L.Aim(Head);
		L.Fire();
		// A headshot ends the mission, with the panel up within three frames.
		Assert.True(Host.RunUntil(() => L.GameOverPanel.activeSelf, 3));
		// The Facebook button shares scoreBunus, which equals the total shown on the panel.
		Click(L.UI, "Button Facebook");
		Assert.Equal(new[] { InGameOverScript.scoreBunus }, SocialAndroid.getInstance().SharedScores);
		Assert.Equal(r.LabelNumberTotal.Text, InGameOverScript.scoreBunus.ToString());
		// Restart passes through Loading and back to Dust.
		Click(L.UI, "Button GameOver Restart");
		Host.Frames(2);
		Assert.Equal(new[] { "Loading", "Dust" }, scenes);
		Assert.Equal("Dust", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void J31_KillTargetEndsTheMissionWithResultsUnlockAndSave()
	{
		// Mission 3 is the furthest unlocked, so winning it unlocks 4.
		UserProfile.currentMission = UserProfile.lockMission = 3;
		InGameOverScript r = null;
		var L = BuildLevel(killTime: 1, extra: l => { Calm(l); r = Results(l); });
		Host.Frame();
		L.Aim(Head);
		L.Fire();
		// The kill shot wins. One frame later the Win animation plays and Cross is gone.
		Assert.True(Host.RunUntil(() => L.GameOverPanel.activeSelf, 3));
		Host.Frame();
		Assert.True(PlayerInfo.isWon);
		Assert.True(L.Anim.GetCurrentAnimatorStateInfo(0).IsName("Win"));
		Assert.False(L.ControlPanel.activeSelf);
		Assert.True(L.Cross == null);
		// Only stars one and three show, so map 3 records 2. One headshot kill at 100% accuracy
		// gives a bonus of 1100 and a total of 1232.
		Assert.Equal("101", Stars(r));
		Assert.Equal(2, UserProfile.mapStars[3]);
		Assert.Equal(new[] { "1", "1", "100%", "1100", "1232" }, new[] { r.LabelNumberOfKill, r.LabelNumberOfHeadshot,
			r.LabelNumberOfAccuracy, r.LabelNumberBonus, r.LabelNumberTotal }.Select(x => x.Text));
		Assert.Equal(Language.MISSIONCOMPLETE, r.lblComplete.Text);
		// Coins rise by the total: 501232 is 500000 plus 1232, as the bonus test's 501754 is
		// 500000 plus 1754.
		Assert.Equal(501232, UserProfile.coin);
		Assert.Equal(4, UserProfile.lockMission);
		Assert.Equal(new[] { 1, 1, 1 }, new[] { UserProfile.kill_All, UserProfile.kill_All_Headshot, UserProfile.win_round });
		// Errors are also checked here because Restart resets the host before Dispose would read
		// them.
		Assert.Empty(Host.Errors);
		// Restart and Load read the PlayerPrefs file back, showing that coins, unlock, stars and
		// wins were saved.
		Restart();
		UserProfile.Load();
		Assert.Equal(new[] { 501232, 4, 2, 1 }, new[] { UserProfile.coin, UserProfile.lockMission, UserProfile.mapStars[3], UserProfile.win_round });
	}

	[Fact]
	public void MissionLostToEnemyFireGivesNoStarsNoUnlockNoWin()
	{
		UserProfile.currentMission = UserProfile.lockMission = 3;
		InGameOverScript r = null;
		// Calm is not called here, so the enemy attacks and HP 20 runs out at about five seconds.
		var L = BuildLevel(extra: l => { r = Results(l); l.Info.HP = 20; });
		Assert.True(Host.RunUntil(() => L.GameOverPanel.activeSelf, 300));
		Assert.InRange(Time.time, 5f, 5.2f);
		Host.Frame();
		Assert.False(PlayerInfo.isWon);
		Assert.Equal(0, L.Info.HP);
		// Dying vibrates once and plays Lose.
		Assert.Equal(1, Host.Vibrations);
		Assert.True(L.Anim.GetCurrentAnimatorStateInfo(0).IsName("Lose"));
		Assert.True(L.Cross == null);
		// A loss records no stars, unlocks nothing and adds no win, yet coins still rise by 100
		// from 500000.
		Assert.Equal("000", Stars(r));
		Assert.Equal(0, UserProfile.mapStars[3]);
		Assert.Equal(3, UserProfile.lockMission);
		Assert.Equal(0, UserProfile.win_round);
		Assert.Equal("0", r.LabelNumberBonus.Text);
		Assert.Equal(500100, UserProfile.coin);
	}

	[Fact]
	public void StarRules_HostageMissionsCountEachObjectiveOnce()
	{
		// mapStars holds the count of stars shown: "110" gives 2, then "111" on the same map gives
		// 3.
		Assert.Equal("110", Stars(End(2, p => p.SaveHostage = 2)));
		Assert.Equal(2, UserProfile.mapStars[2]);
		Assert.Equal("111", Stars(End(2, p => p.SaveHostage = 3)));
		Assert.Equal(3, UserProfile.mapStars[2]);
		Assert.Equal("100", Stars(End(11, p => p.SaveHostage = 1)));
		Assert.Equal("111", Stars(End(11, p => p.SaveHostage = 5)));
		Assert.Equal(3, UserProfile.mapStars[11]);
		// Mission 19 is played with primary gun 3 and, with these counters, shows every star but
		// the first.
		UserProfile.currentPrigun = 3;
		Assert.Equal("011", Stars(End(19, p => { p.SaveHostage = 4; p.KilledGun = 2; p.HeadShot = 2; })));
		Assert.Equal(2, UserProfile.mapStars[19]);
	}

	[Fact]
	public void StarRules_HeadshotsHpDefusalsAndLoadout()
	{
		Assert.Equal("101", Stars(End(7, p => { p.HP = 69; p.DisableBom = 1; })));
		Assert.Equal(2, UserProfile.mapStars[7]);
		Assert.Equal("111", Stars(End(9, p => { p.HeadShot = 15; p.KilledGun = 15; p.HP = 80; })));
		// A lost mission shows no stars even with 20 headshots, and map 16 keeps 0.
		Assert.Equal("000", Stars(End(16, p => p.HeadShot = 20, won: false)));
		Assert.Equal(0, UserProfile.mapStars[16]);
		// Missions 21 and 22 are played with primary gun 2.
		UserProfile.currentPrigun = 2;
		Assert.Equal("101", Stars(End(21, p => p.HeadShot = 19)));
		Assert.Equal("001", Stars(End(22, p => { p.KilledGun = 2; p.HeadShot = 1; p.HP = 85; })));
		Assert.Equal(1, UserProfile.mapStars[22]);
	}

	[Fact]
	public void StarRules_MissionsScoredWithoutTheWin()
	{
		// Mission 5 shows all three stars even when lost. Its mapStars is checked only after the
		// won run that follows.
		Assert.Equal("111", Stars(End(5, p => { }, won: false)));
		End(5, p => { });
		Assert.Equal(3, UserProfile.mapStars[5]);
		// Mission 20 also shows three stars on a loss with 20 gun kills, and its mapStars is 3.
		Assert.Equal("111", Stars(End(20, p => p.KilledGun = 20, won: false)));
		Assert.Equal(3, UserProfile.mapStars[20]);
		// Mission 26, won with 22 gun kills, shows no stars and no bonus.
		var r = End(26, p => p.KilledGun = 22);
		Assert.Equal("000", Stars(r));
		Assert.Equal("0", r.LabelNumberBonus.Text);
		Assert.Equal(0, UserProfile.mapStars[26]);
		Assert.Equal("000", Stars(End(3, p => { }, won: false)));
	}

	[Fact]
	public void Bonus_AndUnlockOnlyFromTheFurthestMission()
	{
		// Mission 4 is replayed below the furthest unlocked mission, 6.
		UserProfile.lockMission = 6;
		var r = End(4, p => { p.HeadShot = 12; p.KilledGun = 15; p.DisableBom = 1; p.KillHostage = 1; p.Shooted = 40; p.ShootedAcc = 30; });
		Assert.Equal("111", Stars(r));
		// Accuracy is 30 of 40 shots, 75%. The bonus of 1500 applies although lockMission stays at
		// 6.
		Assert.Equal(new[] { "15", "75%", "1500", "1754" }, new[] { r.LabelNumberOfKill, r.LabelNumberOfAccuracy, r.LabelNumberBonus, r.LabelNumberTotal }.Select(x => x.Text));
		Assert.Equal(501754, UserProfile.coin);
		Assert.Equal(6, UserProfile.lockMission);
		// Achievement 0 is still 0 here and is 1 after mission 28 below.
		Assert.Equal(0, UserProfile.playerAchievements[0]);
		// Winning the furthest mission, 6, unlocks 7.
		End(6, p => { });
		Assert.Equal(7, UserProfile.lockMission);
		// Killing three hostages in a lost mission leaves a total of -50 and no unlock, while
		// win_round counts the two wins so far.
		r = End(7, p => p.KillHostage = 3, won: false);
		Assert.Equal("-50", r.LabelNumberTotal.Text);
		Assert.Equal(7, UserProfile.lockMission);
		Assert.Equal(2, UserProfile.win_round);
		// At mission 28 the kill label reads "10/0", there is no bonus and lockMission stays at
		// 28.
		UserProfile.lockMission = 28;
		r = End(28, p => p.KilledGun = 10);
		Assert.Equal("10/0", r.LabelNumberOfKill.Text);
		Assert.Equal("0", r.LabelNumberBonus.Text);
		Assert.Equal(28, UserProfile.lockMission);
		Assert.Equal(1, UserProfile.playerAchievements[0]);
		Assert.Equal(3, UserProfile.win_round);
	}

	[Fact]
	public void J32_EffectsAndAmbienceAndTheStoryEndInChooseMap()
	{
		// The music volume is taken from GameSetting.musicVol.
		GameSetting.musicVol = 0.3f;
		UserProfile.playerSpecialWeapons[0] = 1;
		GameObject flash = null;
		Light spot = null;
		HUDFPS fps = null;
		AudioSource music = null;
		var L = BuildLevel(extra: l =>
		{
			Calm(l);
			l.Cross.bulletTrailPre.AddComponent<BulletTrail>();
			l.Cross.gunTrash.AddComponent<Rigidbody>();
			l.Cross.gunTrash.AddComponent<GunTrashDynamic>();
			flash = l.LeftHand.GetChild(UserProfile.currentPrigun).Find("MuzzleFlash").gameObject;
			flash.AddComponent<MuzzleFlashAnimate>();
			// The camera sits on a raised rig, at the same place in the world.
			var rig = Make("Camera Rig");
			rig.transform.position = new Vector3(0, 1, 0);
			// The parent setter keeps the camera's world pose, so later checks still expect it at
			// (0, 1.5, 0) in world space.
			l.MainCam.transform.parent = rig.transform;
			l.MainCam.gameObject.AddComponent<ShakeCamera>();
			fps = l.MainCam.gameObject.AddComponent<HUDFPS>();
			l.MainCam.gameObject.AddComponent<ColorCorrectionCurves>();
			spot = Make<Light>("Spot Light");
			spot.transform.position = new Vector3(2, 4, 0);
			spot.gameObject.AddComponent<SpotLightRandom>();
			music = Make<AudioSource>("Music");
			music.gameObject.AddComponent<GameSoundTrackController>();
			l.Player.AddComponent<PlayerControlScript>();
			var em = Make<ElementManager>("Elements");
			// Bird prefab for ElementManager, which sits at (10, 6, 20) turned -90° about y.
			em.bird = Host.Prefab("CHIM", b => b.AddComponent<ChimScript>());
			em.transform.position = new Vector3(10, 6, 20);
			em.transform.rotation = Quaternion.Euler(0, -90, 0);
			Make<StoryScript>("Story");
		});
		var scenes = new List<string>();
		Host.BuildScene = scenes.Add;
		Host.Frame();
		Assert.Equal(0.3f, music.volume);
		Assert.True(music.isPlaying);
		L.Aim(Chest);
		Host.Frame();
		// The spot light follows the aim to a point 0.2 short of the chest along z, within about
		// one degree.
		Assert.InRange(Vector3.Dot(spot.transform.forward, (new Vector3(0, 1.2f, 9.8f) - spot.transform.position).normalized), 0.9998f, 1.0001f);
		// The zoom camera takes the player's rotation, which the aim has moved off identity.
		Assert.InRange(Quaternion.Angle(L.ZoomCam.transform.rotation, L.Player.transform.rotation), 0f, 0.01f);
		Assert.NotEqual(Quaternion.identity, L.Player.transform.rotation);

		L.Fire();
		float fired = Time.time;
		// Both objects exist right after Fire, before any frame has run.
		var trail = GameObject.Find("Bullet Trail(Clone)");
		var shell = GameObject.Find("Gun Trash(Clone)");
		Vector3 from = trail.transform.position;
		Host.Frame();
		// In one frame the trail moves 2 units along the zoom camera's forward, the shell is
		// thrown upward and the flash is on with a scale between 0.5 and 1.5.
		Assert.Equal(2f, Vector3.Dot(trail.transform.position - from, L.ZoomCam.transform.forward), 2);
		Assert.True(shell.GetComponent<Rigidbody>().velocity.y > 0);
		Assert.True(flash.activeSelf);
		Assert.InRange(flash.transform.localScale.x, 0.5f, 1.5f);
		// The trail lasts 0.5 s, plus less than 0.03.
		Assert.True(Host.RunUntil(() => trail == null, 30));
		Assert.InRange(Time.time - fired, 0.5f, 0.53f);
		Assert.True(Host.RunUntil(() => shell == null, 30));

		// A bird appears within 800 frames and moves 0.1 along -x each frame until it is
		// destroyed.
		Assert.True(Host.RunUntil(() => GameObject.Find("CHIM(Clone)") != null, 800));
		var bird = GameObject.Find("CHIM(Clone)");
		float x = bird.transform.position.x;
		Host.Frame();
		Assert.Equal(x - 0.1f, bird.transform.position.x, 3);
		Assert.True(Host.RunUntil(() => bird == null, 400));

		Assert.True(fps.enabled);
		// Twelve frames of 0.1 s each, 10 frames a second, turn off the FPS counter and the color
		// correction.
		Host.Frames(12, 0.1f);
		Assert.False(fps.enabled);
		Assert.False(L.MainCam.GetComponent<ColorCorrectionCurves>().enabled);

		// This aim and tap set off the camera shake; HP is then 85 and the story's goTo flag is
		// set.
		L.Aim(new Vector3(0, 0, 3.2f));
		L.Tap(new Vector2(500, 50));
		Assert.True(Host.RunUntil(() => ShakeCamera.shake > 0, 250));
		Assert.Equal(85, L.Info.HP);
		Assert.True(StoryScript.goTo);
		// The camera is off its rest point while shaking and back at (0, 1.5, 0) once shake is 0.
		Host.Frame();
		Assert.NotEqual(new Vector3(0, 1.5f, 0), L.MainCam.transform.position);
		Assert.True(Host.RunUntil(() => ShakeCamera.shake == 0, 40));
		Host.Frame();
		Assert.Equal(new Vector3(0, 1.5f, 0), L.MainCam.transform.position);
		// Exactly one AutoFade object exists. When its fade ends, ChooseMap is the only scene
		// loaded and AutoFade is gone.
		Assert.Single(GameObject.FindGameObjectsWithTag("Untagged").Where(g => g.name == "AutoFade"));
		Assert.True(Host.RunUntil(() => scenes.Count > 0, 200));
		Assert.NotNull(GameObject.Find("AutoFade"));
		Host.Frames(60);
		Assert.Equal(new[] { "ChooseMap" }, scenes);
		Assert.Null(GameObject.Find("AutoFade"));
	}

	[Fact]
	public void J33_InfoPanelTweensPlayToTheEndAndStopMidway()
	{
		GameObject panel = null;
		ShowInfo info = null;
		dfTweenVector2 v2 = null;
		dfTweenVector4 v4 = null;
		dfTweenRotation rot = null;
		// Builds a ChooseMap scene holding the info panel's three position tweens and three more
		// tweens on one object.
		Host.LoadScene("ChooseMap", () =>
		{
			panel = Make("Info Panel");
			info = panel.AddComponent<ShowInfo>();
			Make<dfButton>("Button Info", panel.transform);
			var t = new dfTweenVector3[3];
			for (int i = 0; i < 3; i++)
			{
				var go = Make("Info " + i, panel.transform);
				t[i] = go.AddComponent<dfTweenVector3>();
				// Each tween runs 0.5 s from (-i, 0, 0) to (i, 2, 4).
				t[i].target = go.transform; t[i].memberName = "localPosition"; t[i].length = 0.5f;
				t[i].startValue = new Vector3(-i, 0, 0); t[i].endValue = new Vector3(i, 2, 4);
			}
			info.df = t[0]; info.df1 = t[1]; info.df2 = t[2];
			var g = Make("Tweened");
			// Turns the Transform into a RectTransform so the Vector2 tween can drive
			// anchoredPosition.
			g.AddComponent<RectTransform>();
			v2 = g.AddComponent<dfTweenVector2>();
			v2.target = g.transform; v2.memberName = "anchoredPosition"; v2.endValue = new Vector2(10, 20);
			v4 = g.AddComponent<dfTweenVector4>();
			v4.target = g.AddComponent<Holder>(); v4.memberName = "v"; v4.endValue = new Vector4(1, 2, 3, 4);
			rot = g.AddComponent<dfTweenRotation>();
			// 270° about y is the same turn as -90°, so halfway along the shortest path is -45°,
			// as checked below.
			rot.target = g.transform; rot.memberName = "localRotation"; rot.startValue = Quaternion.identity; rot.endValue = Quaternion.Euler(0, 270, 0);
		});
		var targets = new[] { info.df, info.df1, info.df2 };
		Host.Frame();
		Click(panel, "Button Info");
		Assert.All(targets, t => Assert.True(t.IsPlaying));
		Host.Frames(10);
		// Ten frames give 40% of the 0.5 s tween, which fits frames of 0.02 s: x is -i + 0.4 × 2i,
		// y is 0.8 and z is 1.6.
		for (int i = 0; i < 3; i++) Assert.InRange((targets[i].transform.localPosition - new Vector3(-i + 0.8f * i, 0.8f, 1.6f)).magnitude, 0f, 1e-4f);
		// 26 frames in all pass the end, so each tween sits at its end value and has stopped.
		Host.Frames(16);
		for (int i = 0; i < 3; i++) Assert.Equal(new Vector3(i, 2, 4), targets[i].transform.localPosition);
		Assert.All(targets, t => Assert.False(t.IsPlaying));
		// A second click restarts the tweens from their start values, (-2, 0, 0) for the third.
		Click(panel, "Button Info");
		Assert.Equal(new Vector3(-2, 0, 0), targets[2].transform.localPosition);
		Host.Frames(10);
		// OnClick1 stops the tweens after 10 frames. Twenty more frames leave the third at 40% of
		// the way: -2 + 0.4 × 4 = -0.4 on x.
		info.OnClick1(null, null);
		Host.Frames(20);
		Assert.All(targets, t => Assert.False(t.IsPlaying));
		Assert.InRange((targets[2].transform.localPosition - new Vector3(-0.4f, 0.8f, 1.6f)).magnitude, 0f, 1e-4f);

		// After 25 frames, 0.5 s, all three are halfway, which fits a 1 s length starting from
		// zero.
		v2.Play(); v4.Play(); rot.Play();
		Host.Frames(25);
		Assert.InRange((new Vector2(5, 10) - ((RectTransform)v2.transform).anchoredPosition).magnitude, 0f, 1e-4f);
		Assert.InRange((new Vector4(0.5f, 1, 1.5f, 2) - v4.GetComponent<Holder>().v).magnitude, 0f, 1e-4f);
		Assert.InRange(Quaternion.Angle(Quaternion.Euler(0, -45, 0), rot.transform.localRotation), 0f, 0.01f);
		// Stopping the rotation tween leaves it at -45° while the other two run on to their end
		// values.
		rot.Stop();
		Host.Frames(30);
		Assert.Equal(new Vector2(10, 20), ((RectTransform)v2.transform).anchoredPosition);
		Assert.Equal(new Vector4(1, 2, 3, 4), v4.GetComponent<Holder>().v);
		Assert.InRange(Quaternion.Angle(Quaternion.Euler(0, -45, 0), rot.transform.localRotation), 0f, 0.01f);
	}
}
