using System;
using UnityEngine;
using UnityEngine.Hosting;

/// <summary>Handles to a level built by LevelTest.BuildLevel.</summary>
public class LevelScene
{
	public GameObject Player, UI, ControlPanel, PausePanel, OptionPanel, GameOverPanel, BombPanel, ReloadLabel;
	public GameObject Zone, EnemyPrefab, Ground, XeZip, XeZip1;
	public GameObject[] Characters;
	public PlayerInfo Info;
	public Animator Anim;
	public CrosshairScript Cross;
	public Camera MainCam, ZoomCam;
	public SpawnEnemy Spawner;
	public ShootArea Area;
	public Transform LeftHand, RightHand;

	/// <summary>The enemy SpawnEnemy put under the zone's Spawn (from the first frame on), or null.</summary>
	public GameObject Enemy { get { return Spawner && Spawner.transform.childCount > 0 ? Spawner.transform.GetChild(0).gameObject : null; } }

	/// <summary>Drags the crosshair onto a world point (one frame); the touch is outside all buttons.</summary>
	public void Aim(Vector3 world)
	{
		Vector3 s = MainCam.WorldToScreenPoint(world);
		Host.SetTouches(new Touch { position = new Vector2(200, 300), phase = TouchPhase.Moved,
			deltaPosition = (new Vector2(s.x, s.y) - Cross.touchpos) / GameSetting.sens });
		Host.Frame();
	}

	/// <summary>Holds the fire zone for one frame.</summary>
	public void Fire() { Tap(new Vector2(735, 65), TouchPhase.Stationary); }

	/// <summary>One touch at an 800x480 point for one frame.</summary>
	public void Tap(Vector2 at, TouchPhase phase = TouchPhase.Began)
	{
		Host.SetTouches(new Touch { position = at, phase = phase, tapCount = 1 });
		Host.Frame();
	}
}

/// <summary>Base of the level tests: builds a level scene as the game's level scenes hold it.</summary>
public abstract class LevelTest : GameTest
{
	public static readonly string[] PriNames = { "AKGOLD", "AK47", "AWP", "M3", "M4A1", "M16", "M249", "MP5", "XM1014" };
	public static readonly string[] SubNames = { "Desert Eagle", "Five Seven", "Glock", "Golt Anaconda", "Laser Gun", "M9A1" };
	public static readonly string[] CharNames = { "CS-141", "SWAT", "SAS", "Police", "Ghost" };
	public const string Arm = "Ctrl Center/Ctrl Xg Bung Center/Ctrl Xg Chau/Xg.Bung/Xg.Long Nguc/Xg.Ba Vai {0}/Xg.Canh Tay1 {0}/Xg.Canh Tay2 {0}/Xg.Co Tay {0}/Xg.Ngon Tay {0}";

	/// <summary>
	/// Loads scene `scene` with: CharacterManager over five inactive characters (tagged Player, a body
	/// collider, PlayerInfo with KillTime `killTime`, Animator in Idle with IsHighGun set, 9 primary guns in
	/// the left hand and 6 sidearms in the right), the vehicles, a main camera at (0,1.5,0) and a
	/// zoom camera looking +z, the UI panels, CrosshairScript, a ground, a "Directional light", and
	/// "Zone 1" at (0,0,10) whose "Spawn" makes an enemy (HP 100, head bone "Xg.Co" at y 1.7, body
	/// at y 1.2, kinematic ragdoll chest) in the first frame, waiting at a ShootArea waypoint; it
	/// attacks after 5 s. `extra` runs before Awake.
	/// The character is UserProfile.currentChar; the screen is 800x480.
	/// </summary>
	protected static LevelScene BuildLevel(string scene = "Dust", int killTime = 5, Action<LevelScene> extra = null)
	{
		var L = new LevelScene();
		Screen.SetResolution(800, 480, true);
		Host.LoadScene(scene, () =>
		{
			var clip = new AudioClip();
			L.UI = Make("UI Root");
			L.ControlPanel = Make("Game Control Panel", L.UI.transform);
			L.PausePanel = Panel("Pause Panel", L.UI);
			L.OptionPanel = Panel("Option Panel", L.UI);
			L.GameOverPanel = Panel("Game Over Panel", L.UI);
			L.BombPanel = Panel("Bomb Panel", L.UI);
			L.ReloadLabel = Make<dfLabel>("Reload Label", L.ControlPanel.transform).gameObject;
			L.MainCam = Make<Camera>("Main Camera");
			L.MainCam.tag = "MainCamera";
			L.MainCam.transform.position = new Vector3(0, 1.5f, 0);
			L.ZoomCam = Make<Camera>("Zoom Camera");
			L.ZoomCam.tag = "ZoomCamera";
			L.ZoomCam.transform.position = new Vector3(0, 1.5f, 0);
			Make<Light>("Directional light");
			L.Ground = Make<BoxCollider>("Ground").gameObject;
			L.Ground.GetComponent<BoxCollider>().size = new Vector3(200, 1, 200);
			L.Ground.transform.position = new Vector3(0, -0.5f, 0);

			var cm = Make<CharacterManager>("Character Manager");
			L.Characters = new GameObject[CharNames.Length];
			for (int c = 0; c < CharNames.Length; c++)
			{
				var p = Make(CharNames[c]);
				p.tag = "Player";
				p.SetActive(false);
				var body = p.AddComponent<BoxCollider>();
				body.center = new Vector3(0, 0.9f, 0); body.size = new Vector3(0.6f, 1.8f, 0.4f);
				var info = p.AddComponent<PlayerInfo>();
				info.KillTime = killTime;
				info.gameControlPanel = L.ControlPanel;
				info.gameOverPanel = L.GameOverPanel;
				var anim = p.AddComponent<Animator>();
				anim.Play("Idle");
				anim.SetBool("IsHighGun", true);
				Transform left = Bones(p.transform, "T"), right = Bones(p.transform, "P");
				for (int i = 0; i < 9; i++) Gun(PriNames[i], left, 30, clip);
				for (int i = 0; i < 6; i++) Gun(SubNames[i], right, 12, clip);
				L.Characters[c] = p;
				if (c == UserProfile.currentChar) { L.Player = p; L.Info = info; L.Anim = anim; L.LeftHand = left; L.RightHand = right; }
			}
			cm.characterList = L.Characters;
			L.XeZip = Make("Jeep");
			L.XeZip1 = Make("Jeep 1");
			L.XeZip.SetActive(false);
			L.XeZip1.SetActive(false);
			cm.xeZip = L.XeZip;
			cm.xeZip1 = L.XeZip1;

			L.EnemyPrefab = Host.Prefab("Enemy", e =>
			{
				e.tag = "Enemy";
				e.AddComponent<Animator>();
				var ei = e.AddComponent<EnemyInfo>();
				ei.HP = 100; ei.dame = 20; ei.reattackTime = 1; ei.timeWaitToAttack = 5; ei.timeToFallBack = 10;
				ei.gunSound = clip; ei.deadSound = new[] { clip };
				var feet = e.AddComponent<SphereCollider>();
				feet.radius = 0.3f; feet.center = new Vector3(0, 0.3f, 0);
				Bones(e.transform, "T");
				Transform hand = Bones(e.transform, "P");
				Make("MuzzleFlash", Make("Enemy Gun", hand).transform).SetActive(false);
				Transform chest = e.transform.Find("Ctrl Center/Ctrl Xg Bung Center/Ctrl Xg Chau/Xg.Bung/Xg.Long Nguc");
				chest.localPosition = new Vector3(0, 1.2f, 0);
				chest.Find("Xg.Ba Vai P").localPosition = new Vector3(0.5f, 0.3f, 0.4f);
				chest.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.6f, 0.8f, 0.4f);
				chest.gameObject.AddComponent<Rigidbody>().isKinematic = true;
				var head = Make<SphereCollider>("Xg.Co", chest);
				head.radius = 0.15f;
				head.transform.localPosition = new Vector3(0, 0.5f, 0);
			});
			var wp = Make<SphereCollider>("WP 1");
			wp.isTrigger = true;
			wp.radius = 1f;	// reaches the enemy's chest, whose kinematic Rigidbody sets it off
			wp.transform.position = new Vector3(0, 0, 10);
			L.Area = wp.gameObject.AddComponent<ShootArea>();
			L.Zone = Make("Zone 1");
			L.Zone.transform.position = new Vector3(0, 0, 10);
			L.Spawner = Make<SpawnEnemy>("Spawn", L.Zone.transform);
			L.Spawner.moveType = new[] { 1 };
			L.Spawner.enemyPrefab = new[] { L.EnemyPrefab };
			L.Spawner.waypoints = new[] { wp.transform };

			var x = L.Cross = Make<CrosshairScript>("Crosshair", L.UI.transform);
			x.pausePanel = L.PausePanel; x.gameControlPanel = L.ControlPanel; x.gameOverPanel = L.GameOverPanel;
			x.optionPanel = L.OptionPanel; x.bombPanel = L.BombPanel; x.reloadLabel = L.ReloadLabel;
			x.zoomCam = L.ZoomCam; x.mainCam = L.MainCam;
			x.bulletImpact = Host.Prefab("Bullet Impact");
			x.blood = Host.Prefab("Blood");
			x.gunTrash = Host.Prefab("Gun Trash");
			x.bulletTrailPre = Host.Prefab("Bullet Trail");
			x.deadBody = Host.Prefab("Dead Body");
			x.crossLeft = Make<dfSprite>("Cross Left", L.ControlPanel.transform);
			x.crossRight = Make<dfSprite>("Cross Right", L.ControlPanel.transform);
			x.crossUp = Make<dfSprite>("Cross Up", L.ControlPanel.transform);
			x.crossDown = Make<dfSprite>("Cross Down", L.ControlPanel.transform);
			x.elements = new[] { Host.Prefab("Heart") };
			var blast = Host.Prefab("Explosion");
			x.heGren = Host.Prefab("HE", g => { g.tag = "HE"; g.AddComponent<SphereCollider>().radius = 0.1f; g.AddComponent<HegrenScript>().effect = blast; });
			x.flashbang = Host.Prefab("Flashbang", g => { g.AddComponent<SphereCollider>().radius = 0.1f; g.AddComponent<FlashScript>(); });
			x.motolov = Host.Prefab("Molotov", g =>
			{
				g.AddComponent<SphereCollider>().radius = 0.1f;
				var fire = g.AddComponent<SphereCollider>();
				fire.radius = 1.5f; fire.isTrigger = true;
				g.AddComponent<MolotovScript>();
				Make("Bottle", g.transform);
				Make("Fire", g.transform).SetActive(false);
				Make("Smoke", g.transform).SetActive(false);
			});
			extra?.Invoke(L);
		});
		return L;
	}

	static GameObject Panel(string name, GameObject ui)
	{
		var go = Make(name, ui.transform);
		go.SetActive(false);
		return go;
	}

	/// <summary>The bone chain of one arm ("T" left, "P" right) under a body; returns the hand.</summary>
	protected static Transform Bones(Transform body, string side)
	{
		Transform t = body;
		foreach (string part in string.Format(Arm, side).Split('/'))
			t = t.Find(part) ?? Make(part, t).transform;
		return t;
	}

	static GunInfo Gun(string name, Transform hand, int oneAmmo, AudioClip clip)
	{
		var g = Make<GunInfo>(name, hand);
		g.normalShotDame = 40; g.headShotDame = 100; g.reAttack = 0.09f; g.recoil = 10; g.oneAmmo = oneAmmo;
		g.gameObject.AddComponent<AudioSource>().clip = clip;
		var flash = Make<LineRenderer>("MuzzleFlash", g.transform).gameObject;
		flash.transform.localPosition = new Vector3(0, 0, 0.5f);
		flash.SetActive(false);
		g.gameObject.SetActive(false);
		return g;
	}
}
