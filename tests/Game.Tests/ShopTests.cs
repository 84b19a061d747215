/*
 * Exercises the options screen, the weapon shop and the achievement screen. Each test builds the
 * screen's controls in code, clicks them through Click and checks UserProfile, GameSetting and
 * label texts. Boot starts the game from Root and installs a BuildScene hook, so the WeaponShop
 * and Options scenes that game code loads are built by BuildShop and BuildOptions. Open adds
 * per-test items after BuildShop. The builders keep their controls in shared fields, and Obj, B
 * and L search by name under scope, the root last set by BuildShop or Achievements. Persistence is
 * checked with Restart followed by UserProfile.Load or another Boot.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Hosting;
using UnityEngine.SceneManagement;
using Xunit;

public class ShopTests : GameTest
{
	/// <summary>
	/// shop, panelError and lblError, along with money, are set by BuildShop and read by Gun, Gear,
	/// Ammo and Characters, so those helpers must run after it.
	/// </summary>
	GameObject shop, panelError, banner, scope;
	AudioSource cam;
	dfButton money;
	dfLabel lblError;
	OptionButtonClick opt;
	ChangeLanguage lang;
	ButtonTextChange vib;

	// The start as the game runs it (RootStartScript), then ChooseMap is open.
	void Boot()
	{
		Host.LoadScene("Root", () => Make<RootStartScript>("Root"));
		Host.Frame();
		// The hook is installed after the first frame, so only later loads go through it; Options
		// is built without a pause panel, and J12 shows Done then returning to the scene Options
		// was opened from.
		Host.BuildScene = name => { if (name == "WeaponShop") BuildShop(); else if (name == "Options") BuildOptions(null); };
	}

	void Open(string scene, System.Action extra = null)
	{
		// BuildShop runs before extra because the item helpers need shop, money and the error
		// panel; when no extra is given, the shop is left to the BuildScene hook from Boot.
		Host.LoadScene(scene, extra == null ? null : () => { BuildShop(); extra(); });
		Host.Frame();
	}

	void OpenOptions()
	{
		Open("WeaponShop");
		// The click must bring up Options within two frames, built by the hook that Boot
		// installed.
		Click(shop, "Button Setting");
		Host.Frames(2);
		Assert.Equal("Options", SceneManager.GetActiveScene().name);
	}

	// Fills every still empty Daikon Forge field with a control named after the field.
	static void Wire(MonoBehaviour b, Transform parent)
	{
		foreach (var f in b.GetType().GetFields())
			if (typeof(dfControl).IsAssignableFrom(f.FieldType) && f.GetValue(b) == null)
				f.SetValue(b, Make(f.Name, parent).AddComponent(f.FieldType));
	}

	static GameObject Hidden(string name, Transform parent)
	{
		var go = Make(name, parent);
		go.SetActive(false);
		return go;
	}

	static GameObject Find(Transform t, string name)
	{
		// Depth-first search that also visits inactive children, because enumerating a Transform
		// includes them; it returns the first match, t itself included, or null.
		if (t.name == name) return t.gameObject;
		foreach (Transform c in t) { var f = Find(c, name); if (f) return f; }
		return null;
	}

	GameObject Obj(string name) => Find(scope.transform, name);
	/// <summary>
	/// A name that is missing under scope makes B and L throw NullReferenceException.
	/// </summary>
	dfButton B(string name) => Obj(name).GetComponent<dfButton>();
	dfLabel L(string name) => Obj(name).GetComponent<dfLabel>();

	void BuildOptions(GameObject pause)
	{
		cam = Make<AudioSource>("Main Camera");
		// J12 and the level test read the music volume back from this AudioSource as cam.volume.
		cam.tag = "MainCamera";
		var p = Make("Panel Option");
		opt = p.AddComponent<OptionButtonClick>();
		opt.optionPanel = p;
		opt.pausePanel = pause;
		opt.musicPrgs = Make<dfProgressBar>("Progress Music", p.transform);
		opt.soundPrgs = Make<dfProgressBar>("Progress Sound", p.transform);
		opt.sensPrgs = Make<dfProgressBar>("Progress Sens", p.transform);
		var vn = Make<dfButton>("Button VietNam", p.transform);
		lang = vn.gameObject.AddComponent<ChangeLanguage>();
		lang.btnVietNam = vn;
		lang.btnEnglish = Make<dfButton>("Button English", p.transform);
		lang.btnDone = Make<dfButton>("Button Done", p.transform);
		lang.btnMore = Make<dfButton>("Button More", p.transform);
		// The three progress bars are shared by OptionButtonClick and ChangeLanguage, so both read
		// the same slider values.
		lang.music = opt.musicPrgs;
		lang.sound = opt.soundPrgs;
		lang.sens = opt.sensPrgs;
		lang.lblOnOff = Make<dfLabel>("Label OnOff", p.transform);
		lang.lblOnOff.Text = "ON";
		Wire(lang, p.transform);
		var next = Make<dfButton>("Button Next", p.transform);
		vib = next.gameObject.AddComponent<ButtonTextChange>();
		vib.btnNext = next;
		vib.btnPrev = Make<dfButton>("Button Prev", p.transform);
		// vib and lang share lblOnOff, so the vibrate toggle and the language switch write the
		// same label; the preset ON is the state before any saved setting is applied.
		vib.lbl = lang.lblOnOff;
	}

	// The weapon shop's frame: texts, coins, error panel, gun models, menu buttons, an ad banner.
	void BuildShop()
	{
		scope = shop = Make("WeaponShop");
		shop.AddComponent<WeaponShopSendAnalytics>();
		shop.AddComponent<WeaponShopButtonClick>();
		Make<dfButton>("Button Setting", shop.transform);
		var label = shop.AddComponent<InWeaponShopLabel>();
		label.btnMoney = money = Make<dfButton>("Button Money", shop.transform);
		panelError = Make("Panel Error", shop.transform);
		label.lblErrDes = lblError = Make<dfLabel>("Label Error", panelError.transform);
		label.btnYes = Make<dfButton>("Button Yes", panelError.transform);
		// Yes and No each carry their own error script pointing at the panel; J18 expects Yes to
		// set SocialController.isShopClickYes and No to leave it unset.
		label.btnYes.gameObject.AddComponent<WeaponShopError>().panelError = panelError;
		label.btnNo = Make<dfButton>("Button No", panelError.transform);
		label.btnNo.gameObject.AddComponent<WeaponShopErrorNoAnswer>().panelError = panelError;
		// The remaining label fields, such as btnWeapon and lblErrTitle, become children of the
		// shop rather than of the error panel.
		Wire(label, shop.transform);
		panelError.SetActive(false);
		Make<dfLabel>("Label CurrentStar", shop.transform);
		var guns = shop.AddComponent<SelfEnableGun>();
		// Nine primary and six secondary models, with index 7 and index 2 active, match the
		// starting currentPrigun 7 and currentSubgun 2 that the gun tests assert.
		guns.priGun = Enumerable.Range(0, 9).Select(i => { var m = Make("Pri" + i, shop.transform); m.SetActive(i == 7); return m; }).ToArray();
		guns.subGun = Enumerable.Range(0, 6).Select(i => { var m = Make("Sub" + i, shop.transform); m.SetActive(i == 2); return m; }).ToArray();
		banner = Make("Banner", shop.transform);
		banner.AddComponent<DisableWhenBuyRemoveAds>();
	}

	void Gun<T>(string name, int index, int price) where T : MonoBehaviour
	{
		var b = Make<dfButton>(name, shop.transform);
		b.Text = "BUY";
		var g = b.gameObject.AddComponent<T>();
		var values = new (string, object)[] { ("btnEquip", b), ("btnMoney", money), ("panelError", panelError), ("lbl", lblError),
			("spEquip", Hidden("Equip " + name, shop.transform)), ("index", index), ("moneyGun", price) };
		// Fields are set by name through reflection, so T must expose public fields with exactly
		// these names; for a missing one GetField returns null and SetValue throws.
		foreach (var (f, v) in values) typeof(T).GetField(f).SetValue(g, v);
	}

	void Gear(string name, int index, int price)
	{
		var b = Make<dfButton>(name, shop.transform);
		var e = b.gameObject.AddComponent<WeaponShopButtonEquipmentClick>();
		e.btnBuy = b;
		e.btnMoney = money;
		e.panelError = panelError;
		e.spEquip = Hidden("Equip " + name, shop.transform);
		e.index = index;
		e.priceMoney = price;
	}

	// A count label and its buy button, both carrying WeaponShopBuyBullet.
	void Ammo(string labelName, string buttonName)
	{
		var lbl = Make<dfLabel>(labelName, shop.transform);
		foreach (var go in new[] { lbl.gameObject, Make<dfButton>(buttonName, shop.transform).gameObject })
		{
			// The label and the button both get the script, and each points at the same count
			// label.
			var s = go.AddComponent<WeaponShopBuyBullet>();
			s.numOfBullet = lbl;
			s.btnMoney = money;
			s.panelError = panelError;
			s.lblError = lblError;
		}
	}

	void Characters()
	{
		var p = Make("Panel Character", shop.transform);
		var c = p.AddComponent<ShopChooseCharacter>();
		c.chars = Enumerable.Range(0, 5).Select(i => Hidden("Char" + i, p.transform)).ToArray();
		c.lblName = Make<dfLabel>("Label Name", p.transform);
		c.lblSkill = Make<dfLabel>("Label Skill", p.transform);
		Make<dfButton>("Button Next", p.transform);
		Make<dfButton>("Button Prev", p.transform);
		// The unlock button sits under the shop rather than under the panel; ShopChooseCharacter
		// reaches it through buttonBuyChar.
		var buy = Make<dfButton>("Button Unlock", shop.transform).gameObject.AddComponent<BuyCharacterScript>();
		c.buttonBuyChar = buy.gameObject;
		buy.panelError = panelError;
		buy.money = money;
		buy.error = lblError;
	}

	GameObject Achievements()
	{
		var root = scope = Make("Achievement");
		Wire(root.AddComponent<AchievementLabel>(), root.transform);
		foreach (var (name, index) in new[] { ("BODYBAGGER", 0), ("CORPSEMAN", 1), ("NA", 15) })
		{
			var b = Make<dfButton>("Get Button " + name, root.transform);
			// Reward buttons start disabled; the tests expect the screen to enable only those
			// whose achievement is unlocked.
			b.IsEnabled = false;
			b.gameObject.AddComponent<AchievementReward>().indexReward = index;
		}
		return root;
	}

	[Fact]
	public void J10_LanguageSwitchRetextsOptions()
	{
		Boot();
		OpenOptions();
		// English is the starting language, so its button is the disabled one.
		Assert.False(lang.btnEnglish.IsEnabled);
		Assert.True(lang.btnVietNam.IsEnabled);
		Assert.Equal("MUSIC", lang.lblMusic.Text);
		Assert.Equal(1f, lang.music.Value);
		// VietNam clears both language flags and retexts every label and button, and the two
		// language buttons swap state.
		Click(lang.gameObject, "Button VietNam");
		Assert.False(Language.isEnglish);
		Assert.Equal(0, GameSetting.isEnglish);
		Assert.Equal(new[] { "NHẠC NỀN", "ÂM THANH", "ĐỘ NHẠY", "RUNG", "BẬT" },
			new[] { lang.lblMusic, lang.lblSound, lang.lblSens, lang.lblVibrate, lang.lblOnOff }.Select(l => l.Text));
		Assert.Equal(new[] { "G.THIỆU", "XONG", "GAME KHÁC" }, new[] { lang.btnAbout, lang.btnDone, lang.btnMore }.Select(b => b.Text));
		Assert.False(lang.btnVietNam.IsEnabled);
		Assert.True(lang.btnEnglish.IsEnabled);
		lang.OnClick1(lang.btnEnglish, null);
		Assert.True(Language.isEnglish);
		Assert.Equal(1, GameSetting.isEnglish);
		Assert.Equal("VIBRATE", lang.lblVibrate.Text);
		Assert.Equal("ON", lang.lblOnOff.Text);
		Assert.Equal("DONE", lang.btnDone.Text);
		Assert.False(lang.btnEnglish.IsEnabled);
	}

	[Fact]
	public void J11_VibrateToggleSwapsTextArrowsAndFlag()
	{
		Boot();
		OpenOptions();
		Assert.Equal("ON", vib.lbl.Text);
		Assert.False(vib.btnPrev.IsEnabled);
		Assert.Equal("unnext", vib.btnPrev.BackgroundSprite);
		Assert.Equal("next", vib.btnNext.BackgroundSprite);
		// Next turns vibration off: the label reads OFF, the static isVibrate flag clears and the
		// arrows swap enabled state and sprites.
		Click(vib.gameObject, "Button Next");
		Assert.Equal("OFF", vib.lbl.Text);
		Assert.False(ButtonTextChange.isVibrate);
		Assert.False(vib.btnNext.IsEnabled);
		Assert.True(vib.btnPrev.IsEnabled);
		Assert.Equal("unnext", vib.btnNext.DisabledSprite);
		Assert.Equal("next", vib.btnPrev.PressedSprite);
		vib.OnClick1(vib.btnPrev, null);
		Assert.Equal("ON", vib.lbl.Text);
		Assert.True(ButtonTextChange.isVibrate);
		Assert.True(vib.btnNext.IsEnabled);
		Assert.False(vib.btnPrev.IsEnabled);
		Assert.Equal(dfButton.ButtonState.Disabled, vib.btnPrev.State);
	}

	[Fact]
	public void J12_DoneSavesSettingsAndReturnsToTheOpeningScene()
	{
		Boot();
		OpenOptions();
		opt.musicPrgs.Value = 0.25f;
		opt.soundPrgs.Value = 0.5f;
		opt.sensPrgs.Value = 1.5f;
		Click(lang.gameObject, "Button VietNam");
		Click(vib.gameObject, "Button Next");
		Click(opt.gameObject, "Button Done");
		// Only the opening scene is loaded; no fade to ChooseMap starts beside it.
		Assert.Null(Object.FindObjectOfType<AutoFade>());
		// The music value reaches the camera's AudioSource at once, before any frame passes.
		Assert.Equal(0.25f, cam.volume);
		Host.Frames(60);
		// After 60 frames the active scene is WeaponShop, the scene Options was opened from.
		Assert.Equal("WeaponShop", SceneManager.GetActiveScene().name);
		Assert.Null(Object.FindObjectOfType<AutoFade>());
		Restart();
		Boot();
		// A fresh Boot reads back every setting changed above: both flags at 0 and the three
		// slider values.
		Assert.Equal((0, 0, 0.25f, 0.5f, 1.5f), (GameSetting.isEnglish, GameSetting.vibrate, GameSetting.musicVol, GameSetting.soundVol, GameSetting.sens));
		Assert.False(Language.isEnglish);
		// Language strings are reloaded in the saved language.
		Assert.Equal("VŨ KHÍ", Language.WEAPONS);
	}

	[Fact]
	public void J13_PrimaryGunBoughtThenEquipped()
	{
		Boot();
		// Six maps at 3 stars give the 18 shown; lockMission 4 is the level that appears in the
		// analytics line.
		UserProfile.lockMission = 4;
		for (int i = 0; i < 6; i++) UserProfile.mapStars[i] = 3;
		Open("WeaponShop", () => { Gun<WeaponShopButtonPriGunClick>("Button Equiq AK47", 1, 2000); Gun<WeaponShopButtonPriGunClick>("Button Equiq MP5", 7, 0); });
		Assert.Equal("18", L("Label CurrentStar").Text);
		// MP5 (index 7, price 0) is the starting gun, so its marker shows and its button is
		// disabled.
		Assert.True(Obj("Equip Button Equiq MP5").activeSelf);
		Assert.False(B("Button Equiq MP5").IsEnabled);
		// The first click buys for 2000: 500000 - 2000 = 498000, shown with dot separators as
		// 498.000, along with 30 and 90 rounds; the gun is not yet equipped.
		Click(shop, "Button Equiq AK47");
		Assert.Equal(498000, UserProfile.coin);
		Assert.Equal("498.000", money.Text);
		Assert.Equal((1, 30, 90), (UserProfile.playerPrigun[1], UserProfile.playerPrigunAmmo[1], UserProfile.playerPrigunAmmoSec[1]));
		Assert.Equal("EQUIP", B("Button Equiq AK47").Text);
		Assert.Contains("Level: 4 - Buy AK47", GoogleAnalytics.Logged);
		Assert.Equal(7, UserProfile.currentPrigun);
		// A second click on the owned gun equips it, moving the marker and the visible model from
		// index 7 to index 1.
		Click(shop, "Button Equiq AK47");
		Host.Frame();
		Assert.Equal(1, UserProfile.currentPrigun);
		Assert.True(Obj("Equip Button Equiq AK47").activeSelf);
		Assert.False(Obj("Equip Button Equiq MP5").activeSelf);
		Assert.True(B("Button Equiq MP5").IsEnabled);
		Assert.True(Obj("Pri1").activeSelf);
		Assert.False(Obj("Pri7").activeSelf);
		Restart();
		UserProfile.Load();
		Assert.Equal((498000, 1, 1, 90), (UserProfile.coin, UserProfile.playerPrigun[1], UserProfile.currentPrigun, UserProfile.playerPrigunAmmoSec[1]));
	}

	[Fact]
	public void J14_SidearmBoughtThenEquipped()
	{
		Boot();
		// 18 stars on the first map alone are enough for the DESERTEAGLE.
		UserProfile.mapStars[0] = 18;
		Open("WeaponShop", () => { Gun<WeaponShopButtonSubGunClick>("Button Equiq DESERTEAGLE", 0, 1500); Gun<WeaponShopButtonSubGunClick>("Button Equiq GLOCK18", 2, 0); });
		Assert.True(Obj("Equip Button Equiq GLOCK18").activeSelf);
		// 500000 - 1500 = 498500, with 7 and 35 rounds; as with primaries, equipping takes a
		// second click.
		Click(shop, "Button Equiq DESERTEAGLE");
		Assert.Equal("498.500", money.Text);
		Assert.Equal((1, 7, 35), (UserProfile.playerSubgun[0], UserProfile.playerSubgunAmmo[0], UserProfile.playerSubgunAmmoSec[0]));
		Assert.Contains("Level: 0 - Buy DE", GoogleAnalytics.Logged);
		Assert.Equal(2, UserProfile.currentSubgun);
		Click(shop, "Button Equiq DESERTEAGLE");
		Host.Frame();
		Assert.Equal(0, UserProfile.currentSubgun);
		Assert.False(Obj("Equip Button Equiq GLOCK18").activeSelf);
		Assert.True(Obj("Sub0").activeSelf);
		Assert.False(Obj("Sub2").activeSelf);
		Restart();
		UserProfile.Load();
		Assert.Equal((498500, 1, 0), (UserProfile.coin, UserProfile.playerSubgun[0], UserProfile.currentSubgun));
	}

	[Fact]
	public void J15_GearBoughtOnceAndSpecialWeaponChosen()
	{
		Boot();
		// GRENADE (index 0) starts equipped, and FLASHBANG at price 0 already shows EQUIP.
		System.Action gear = () => { Gear("Button Equiq GRENADE", 0, 0); Gear("Button Equiq FLASHBANG", 1, 0); Gear("Button Buy KEVLAR", 3, 1500); };
		Open("WeaponShop", gear);
		Assert.True(Obj("Equip Button Equiq GRENADE").activeSelf);
		Assert.False(B("Button Equiq GRENADE").IsEnabled);
		Assert.Equal("EQUIP", B("Button Equiq FLASHBANG").Text);
		Click(shop, "Button Equiq FLASHBANG");
		// Kevlar costs 1500 (500000 leaves 498500); its buy button hides and its marker shows.
		Click(shop, "Button Buy KEVLAR");
		Host.Frame();
		Assert.Equal(1, UserProfile.currentSpecialWeapon);
		Assert.False(Obj("Equip Button Equiq GRENADE").activeSelf);
		Assert.True(B("Button Equiq GRENADE").IsEnabled);
		Assert.True(Obj("Equip Button Equiq FLASHBANG").activeSelf);
		Assert.Equal((1, 498500, "498.500"), (UserProfile.aogiap, UserProfile.coin, money.Text));
		Assert.False(Obj("Button Buy KEVLAR").activeSelf);
		Assert.True(Obj("Equip Button Buy KEVLAR").activeSelf);
		Restart();
		UserProfile.Load();
		// Rebuilt after the reload, the shop shows the same state, taken from UserProfile.
		Open("WeaponShop", gear);
		Assert.False(Obj("Button Buy KEVLAR").activeSelf);
		Assert.True(Obj("Equip Button Buy KEVLAR").activeSelf);
		Assert.True(Obj("Equip Button Equiq FLASHBANG").activeSelf);
		Assert.Equal(498500, UserProfile.coin);
	}

	[Fact]
	public void J16_AmmoAndGrenadesBoughtAndCounted()
	{
		Boot();
		UserProfile.playerPrigun[1] = 1;
		UserProfile.playerPrigunAmmoSec[1] = 90;
		Open("WeaponShop", () => { Ammo("Label NumberOfBullet AK", "Button Bullet AK47"); Ammo("Label NumberOfGRENADE", "Button Buy GRENADE"); });
		Assert.Equal("90", L("Label NumberOfBullet AK").Text);
		// Three grenades is the starting count.
		Assert.Equal("3", L("Label NumberOfGRENADE").Text);
		Click(shop, "Button Bullet AK47");
		Click(shop, "Button Buy GRENADE");
		Host.Frame();
		// 30 rounds (90 to 120) and one grenade (3 to 4) cost 3100 together: 500000 - 496900.
		Assert.Equal("120", L("Label NumberOfBullet AK").Text);
		Assert.Equal("4", L("Label NumberOfGRENADE").Text);
		Assert.Equal("496.900", money.Text);
		Assert.Contains("Level: 0 - Buy HE", GoogleAnalytics.Logged);
		Assert.False(panelError.activeSelf);
		Restart();
		UserProfile.Load();
		Assert.Equal((496900, 120, 4), (UserProfile.coin, UserProfile.playerPrigunAmmoSec[1], UserProfile.playerSpecialWeapons[0]));
	}

	[Fact]
	public void J17_CharactersBrowsedAndLockedOneBought()
	{
		Boot();
		Open("WeaponShop", Characters);
		Assert.True(Obj("Char0").activeSelf);
		Assert.Equal(("CS-141", "100 HP"), (L("Label Name").Text, L("Label Skill").Text));
		// The starting character is owned, so the unlock button stays hidden.
		Assert.False(Obj("Button Unlock").activeSelf);
		Click(shop, "Button Next");
		Host.Frame();
		Assert.False(Obj("Char0").activeSelf);
		Assert.True(Obj("Char1").activeSelf);
		Assert.Equal(("SWAT", "110 HP"), (L("Label Name").Text, L("Label Skill").Text));
		// Browsing to SWAT shows its price of 3000 but does not select it while it is locked.
		Assert.Equal("3000", B("Button Unlock").Text);
		Assert.Equal(0, UserProfile.currentChar);
		// 500000 - 3000 = 497000; the unlocked character becomes owned and selected.
		Click(shop, "Button Unlock");
		Assert.Equal((497000, 1, 1), (UserProfile.coin, UserProfile.playerChar[1], UserProfile.currentChar));
		Assert.False(Obj("Button Unlock").activeSelf);
		Assert.Equal("497.000", money.Text);
		Assert.Contains("Level: 0 - Buy SWAT", GoogleAnalytics.Logged);
		// Browsing between owned characters selects each in turn.
		Click(shop, "Button Prev");
		Assert.Equal(0, UserProfile.currentChar);
		Click(shop, "Button Next");
		Assert.Equal(1, UserProfile.currentChar);
		Restart();
		UserProfile.Load();
		Assert.Equal((497000, 1, 1), (UserProfile.coin, UserProfile.playerChar[1], UserProfile.currentChar));
	}

	[Fact]
	public void J18_ShopFrameTextsErrorPanelGunsAndBanner()
	{
		Boot();
		// currentPrigun 1 overrides the Pri7 that BuildShop left active, so Pri1 shows instead.
		UserProfile.currentPrigun = 1;
		Open("WeaponShop");
		Host.Frame();
		Assert.Contains("WeaponShop Screen", GoogleAnalytics.Logged);
		Assert.Equal(("WEAPONS", "YES", "NO", "WARNING!"), (B("btnWeapon").Text, B("Button Yes").Text, B("Button No").Text, L("lblErrTitle").Text));
		Assert.Equal("YOU DON'T HAVE ENOUGH MONEY.", lblError.Text);
		Assert.Equal("500.000", money.Text);
		Assert.True(Obj("Pri1").activeSelf);
		Assert.False(Obj("Pri7").activeSelf);
		Assert.True(Obj("Sub2").activeSelf);
		Assert.True(banner.activeSelf);
		UserProfile.coin = 1234567;
		// The money label follows UserProfile.coin on the next frame: 1234567 reads 1.234.567.
		Host.Frame();
		Assert.Equal("1.234.567", money.Text);
		SocialController.isShopClickYes = false;
		panelError.SetActive(true);
		Click(shop, "Button No");
		Assert.False(panelError.activeSelf);
		Assert.False(SocialController.isShopClickYes);
		panelError.SetActive(true);
		Click(shop, "Button Yes");
		Assert.False(panelError.activeSelf);
		Assert.True(SocialController.isShopClickYes);
	}

	[Fact]
	public void J19_AchievementsShownAndRewardClaimed()
	{
		Boot();
		UserProfile.kill_All = 30;
		UserProfile.kill_Bom_disable = 7;
		for (int i = 0; i < 9; i++) UserProfile.playerPrigun[i] = 1;
		for (int i = 0; i < 6; i++) UserProfile.playerSubgun[i] = 1;
		// 30 kills, 7 defused bombs, all 9 primaries and all 6 secondaries owned, and BODYBAGGER
		// already unlocked.
		UserProfile.playerAchievements[0] = 1;
		GameObject root = null;
		Host.LoadScene("Achievement", () => root = Achievements());
		Host.Frame();
		var a = root.GetComponent<AchievementLabel>();
		Assert.Equal("BODY BAGGER", a.lblBODYBAGGER_TITLE.Text);
		Assert.Equal(new Color32(255, 232, 73, 255), a.lblFIVESEVEN_TITLE.Color);
		// BODYBAGGER's text caps at 25/25 while its bar holds 30; owning every gun fills NA's
		// 15/15 and unlocks it on this screen.
		Assert.Equal(("25/25", "30/100", "5/5", "7/100", "15/15"), (a.lblNumberOfBODYBAGGER.Text, a.lblNumberOfCORPSEMAN.Text, a.lblNumberOfDEMONLITION.Text, a.lblNumberOfTHB.Text, a.lblNumberOfNA.Text));
		Assert.Equal((30f, 15f), (a.prgBODYBAGGER.Value, a.prgNA.Value));
		Assert.Equal(1, UserProfile.playerAchievements[15]);
		Assert.Contains("Achievement Screen", GoogleAnalytics.Logged);
		Assert.True(B("Get Button NA").IsEnabled);
		// CORPSEMAN stays disabled at 30 of 100 kills.
		Assert.False(B("Get Button CORPSEMAN").IsEnabled);
		Click(root, "Get Button BODYBAGGER");
		// The BODYBAGGER reward adds 100 and hides its button; after the reload its entry in
		// achievementsRewards reads 0.
		Assert.Equal(500100, UserProfile.coin);
		Assert.False(Obj("Get Button BODYBAGGER").activeSelf);
		Restart();
		UserProfile.Load();
		Assert.Equal((500100, 0, 1), (UserProfile.coin, UserProfile.achievementsRewards[0], UserProfile.playerAchievements[15]));
	}

	[Fact]
	public void SavedVibrateOffShownAndKeptByAnUntouchedDone()
	{
		Boot();
		OpenOptions();
		Click(vib.gameObject, "Button Next");
		Click(opt.gameObject, "Button Done");
		Host.Frame();
		Restart();
		Boot();
		OpenOptions();
		Assert.Equal("OFF", vib.lbl.Text);
		Assert.False(vib.btnNext.IsEnabled);
		Click(opt.gameObject, "Button Done");
		Host.Frame();
		Assert.Equal(0, GameSetting.vibrate);
		// The default of 1 in the lookup means the 0 proves the value was actually written.
		Assert.Equal(0, PlayerPrefs.GetInt("vibrate", 1));
	}

	[Fact]
	public void VietnameseStartEnablesOnlyTheEnglishButton()
	{
		Boot();
		GameSetting.isEnglish = 0;
		// Saved as Vietnamese before Restart, so the next Boot opens the options in Vietnamese.
		GameSetting.SaveAll();
		Restart();
		Boot();
		OpenOptions();
		Assert.True(lang.btnEnglish.IsEnabled);
		Assert.False(lang.btnVietNam.IsEnabled);
		Assert.Equal(("NHẠC NỀN", "BẬT", "XONG"), (lang.lblMusic.Text, lang.lblOnOff.Text, lang.btnDone.Text));
		Click(vib.gameObject, "Button Next");
		Assert.Equal("TẮT", vib.lbl.Text);
		lang.OnClick1(lang.btnEnglish, null);
		// Switching to English keeps the vibrate state and writes OFF, not ON.
		Assert.Equal("OFF", lang.lblOnOff.Text);
	}

	[Fact]
	public void OptionsDoneInALevelGoesBackToThePausePanel()
	{
		Boot();
		GameObject pause = null;
		// Options is built with a pause panel, hidden, as it would be inside a level.
		Host.LoadScene("Level1", () => { pause = Make("Panel Pause"); pause.SetActive(false); BuildOptions(pause); });
		Host.Frame();
		opt.musicPrgs.Value = 0.4f;
		// With a pause panel set, Done stays in Level1, hides the options and shows the pause
		// panel; the music value reaches the camera and the PlayerPrefs key musicVol.
		Click(opt.gameObject, "Button Done");
		Host.Frames(40);
		Assert.Equal("Level1", SceneManager.GetActiveScene().name);
		Assert.True(pause.activeSelf);
		Assert.False(opt.gameObject.activeSelf);
		Assert.Equal(0.4f, cam.volume);
		Assert.Equal(0.4f, PlayerPrefs.GetFloat("musicVol", 0f));
	}

	[Fact]
	public void GunBuyChecksMoneyBeforeStarsAndTakesExactAmounts()
	{
		Boot();
		// 18 stars in all is too few for the M4A1 (index 4) but enough for the AK47.
		for (int i = 0; i < 6; i++) UserProfile.mapStars[i] = 3;
		UserProfile.coin = 100;
		Open("WeaponShop", () => { Gun<WeaponShopButtonPriGunClick>("Button Equiq M4A1", 4, 3000); Gun<WeaponShopButtonPriGunClick>("Button Equiq AK47", 1, 3000); });
		// With 100 coins the money error shows first, ahead of the star check.
		Click(shop, "Button Equiq M4A1");
		Assert.True(panelError.activeSelf);
		Assert.Equal("YOU DON'T HAVE ENOUGH MONEY.", lblError.Text);
		Click(shop, "Button No");
		UserProfile.coin = 3000;
		// With exactly the 3000 price the star error shows and nothing is taken; the button still
		// reads BUY.
		Click(shop, "Button Equiq M4A1");
		Assert.Equal("YOU NEED MORE STAR TO UNLOCK THIS GUN.", lblError.Text);
		Assert.Equal((3000, 0), (UserProfile.coin, UserProfile.playerPrigun[4]));
		Assert.Equal("BUY", B("Button Equiq M4A1").Text);
		Click(shop, "Button No");
		// The AK47 at 3000 takes every coin, leaving 0 and a money label of "0".
		Click(shop, "Button Equiq AK47");
		Assert.False(panelError.activeSelf);
		Assert.Equal((0, 1, "0"), (UserProfile.coin, UserProfile.playerPrigun[1], money.Text));
	}

	[Fact]
	public void SidearmBuyFailsWithoutStarsOrCoinsAndKeepsBoth()
	{
		Boot();
		UserProfile.mapStars[0] = 23;
		Open("WeaponShop", () => Gun<WeaponShopButtonSubGunClick>("Button Equiq LASER", 4, 4000));
		// With the starting coins the star shortfall is reported; at 3999, one short of 4000, the
		// money error shows instead although the stars are still short, and nothing changes.
		Click(shop, "Button Equiq LASER");
		Assert.Equal("YOU NEED MORE STAR TO UNLOCK THIS GUN.", lblError.Text);
		Click(shop, "Button Yes");
		UserProfile.coin = 3999;
		Click(shop, "Button Equiq LASER");
		Assert.Equal("YOU DON'T HAVE ENOUGH MONEY.", lblError.Text);
		Assert.Equal((3999, 0, 2), (UserProfile.coin, UserProfile.playerSubgun[4], UserProfile.currentSubgun));
		Assert.Equal("3.999", money.Text);
	}

	[Fact]
	public void GearNeedsTheFullPrice()
	{
		Boot();
		UserProfile.coin = 2999;
		Open("WeaponShop", () => { Gear("Button Buy BACKPACK", 4, 3000); Gear("Button Buy JEEP", 5, 2999); });
		// 3000 against 2999 coins fails; the JEEP at 2999 then brings the balance to exactly 0.
		Click(shop, "Button Buy BACKPACK");
		Assert.True(panelError.activeSelf);
		Assert.Equal((0, 2999), (UserProfile.balo, UserProfile.coin));
		Assert.True(Obj("Button Buy BACKPACK").activeSelf);
		Click(shop, "Button Yes");
		Click(shop, "Button Buy JEEP");
		Assert.False(panelError.activeSelf);
		Assert.Equal((1, 0), (UserProfile.xejeep, UserProfile.coin));
		Assert.False(Obj("Button Buy JEEP").activeSelf);
	}

	[Fact]
	public void AmmoNeedsTheGunAndTheCoinsMoneyFirst()
	{
		Boot();
		Open("WeaponShop", () => { Ammo("Label NumberOfBullet M16", "Button Bullet M16"); Ammo("Label NumberOfFLASHBANG", "Button Buy FLASHBANG"); });
		// The M16 (gun index 5) is not owned, so its ammo is refused even with full coins; at 99
		// coins the money error shows instead, so money is checked first.
		Click(shop, "Button Bullet M16");
		Assert.True(panelError.activeSelf);
		Assert.StartsWith("YOU CAN NOT BUY BULLET", lblError.Text);
		Assert.Equal((500000, 0), (UserProfile.coin, UserProfile.playerPrigunAmmoSec[5]));
		Click(shop, "Button No");
		UserProfile.coin = 99;
		Click(shop, "Button Bullet M16");
		Assert.Equal("YOU DON'T HAVE ENOUGH MONEY.", lblError.Text);
		Click(shop, "Button No");
		// The flashbang is refused at 99 coins as well: its count stays 3.
		Click(shop, "Button Buy FLASHBANG");
		Host.Frame();
		Assert.True(panelError.activeSelf);
		Assert.Equal("3", L("Label NumberOfFLASHBANG").Text);
		Assert.Equal(99, UserProfile.coin);
	}

	[Fact]
	public void LockedCharacterStaysLockedWithoutCoinsAndBrowsingStopsAtTheEnds()
	{
		Boot();
		UserProfile.coin = 9999;
		Open("WeaponShop", Characters);
		// Prev on the first character stays on Char0; five Nexts stop at the last character, index
		// 4.
		Click(shop, "Button Prev");
		Assert.True(Obj("Char0").activeSelf);
		for (int i = 0; i < 5; i++) Click(shop, "Button Next");
		Host.Frame();
		Assert.Equal(4, ShopChooseCharacter.index);
		Assert.True(Obj("Char4").activeSelf);
		Assert.False(Obj("Char3").activeSelf);
		Assert.Equal(("GHOST", "10.000"), (L("Label Name").Text, B("Button Unlock").Text));
		// 9999 coins are one short of GHOST's 10000, so it stays locked and unselected.
		Click(shop, "Button Unlock");
		Assert.True(panelError.activeSelf);
		Assert.Equal((9999, 0, 0), (UserProfile.coin, UserProfile.playerChar[4], UserProfile.currentChar));
		Assert.True(Obj("Button Unlock").activeSelf);
	}

	[Fact]
	public void StoredRemoveAdsHidesTheBanner()
	{
		Boot();
		UserProfile.isFirstTime = 0;
		UserProfile.isRemoveAds = 1;
		// Both values are saved before Restart; after the next Boot the banner's script hides it
		// when the shop is built.
		UserProfile.SaveAll();
		Restart();
		Boot();
		Open("WeaponShop");
		Assert.False(banner.activeSelf);
	}

	[Fact]
	public void RewardPaysOnceAndOnlyWhenUnlocked()
	{
		Boot();
		UserProfile.playerAchievements[1] = 1;
		GameObject root = null;
		Host.LoadScene("Achievement", () => root = Achievements());
		Host.Frame();
		// NA is locked here, so its button stays disabled and clicking it pays nothing.
		Assert.False(B("Get Button NA").IsEnabled);
		Click(root, "Get Button NA");
		Click(root, "Get Button CORPSEMAN");
		Click(root, "Get Button CORPSEMAN");
		// Coins end 200 above the 500000 start after both CORPSEMAN clicks.
		Assert.Equal(500200, UserProfile.coin);
		root.SetActive(false);
		Restart();
		UserProfile.Load();
		Host.LoadScene("Achievement", () => root = Achievements());
		Host.Frame();
		// After the reload the claimed CORPSEMAN button is hidden and another click pays nothing;
		// the unclaimed BODYBAGGER entry still holds 100 in achievementsRewards.
		Assert.False(Obj("Get Button CORPSEMAN").activeSelf);
		Click(root, "Get Button CORPSEMAN");
		Assert.Equal((500200, 0, 100), (UserProfile.coin, UserProfile.achievementsRewards[1], UserProfile.achievementsRewards[0]));
	}
}
