/*
 * Drives the game's menu scenes through a hosted frame loop, building each scene's object tree in
 * code whenever the host asks for a scene by name. The constructor and NewProcess both hook Build
 * into Host.BuildScene. Build records each requested name and stores the new root in the scene
 * field, so Get, Shown and Click act on the most recently built scene. StartGame, Open and Go load
 * scenes and step frames until the active scene name matches. NewProcess restarts the host so a
 * test can check what survives in saved preferences.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Hosting;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : GameTest
{
	/// <summary>
	/// Root of the last scene Build made; Get and Shown search only beneath it, so after a scene
	/// change they see the new tree.
	/// </summary>
	GameObject scene;
	/// <summary>
	/// Every name passed to Build, in order and with repeats, so tests can assert exactly which
	/// scenes were loaded, for example that Loading was skipped.
	/// </summary>
	readonly List<string> built = new List<string>();

	public MenuTests() { Host.BuildScene = Build; }

	/// <summary>
	/// The hook is set again after Restart so later loads still build this class's trees.
	/// </summary>
	void NewProcess() { Restart(); Host.BuildScene = Build; }

	/// <summary>
	/// Names with no case, such as Options or a map name, get a bare object with that name, so
	/// those scenes can load and become active without any components.
	/// </summary>
	void Build(string name)
	{
		built.Add(name);
		switch (name)
		{
			case "Root": scene = Make<RootStartScript>("Root").gameObject; break;
			case "ChooseMap": scene = ChooseMap(); break;
			case "Loading": scene = Make<LoadAsync>("Loading").gameObject; break;
			case "Achievement": scene = Menu<AchievementButton>(name, "Button Mission", "Button Weapon", "Button Setting"); break;
			case "WeaponShop":
				scene = Menu<WeaponShopButtonClick>(name, "Button Setting", "Button Achievement", "Button Mission");
				scene.AddComponent<BackButtonProcessing>();
				break;
			default: scene = Make(name); break;
		}
	}

	/// <summary>
	/// Adds one dfButton child per name under a root carrying T, so Click and Get can find each
	/// button by its name.
	/// </summary>
	GameObject Menu<T>(string name, params string[] buttons) where T : Component
	{
		var root = Make<T>(name).gameObject;
		foreach (string b in buttons) Make<dfButton>(b, root.transform);
		return root;
	}

	static dfLabel L(string name, Transform parent) { return Make<dfLabel>(name, parent); }
	static dfButton B(string name, Transform parent) { return Make<dfButton>(name, parent); }
	/// <summary>
	/// Returns the same object after deactivating it, so a panel can be hidden and assigned to a
	/// field in one expression.
	/// </summary>
	static GameObject Off(GameObject go) { go.SetActive(false); return go; }

	/// <summary>
	/// The Slide coverflow is shared by the click handler, the description and the stars, and the
	/// Map Name label by the click handler and the description. That sharing is what lets one Next
	/// or Prev click update all of them.
	/// </summary>
	GameObject ChooseMap()
	{
		var root = Make("ChooseMap");
		var lang = root.AddComponent<ChooseMapSetLang>();
		var back = root.AddComponent<BackButtonProcessing>();
		var main = Make("Map Panel", root.transform);
		var slide = Make<dfCoverflow>("Slide", main.transform);
		var mapName = L("Map Name", main.transform);
		var click = main.AddComponent<ChooseMapButtonClick>();
		click.slide = slide;
		click.nameLabel = mapName;
		click.lblStt = L("Stt", main.transform);
		foreach (string b in new[] { "Button Next", "Button Prev", "Button Setting" }) B(b, main.transform);
		lang.btnPlay = B("Button Play", main.transform);
		lang.btnMission = B("Button Mission", main.transform);
		lang.btnAchievement = B("Button Achievement", main.transform);
		lang.btnWeapon = B("Button Weapon", main.transform);
		lang.btnMoreGame = B("Button More", main.transform);
		lang.lblRequri = L("Requirement", main.transform);
		lang.lblUnlockMap = L("Unlock Text", main.transform);
		var des = Make<LabelDescription>("Description", main.transform);
		// The description object also needs a dfLabel, because tests read its text through
		// Get<dfLabel>("Description").
		des.gameObject.AddComponent<dfLabel>();
		des.slide = slide;
		des.lblMapname = mapName;
		des.animSprite = Make<dfSprite>("Speaker", main.transform);
		des.btnUnlockMap = B("Button Unlock", main.transform).gameObject;
		var stars = Make<LevelStar>("Stars", main.transform);
		stars.slide = slide;
		// Three star children, Star0 to Star2, whose visibility the carousel test checks against
		// the stored star counts.
		stars.stars = Enumerable.Range(0, 3).Select(i => Make("Star" + i, stars.transform)).ToArray();
		var confirm = Make("Confirm Panel", root.transform);
		lang.lblConfirm = L("Confirm Title", confirm.transform);
		lang.lblQuestion = L("Question", confirm.transform);
		lang.btnYes = B("Button Yes", confirm.transform);
		lang.btnNo = B("Button No", confirm.transform);
		var daily = Make("Daily Panel", root.transform);
		var gift = daily.AddComponent<DailyGift>();
		// One main panel object is shared by the gift, language and back handlers, so any of them
		// can show or hide it.
		gift.mainPanel = lang.mainPanel = back.chooseMapScene = main;
		gift.dailyPanel = lang.dailyPanel = daily;
		gift.lblTitle = L("Daily Title", daily.transform);
		gift.lblGift = L("Gift", daily.transform);
		gift.lblInfoGift = L("Info Gift", daily.transform);
		gift.lblNotice = L("Notice", daily.transform);
		gift.btnCollect = B("Button Collect", daily.transform);
		// Panels are hidden only after all their children exist. Whether the daily panel appears
		// later is left to the scene's own components.
		back.confirmPanel = Off(confirm);
		back.achievementScene = Off(Make("Achievement Panel", root.transform));
		back.weaponShopScene = Off(Make("WeaponShop Panel", root.transform));
		Off(daily);
		return root;
	}

	T Get<T>(string name) where T : Component
	{
		// Passing true includes inactive children, so controls in hidden panels can still be
		// found. First throws when no child has the name, which fails the test.
		return scene.GetComponentsInChildren<T>(true).First(c => c.name == name);
	}

	/// <summary>
	/// activeInHierarchy is false whenever any parent is inactive, so a control inside a hidden
	/// panel counts as not shown.
	/// </summary>
	bool Shown(string name) { return Get<Transform>(name).gameObject.activeInHierarchy; }

	string Active { get { return SceneManager.GetActiveScene().name; } }

	/// <summary>
	/// Waits with a limit of 5 for Root to hand over to ChooseMap. The extra frame lets the new
	/// scene run once before checks.
	/// </summary>
	void StartGame()
	{
		Host.LoadScene("Root");
		Assert.True(Host.RunUntil(() => Active == "ChooseMap", 5));
		Host.Frame();
	}

	void Open(string name)
	{
		Host.LoadScene(name);
		Host.Frame();
	}

	void Go(string button, string to)
	{
		Click(scene, button);
		Assert.True(Host.RunUntil(() => Active == to, 3));
	}

	/// <summary>
	/// Setting isFirstTime to 0 skips the first-run gift. The last play time is stored as
	/// DateTime.ToBinary text, the same form the daily gift test parses back. For example, 23 gives
	/// a time 23 hours before now.
	/// </summary>
	static void PlayedHoursAgo(int hours)
	{
		UserProfile.isFirstTime = 0;
		PlayerPrefs.SetString("LastPlayDate", DateTime.Now.AddHours(-hours).ToBinary().ToString());
	}

	[Fact]
	public void J2_ProfileKeptAcrossStarts()
	{
		StartGame();
		Assert.Equal(0, UserProfile.isRemoveAds);
		UserProfile.coin = 4321;
		UserProfile.playerPrigun[3] = 1;
		UserProfile.mapStars[2] = 3;
		UserProfile.mapStars3[5] = 1;
		UserProfile.lockMission = 6;
		UserProfile.playerAchievements[4] = 1;
		UserProfile.isRemoveAds = 1;
		UserProfile.SaveAll();
		// Values are saved before the restart, so the asserts after it can only pass if they were
		// reloaded.
		NewProcess();
		StartGame();
		Assert.Equal(4321, UserProfile.coin);
		Assert.Equal(1, UserProfile.playerPrigun[3]);
		// Slot 7 is expected to be 1 even though this test never sets it.
		Assert.Equal(1, UserProfile.playerPrigun[7]);
		Assert.Equal(3, UserProfile.mapStars[2]);
		Assert.Equal(1, UserProfile.mapStars3[5]);
		Assert.Equal(6, UserProfile.lockMission);
		Assert.Equal(1, UserProfile.playerAchievements[4]);
		Assert.Equal(1, UserProfile.isRemoveAds);
	}

	[Fact]
	public void J3_SettingsKeptAcrossStarts()
	{
		StartGame();
		GameSetting.isEnglish = 0;
		GameSetting.vibrate = 0;
		GameSetting.musicVol = 0.25f;
		GameSetting.soundVol = 0.5f;
		GameSetting.sens = 1.75f;
		GameSetting.SaveAll();
		NewProcess();
		StartGame();
		Assert.Equal(0, GameSetting.vibrate);
		Assert.Equal(0.25f, GameSetting.musicVol);
		Assert.Equal(0.5f, GameSetting.soundVol);
		Assert.Equal(1.75f, GameSetting.sens);
		// isEnglish was saved as 0, so after the restart the Play button is expected to show the
		// non-English text.
		Assert.Equal("BẮT ĐẦU", Get<dfButton>("Button Play").Text);
	}

	[Fact]
	public void J4_MenuTextsAndNoGiftWithin24Hours()
	{
		UserProfile.lockMission = 3;
		// 23 hours since the last play is expected to show no daily panel.
		PlayedHoursAgo(23);
		Open("ChooseMap");
		Assert.Equal("PLAY", Get<dfButton>("Button Play").Text);
		Assert.Equal("WEAPONS", Get<dfButton>("Button Weapon").Text);
		Assert.Equal("MISSION REQUIREMENT", Get<dfLabel>("Requirement").Text);
		Assert.Equal("DO YOU WANT TO EXIT GAME?", Get<dfLabel>("Question").Text);
		Assert.Equal("TO UNLOCK LEVEL 5", Get<dfLabel>("Unlock Text").Text);
		Assert.True(Shown("Map Panel"));
		Assert.False(Shown("Daily Panel"));
	}

	[Fact]
	public void J5_DailyGiftAfter25HoursGrantsAndSaves()
	{
		PlayedHoursAgo(25);
		Open("ChooseMap");
		Assert.True(Shown("Daily Panel"));
		Assert.False(Shown("Map Panel"));
		Assert.Equal("COLLECT", Get<dfButton>("Button Collect").Text);
		string info = Get<dfLabel>("Info Gift").Text;
		int coin = UserProfile.coin;
		int[] special = (int[])UserProfile.playerSpecialWeapons.Clone();
		Click(scene, "Button Collect");
		// The gift text decides what is checked. Text ending in & is a coin gift whose amount is
		// the last word: "... 500&" means coin + 500. Otherwise one item is added at slot 1 if the
		// text mentions FLASHBANG, or at slot 0 if it does not.
		if (info.EndsWith("&"))
			Assert.Equal(coin + int.Parse(info.Split(' ').Last().TrimEnd('&')), UserProfile.coin);
		else
			Assert.Equal(special[info.Contains("FLASHBANG") ? 1 : 0] + 1, UserProfile.playerSpecialWeapons[info.Contains("FLASHBANG") ? 1 : 0]);
		Assert.StartsWith("YOU HAVE COLLECT ", info);
		Assert.True(Shown("Map Panel"));
		Assert.False(Shown("Daily Panel"));
		int saved = UserProfile.coin;
		// After the restart, reading coin from PlayerPrefs shows the reward was saved. A
		// LastPlayDate under one minute old shows that collecting rewrote it.
		NewProcess();
		Assert.Equal(saved, PlayerPrefs.GetInt("coin"));
		var last = DateTime.FromBinary(long.Parse(PlayerPrefs.GetString("LastPlayDate")));
		Assert.True((DateTime.Now - last).TotalMinutes < 1);
	}

	[Fact]
	public void J6_CarouselStarsDescriptionAndLock()
	{
		// With lockMission 2, the carousel is expected to open on entry 3 with two of its three
		// stars shown.
		UserProfile.lockMission = 2;
		UserProfile.mapStars[1] = 3;
		UserProfile.mapStars[2] = 2;
		PlayedHoursAgo(1);
		Open("ChooseMap");
		var des = Get<dfLabel>("Description");
		Assert.Equal("3", Get<dfLabel>("Stt").Text);
		Assert.Equal(new[] { true, true, false }, new[] { Shown("Star0"), Shown("Star1"), Shown("Star2") });
		// The description text appears over several frames, hence the limit of 200.
		Assert.True(Host.RunUntil(() => des.Text == Language.Level3, 200));
		Assert.Equal("TRAIN", Get<dfLabel>("Map Name").Text);
		Host.Frame();
		Assert.Equal("tell1", Get<dfSprite>("Speaker").SpriteName);
		Click(scene, "Button Prev");
		Host.Frame();
		Assert.Equal("2", Get<dfLabel>("Stt").Text);
		Assert.Equal("DUST", Get<dfLabel>("Map Name").Text);
		Assert.True(Shown("Star2"));
		Assert.True(Host.RunUntil(() => des.Text == Language.Level2, 200));
		Assert.False(Shown("Button Unlock"));
		// Two Next clicks move past the unlocked maps to a locked entry, which shows the unlock
		// button and hides the stars.
		Click(scene, "Button Next");
		Click(scene, "Button Next");
		Host.Frame();
		Assert.Equal("LOCKED", Get<dfLabel>("Map Name").Text);
		Assert.Equal(Language.MAPLOCK, des.Text);
		Assert.True(Shown("Button Unlock"));
		Assert.False(Shown("Star0"));
	}

	[Fact]
	public void J7_PlayLoadsTheMapThroughLoading()
	{
		UserProfile.lockMission = 4;
		PlayedHoursAgo(1);
		Open("ChooseMap");
		Click(scene, "Button Next");
		Host.Frame();
		Click(scene, "Button Play");
		// Play on the locked entry does nothing: after three frames ChooseMap is still active and
		// Loading was never built.
		Host.Frames(3);
		Assert.Equal("ChooseMap", Active);
		Assert.DoesNotContain("Loading", built);
		Click(scene, "Button Prev");
		Host.Frame();
		Click(scene, "Button Play");
		// From an unlocked entry, Play goes through Loading to the map scene, sets currentMission
		// and logs an analytics entry.
		Assert.True(Host.RunUntil(() => Active == "China Dai", 5));
		Assert.Equal(new[] { "ChooseMap", "Loading", "China Dai" }, built);
		Assert.Equal(4, UserProfile.currentMission);
		Assert.Contains("PlayLevel: 4 - CHINA 2", GoogleAnalytics.Logged);
	}

	[Fact]
	public void J8_MenuNavigation()
	{
		PlayedHoursAgo(1);
		Open("ChooseMap");
		Click(scene, "Button More");
		// The More button is expected to open exactly one URL, which the host records.
		Assert.Equal(new[] { "http://www.game-studio.example" }, Host.OpenedUrls);
		Go("Button Weapon", "WeaponShop");
		Go("Button Achievement", "Achievement");
		Go("Button Weapon", "WeaponShop");
		Go("Button Setting", "Options");
		// beforescene holds the scene Options was opened from.
		Assert.Equal("WeaponShop", UserProfile.beforescene);
		Open("Achievement");
		Go("Button Setting", "Options");
		Assert.Equal("Achievement", UserProfile.beforescene);
		Open("Achievement");
		Go("Button Mission", "ChooseMap");
		Go("Button Achievement", "Achievement");
		Go("Button Mission", "ChooseMap");
		Go("Button Setting", "Options");
		Assert.Equal("ChooseMap", UserProfile.beforescene);
		Open("WeaponShop");
		Go("Button Mission", "ChooseMap");
	}

	[Fact]
	public void J9_BackKeyFadesHomeThenMapPanelThenQuitConfirm()
	{
		Open("WeaponShop");
		// Escape in WeaponShop starts an AutoFade object. The test waits for ChooseMap to become
		// active and for the fade to be gone, each with a limit of 40.
		Host.KeyUp(KeyCode.Escape);
		Host.Frame();
		Assert.NotNull(GameObject.Find("AutoFade"));
		Assert.True(Host.RunUntil(() => Active == "ChooseMap", 40));
		Assert.True(Host.RunUntil(() => GameObject.Find("AutoFade") == null, 40));
		Assert.Equal(new[] { "WeaponShop", "ChooseMap" }, built);
		// After that return the map panel is hidden. The Achievement panel is then shown by hand,
		// and the next Escape is expected to swap it back for the map panel.
		Assert.False(Shown("Map Panel"));
		Get<Transform>("Achievement Panel").gameObject.SetActive(true);
		Host.KeyUp(KeyCode.Escape);
		Host.Frame();
		Assert.True(Shown("Map Panel"));
		Assert.False(Shown("Achievement Panel"));
		Assert.False(Shown("Confirm Panel"));
		Host.KeyUp(KeyCode.Escape);
		Host.Frame();
		Assert.True(Shown("Confirm Panel"));
		// With the confirm panel open, Escape closes it and the game stays on ChooseMap.
		Host.KeyUp(KeyCode.Escape);
		Host.Frame();
		Assert.False(Shown("Confirm Panel"));
		Assert.Equal("ChooseMap", Active);
	}

	[Fact]
	public void FirstRunGiftIsPaidAndTheNextStartShowsNoGift()
	{
		StartGame();
		Assert.True(Shown("Daily Panel"));
		Assert.False(Shown("Map Panel"));
		Click(scene, "Button Collect");
		int coin = UserProfile.coin, grenades = UserProfile.playerSpecialWeapons[0] + UserProfile.playerSpecialWeapons[1];
		// The first-run reward is either more than 500000 coins or seven grenades in total. The
		// restart after it must neither pay it again nor show the gift.
		Assert.True(coin > 500000 || grenades == 7);
		NewProcess();
		StartGame();
		Assert.Equal(coin, UserProfile.coin);
		Assert.Equal(grenades, UserProfile.playerSpecialWeapons[0] + UserProfile.playerSpecialWeapons[1]);
		Assert.True(Shown("Map Panel"));
		Assert.False(Shown("Daily Panel"));
	}

	[Fact]
	public void DailyGiftGrenadeAndFlashbangFillTheirSlotsInVietnamese()
	{
		Language.isEnglish = false;
		Language.ChangeLangToVn();
		var seen = new HashSet<int>();
		// Tries seeds 0 to 99 until both item slots have been seen. Each pass resets the last play
		// time and reopens ChooseMap, so a fresh gift is rolled from that seed.
		for (int seed = 0; seen.Count < 2 && seed < 100; seed++)
		{
			PlayedHoursAgo(25);
			UnityEngine.Random.InitState(seed);
			Open("ChooseMap");
			string info = Get<dfLabel>("Info Gift").Text;
			// Only these two exact texts count, mapping to slots 1 and 0. Any other gift gives -1
			// and is skipped.
			int slot = info == "BẠN NHẬN ĐƯỢC MỘT QUẢ BOM MÙ" ? 1 : info == "BẠN NHẬN ĐƯỢC MỘT QUẢ BOM NỔ" ? 0 : -1;
			if (slot < 0) continue;
			int[] special = (int[])UserProfile.playerSpecialWeapons.Clone();
			int coin = UserProfile.coin;
			Click(scene, "Button Collect");
			special[slot]++;
			Assert.Equal(special, UserProfile.playerSpecialWeapons);
			Assert.Equal(coin, UserProfile.coin);
			seen.Add(slot);
		}
		Assert.Equal(2, seen.Count);
	}

	[Fact]
	public void CarouselStopsAtOnePastLockMissionAndAtTheEnds()
	{
		PlayedHoursAgo(1);
		Open("ChooseMap");
		Click(scene, "Button Prev");
		Host.Frame();
		Assert.Equal("1", Get<dfLabel>("Stt").Text);
		Click(scene, "Button Next");
		Click(scene, "Button Next");
		Host.Frame();
		Assert.Equal("2", Get<dfLabel>("Stt").Text);
		Assert.Equal("LOCKED", Get<dfLabel>("Map Name").Text);
		// With lockMission 27, a single Next reaches entry 28, named CHINA 2.
		UserProfile.lockMission = 27;
		Open("ChooseMap");
		Click(scene, "Button Next");
		Host.Frame();
		Assert.Equal("28", Get<dfLabel>("Stt").Text);
		Assert.Equal("CHINA 2", Get<dfLabel>("Map Name").Text);
	}
}
