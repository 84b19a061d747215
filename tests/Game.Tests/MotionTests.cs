/*
 * Drives the motion-controller screens end to end: the SDK loader, the connect guide, the Motion
 * ID registration forms, the in-game stick indicator, the sensor bridge and the SDK test screen.
 * Each test builds its scene in code through a Host.LoadScene callback and fills the scripts'
 * empty UI fields with Wire. It then advances frames, or waits with Host.RunUntil, before
 * asserting. The loader's OnLoadSdk handler copies each event's code and message into the result
 * and message fields, which the tests read or wait on; -99 in result means no event has arrived
 * yet.
 */
using System;
using System.Linq;
using IxdaLix;
using UnityEngine;
using UnityEngine.Hosting;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MotionTests : GameTest
{
	MotionSdkLoader loader;
	/// <summary>
	/// Reset to -99 before a second load in the same test, or a wait on result would see the
	/// earlier event's code.
	/// </summary>
	int result = -99;
	string message;

	/// <summary>
	/// Appends the 32 hex digits of a new Guid to the prefix, so each call gives an id that no
	/// earlier call produced.
	/// </summary>
	static string Fresh() { return "udid-" + Guid.NewGuid().ToString("N"); }

	static string Scene() { return SceneManager.GetActiveScene().name; }

	// Fills a script's unset UI fields with objects of their own, as the scene's inspector would.
	static void Wire(MonoBehaviour b, params string[] inactive)
	{
		// GetFields returns the public fields, and the null test compares references, so fields
		// that are already set are kept; only the field types handled below are filled and any
		// other type is skipped.
		foreach (var f in b.GetType().GetFields().Where(f => f.GetValue(b) == null))
			if (f.FieldType == typeof(GameObject))
			{
				// A GameObject field gets a child carrying a Text, active unless its name is
				// passed in inactive, so a test can start with a button or panel hidden.
				var go = Make(f.Name, b.transform);
				go.AddComponent<Text>();
				go.SetActive(!inactive.Contains(f.Name));
				f.SetValue(b, go);
			}
			else if (f.FieldType == typeof(Text) || f.FieldType == typeof(Image) || f.FieldType == typeof(InputField))
				f.SetValue(b, Make(f.Name, b.transform).AddComponent(f.FieldType));
			else if (f.FieldType == typeof(Sprite))
				f.SetValue(b, new Sprite { name = f.Name });
	}

	void Loader()
	{
		loader = Make<MotionSdkLoader>("MotionSdkLoader");
		// Every OnLoadSdk event is cast to SdkLoadEventArgs; any other args type would throw
		// InvalidCastException inside the handler.
		loader.OnLoadSdk += (s, e) => { result = ((SdkLoadEventArgs)e).ResultCode; message = ((SdkLoadEventArgs)e).Message; };
	}

	MPGuideManager Guide()
	{
		MPGuideManager g = null;
		Host.LoadScene("SyriRaConnectGuide", () =>
		{
			Loader();
			g = Make<MPGuideManager>("Guide");
			g.m_motionSdk = loader;
			// continue_bt and internet_retry_bt start hidden; the J35 tests expect the guide
			// itself to show whichever one its registration check calls for.
			Wire(g, "continue_bt", "internet_retry_bt");
		});
		Host.Frame();
		return g;
	}

	Manager_Motion Motion()
	{
		Manager_Motion m = null;
		Host.LoadScene("MotionID", () =>
		{
			m = Make<Manager_Motion>("Motion");
			// Root is the scene the registration test expects to end on once the e-mail step
			// succeeds.
			m.nextscene = "Root";
			Wire(m, "obj_RegisterEmail", "obj_ForgotId", "obj_ConnectInternet", "obj_RemoveDevice", "Toast", "closebt", "successregisteremail_object");
			// The six device-list texts sit under obj_RemoveDevice with these names so the full-id
			// test can reach them through transform.Find.
			foreach (string n in new[] { "Name01", "Date01", "Name02", "Date02", "Name03", "Date03" })
				Make<Text>("Text_Device" + n, m.obj_RemoveDevice.transform);
		});
		Host.Frame();
		return m;
	}

	GameManager SdkScreen(bool sensor)
	{
		GameManager g = null;
		Host.LoadScene("SdkTest", () =>
		{
			Loader();
			// Only the success test asks for the sensor objects; the failure test builds the
			// screen without them.
			if (sensor) { Make<AndroidSensor>("Sensor"); Make<MotionSdkManager>("Sdk"); }
			g = Make<GameManager>("GameManager");
			Wire(g);
		});
		Host.Frame();
		return g;
	}

	static bool Registered()
	{
		// Reads the body returned for Util.url_check and looks for the quoted ok token; the J36
		// tests check it before and after a registration.
		return new WWW(Util.url_check).text.Contains("\"ok\"");
	}

	[Fact]
	public void J34_LoadsOnlineCachesAndLoadsOfflineFromCache()
	{
		WebServices.Map();
		Host.LoadScene("Game", Loader);
		loader.LoadSdk(MotionSdkLib.SDKTYPE_SYRIRA);
		// Waits for the first OnLoadSdk event, since -99 means none has arrived yet.
		Assert.True(Host.RunUntil(() => result != -99, 5));
		Assert.Equal(MotionSdkLoader.SUCCESS, result);
		Assert.Equal("", message);
		// The online load stores its data under MotionSdkData4, which the offline load below
		// depends on.
		Assert.Equal("31.5,-12.25,44.0,1.02,0.98,0.08", PlayerPrefs.GetString("MotionSdkData4"));
		PlayerPrefs.Save();
		Restart();
		Host.Reachability = NetworkReachability.NotReachable;
		result = -99;
		Host.LoadScene("Game", Loader);
		loader.LoadSdk(MotionSdkLib.SDKTYPE_SYRIRA);
		// Offline, the test expects the loader to answer from the cached data at once: the result
		// is read with no wait and no frame.
		Assert.Equal(MotionSdkLoader.SUCCESS, result);
		Assert.True(MotionSdkLoader.IsScuccess());
	}

	[Fact]
	public void J35_GuideChecksRegistrationPromptsAndConnectsToTheGame()
	{
		WebServices.Map();
		// With this fixed id the test expects the guide to record 1 in Joystick_Register and offer
		// Connect.
		Host.DeviceUniqueIdentifier = "udid-mail-0001";
		var g = Guide();
		Assert.Equal(1, PlayerPrefs.GetInt(Pref.Joystick_Register));
		Assert.Equal("Connect", g.connectbttext.text);
		Assert.True(g.m_btnConnect.activeSelf);
		Assert.Equal("", g.m_status.text);
		Assert.False(g.continue_bt.activeSelf || g.internet_retry_bt.activeSelf || g.m_imageNetwork.activeSelf);
		Host.Frame();
		Assert.True(g.m_guideLandscapeLeft.activeSelf);
		Assert.True(g.text1.activeSelf);
		// The two guide texts alternate: text2 replaces text1 after 150 frames, and text1 returns
		// after another 152.
		Host.Frames(150);
		Assert.True(g.text2.activeSelf);
		Assert.False(g.text1.activeSelf);
		Host.Frames(152);
		Assert.True(g.text1.activeSelf);
		// Turning to portrait swaps in the portrait guide after one frame.
		UnityEngine.Screen.orientation = ScreenOrientation.Portrait;
		Host.Frame();
		Assert.True(g.m_guidePortrait.activeSelf);
		Assert.False(g.m_guideLandscapeLeft.activeSelf);
		// A registered device connects straight to Root.
		g.OnClickConnect();
		Host.Frame();
		Assert.Equal("Root", Scene());
	}

	[Fact]
	public void J35_UnregisteredUnsupportedDeviceOffersContinueAndConnectGoesToMotionId()
	{
		WebServices.Map();
		// Preset to 1 so the test shows the guide overwriting a stored flag with 0 for an
		// unregistered device.
		PlayerPrefs.SetInt(Pref.Joystick_Register, 1);
		Host.DeviceUniqueIdentifier = Fresh();
		Host.DeviceModel = "Nope Phone 2";
		var g = Guide();
		Assert.Equal(0, PlayerPrefs.GetInt(Pref.Joystick_Register));
		Assert.Equal("No joystick for this device.", g.m_status.text);
		// The message comes from the loader's event handler, not from the guide.
		Assert.StartsWith("404", message);
		Assert.True(g.continue_bt.activeSelf);
		Assert.False(g.m_btnConnect.activeSelf || g.internet_retry_bt.activeSelf);
		// Unregistered, Connect leads to MotionID instead of Root.
		g.OnClickConnect();
		Host.Frame();
		Assert.Equal("MotionID", Scene());
		// A later load, once the guide scene has gone, leaves the guide's prompt alone.
		Host.DeviceModel = "Stand-in Device";
		g.m_motionSdk.LoadSdk(MotionSdkLib.SDKTYPE_SYRIRA);
		Assert.True(Host.RunUntil(MotionSdkLoader.IsScuccess, 5));
		Assert.False(g.m_btnConnect.activeSelf || g.text1.activeSelf);
	}

	[Fact]
	public void J35_OfflineShowsRetryAndRetryOnlineLoads()
	{
		WebServices.Map();
		Host.DeviceUniqueIdentifier = Fresh();
		Host.Reachability = NetworkReachability.NotReachable;
		var g = Guide();
		Assert.Equal("No internet connection.", g.m_status.text);
		// The offline registration check fails without an answer; it throws nothing and the stored value stays.
		Assert.Empty(Host.Errors);
		Assert.True(g.m_imageNetwork.activeSelf && g.internet_retry_bt.activeSelf);
		Assert.False(g.m_btnConnect.activeSelf);
		Host.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		// retry_internet shows Searching and hides the network image at once; the retry button
		// stays for at least 10 frames and goes only once the connect button appears, within 30.
		g.retry_internet();
		Assert.Equal("Searching...", g.m_status.text);
		Assert.False(g.m_imageNetwork.activeSelf);
		Host.Frames(10);
		Assert.True(g.internet_retry_bt.activeSelf);
		Assert.True(Host.RunUntil(() => g.m_btnConnect.activeSelf, 30));
		Assert.False(g.internet_retry_bt.activeSelf);
		Assert.Equal("", g.m_status.text);
	}

	[Fact]
	public void J36_MotionIdRegistersTheDeviceAndTheEmail()
	{
		WebServices.Map();
		Host.DeviceUniqueIdentifier = Fresh();
		var m = Motion();
		Assert.Equal("Enter your 8-character Motion ID.", m.locatetext.text);
		Assert.Equal(26, m.locatetext.fontSize);
		m.inputid_inputfield.text = "AB12CD34";
		// AB12CD34 passes the 8-character rule, so the form hides and clears the id input and
		// opens the e-mail step.
		m.enter_in_inputId();
		Assert.True(Host.RunUntil(() => m.obj_RegisterEmail.activeSelf, 5));
		Assert.False(m.obj_InputId.activeSelf);
		Assert.Equal("", m.inputid_inputfield.text);
		Assert.True(Registered());
		// The service already reports the device as registered, but Joystick_Register stays 0
		// until the e-mail step completes.
		Assert.Equal(0, PlayerPrefs.GetInt(Pref.Joystick_Register));
		m.register_inputfield.text = "me.example.com";
		// An address without @ is rejected before any request: the toast is checked with no frame
		// passing.
		m.enter_in_registerEmail();
		Assert.Equal("Enter a valid e-mail address.", m.toasttext.text);
		m.register_inputfield.text = "me@example.com";
		m.enter_in_registerEmail();
		Assert.True(Host.RunUntil(() => m.successregisteremail_object.activeSelf, 5));
		// getForgot_Sentence builds a request for the address, and the service answers ok once the
		// e-mail has been registered.
		Assert.Contains("\"ok\"", new WWW(m.getForgot_Sentence("me@example.com")).text);
		Assert.Equal(1, PlayerPrefs.GetInt(Pref.Joystick_Register));
		// nextscene, set to Root in Motion, is where the form goes after success, within 150
		// frames.
		Assert.True(Host.RunUntil(() => Scene() == "Root", 150));
	}

	[Fact]
	public void J36_FullIdListsItsDevicesAndReplacingOneRegistersThisDevice()
	{
		WebServices.Map();
		Host.DeviceUniqueIdentifier = Fresh();
		var m = Motion();
		m.inputid_inputfield.text = "FULL0003";
		// The test expects FULL0003 to open the device list rather than register the device.
		m.enter_in_inputId();
		Assert.True(Host.RunUntil(() => m.obj_RemoveDevice.activeSelf, 5));
		Assert.True(m.closebt.activeSelf);
		Assert.False(m.obj_InputId.activeSelf);
		Text T(string n) { return m.obj_RemoveDevice.transform.Find("Text_Device" + n).GetComponent<Text>(); }
		Assert.Equal("ZV Phone 7", T("Name01").text);
		Assert.Equal("2024-01-10", T("Date01").text);
		Assert.All(new[] { "Name02", "Name03", "Date02", "Date03" }, n => Assert.NotEmpty(T(n).text));
		Assert.False(Registered());
		// clickremovebt(2) marks the second row yellow and sets the first row white.
		m.clickremovebt(2);
		Assert.Equal("removedevice_yellowbt_image", m.List02_image.sprite.name);
		Assert.Equal("removedevice_whitebt_image", m.List01_image.sprite.name);
		// replacebt registers this device and moves on to the e-mail step within 3 frames.
		m.replacebt();
		Host.Frames(3);
		Assert.True(m.obj_RegisterEmail.activeSelf);
		Assert.False(m.obj_RemoveDevice.activeSelf || m.closebt.activeSelf);
		Assert.True(Registered());
	}

	[Fact]
	public void J36_ForgottenIdIsMailedOnlyForAKnownEmailAndBackClosesTheForm()
	{
		WebServices.Map();
		// On Android the Escape key acts as back; the final check confirms that it closed the form
		// without quitting.
		Host.Platform = RuntimePlatform.Android;
		var m = Motion();
		m.forgotId_to_InputId();
		Assert.True(m.obj_ForgotId.activeSelf && m.closebt.activeSelf);
		Assert.False(m.obj_InputId.activeSelf);
		m.forgot_inputfield.text = "nobody@example.com";
		// An unknown address gets its toast two frames later, after the reply, and the form stays
		// open.
		m.enter_in_ForgotId();
		Host.Frames(2);
		Assert.Equal("This e-mail is not registered.", m.toasttext.text);
		Assert.True(m.obj_ForgotId.activeSelf);
		m.forgot_inputfield.text = "not-a-mail";
		// A malformed address is toasted at once, before any request.
		m.enter_in_ForgotId();
		Assert.Equal("Enter a valid e-mail address.", m.toasttext.text);
		Host.KeyUp(KeyCode.Escape);
		Host.Frame();
		Assert.True(m.obj_InputId.activeSelf);
		Assert.False(m.obj_ForgotId.activeSelf || m.closebt.activeSelf);
		m.forgotId_to_InputId();
		m.forgot_inputfield.text = "Player@Example.com";
		m.enter_in_ForgotId();
		Host.Frames(2);
		Assert.Equal("Your Motion ID was sent to your e-mail.", m.toasttext.text);
		Assert.True(m.obj_InputId.activeSelf);
		Assert.False(m.obj_ForgotId.activeSelf || Host.Quit);
	}

	[Fact]
	public void J36_WrongOrUnknownIdsToastAndOfflineShowsTheInternetPanel()
	{
		WebServices.Map();
		var m = Motion();
		m.inputid_inputfield.text = "AB12CD3";
		// Seven characters fail the length rule locally; the toast then hides itself within 150
		// frames.
		m.enter_in_inputId();
		Assert.Equal("Invalid Motion ID.", m.toasttext.text);
		Assert.True(m.Toast.activeSelf);
		Assert.True(Host.RunUntil(() => !m.Toast.activeSelf, 150));
		m.inputid_inputfield.text = "ZZZZ9999";
		// Eight characters pass locally, so the same text arrives two frames later, from the
		// service's answer.
		m.enter_in_inputId();
		Host.Frames(2);
		Assert.True(m.Toast.activeSelf);
		Assert.Equal("Invalid Motion ID.", m.toasttext.text);
		Assert.True(m.obj_InputId.activeSelf);
		Host.Reachability = NetworkReachability.NotReachable;
		m.inputid_inputfield.text = "AB12CD34";
		// Offline, entering an id opens the internet panel at once; retry_bt toasts while still
		// offline and closes the panel once the device is online.
		m.enter_in_inputId();
		Assert.True(m.obj_ConnectInternet.activeSelf);
		Assert.Equal("An internet connection is needed.", m.needinternetconnect_text.text);
		m.retry_bt();
		Assert.Equal("Check your internet connection.", m.toasttext.text);
		Assert.True(m.obj_ConnectInternet.activeSelf);
		Host.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		m.retry_bt();
		Assert.False(m.obj_ConnectInternet.activeSelf);
		// A request that fails although the phone is online shows the internet panel too.
		Host.HostMap.Remove("www.device-api.example");
		m.inputid_inputfield.text = "AB12CD34";
		m.enter_in_inputId();
		Host.Frames(2);
		Assert.True(m.obj_ConnectInternet.activeSelf);
	}

	[Fact]
	public void J37_StickMovesCrosshairFasterMovesPlayerAndHintCycles()
	{
		WebServices.Map();
		SyriRaIndicator ind = null;
		PlayerMove player = null;
		AnimateJoystick hint = null;
		Host.LoadScene("Game", () =>
		{
			Loader();
			var chs = Make<CrosshairScript>("Crosshair");
			// With the crosshair script disabled, any later change to touchpos has to come through
			// other scripts.
			chs.enabled = false;
			chs.mainCam = Make<Camera>("Main Camera");
			chs.zoomCam = Make<Camera>("ZoomCamera");
			// Both positions start at (400, 240), the base of the step comparisons below.
			chs.touchpos = chs.tempFirePos = new Vector2(400f, 240f);
			ind = Make<SyriRaIndicator>("Indicator");
			ind.chs = chs;
			ind.m_stickBall = Make("StickBall", ind.transform);
			player = Make<PlayerMove>("Player");
			hint = Make<AnimateJoystick>("Hint");
			hint.gameObject.AddComponent<RectTransform>();
			hint.gameObject.AddComponent<Image>();
			hint.direction = ScreenOrientation.Portrait;
		});
		loader.LoadSdk(MotionSdkLib.SDKTYPE_SYRIRA);
		Assert.True(Host.RunUntil(MotionSdkLoader.IsScuccess, 5));
		var chsr = ind.chs;
		Vector3 look = chsr.zoomCam.transform.forward;
		Host.SetAxis("Horizontal", 1f);
		Host.Frame();
		float x1 = chsr.touchpos.x;
		Host.Frame();
		float x2 = chsr.touchpos.x;
		Host.Frame();
		// With the stick held right for three frames, each step in x must be larger than the one
		// before, so the crosshair speeds up; y stays at 240 and tempFirePos follows touchpos.
		Assert.True(x2 - x1 > x1 - 400f && chsr.touchpos.x - x2 > x2 - x1);
		Assert.Equal(chsr.touchpos.x, chsr.tempFirePos.x);
		Assert.Equal(240f, chsr.touchpos.y);
		Assert.NotEqual(look, chsr.zoomCam.transform.forward);
		// The stick ball sits 30 units out along the held axis and returns to zero when the stick
		// is released.
		Assert.Equal(new Vector3(30, 0, 0), ind.m_stickBall.transform.localPosition);
		Assert.Equal(0.06f, player.transform.position.x, 4);
		Host.SetAxis("Horizontal", 0f);
		Host.SetAxis("Vertical", -1f);
		Host.Frame();
		Assert.True(chsr.touchpos.y < 240f - 1f);
		Assert.Equal(new Vector3(0, -30, 0), ind.m_stickBall.transform.localPosition);
		Host.SetAxis("Vertical", 0f);
		Host.Frame();
		Assert.Equal(1f, ind.movespeed);
		Assert.Equal(Vector3.zero, ind.m_stickBall.transform.localPosition);
		var rect = hint.GetComponent<RectTransform>();
		// The hint starts invisible, fades in within 110 frames starting from y -2, rises above 3,
		// then fades out within 60 frames.
		Assert.Equal(0f, hint.GetComponent<Image>().color.a);
		Assert.True(Host.RunUntil(() => hint.GetComponent<Image>().color.a > 0, 110));
		Assert.Equal(-2f, rect.anchoredPosition.y);
		Assert.True(Host.RunUntil(() => rect.anchoredPosition.y > 3f, 110));
		Assert.True(Host.RunUntil(() => hint.GetComponent<Image>().color.a == 0, 60));
	}

	[Fact]
	public void J38_SensorReadingsReachTheSdkAndConnectCalibrates()
	{
		WebServices.Map();
		Host.Platform = RuntimePlatform.Android;
		// This reading (10, 20, 30) is what the later Reconnect takes as its baseline.
		Host.SetMagnetic(0, 10f, 20f, 30f);
		MotionSdkManager sdk = null;
		Host.LoadScene("Game", () => { Loader(); Make<AndroidSensor>("Sensor"); sdk = Make<MotionSdkManager>("Sdk"); });
		Host.Frame();
		// Loading the scene alone leaves the sensor off; StartSdk turns it on.
		Assert.False(Host.SensorActive);
		loader.LoadSdk(MotionSdkLib.SDKTYPE_SYRIRA);
		Assert.True(Host.RunUntil(MotionSdkLoader.IsScuccess, 5));
		MotionSdkManager.StartSdk();
		Assert.True(Host.SensorActive);
		Host.Frames(2);
		// Reconnect takes the current reading as the baseline, so on the next frame both axes read
		// 0.
		sdk.Reconnect();
		Assert.Equal(10f, MotionSdkLib.GetBaselineX());
		Assert.Equal(30f, MotionSdkLib.GetBaselineZ());
		Host.Frame();
		Assert.Equal(0f, MotionSdkLib.GetAxisX());
		Assert.Equal(0f, MotionSdkLib.GetAxisY());
		// x 110 is 100 above the baseline and y is 6.3 below it: raw X is 100 / 31.5 ≈ 3.17, which
		// GetAxisX caps at 1, and Y is -6.3 / 31.5 = -0.2.
		Host.SetMagnetic(0, 110f, 20f - 6.3f, 30f);
		Host.Frames(2);
		Assert.Equal(1f, MotionSdkLib.GetAxisX());
		Assert.Equal(100f / 31.5f, MotionSdkLib.GetAxisRawX(), 4);
		Assert.Equal(-0.2f, MotionSdkLib.GetAxisY(), 4);
		// After StopSdk the axis keeps its last value while the reading returns to the baseline;
		// after a restart it reads 0 again within two frames.
		MotionSdkManager.StopSdk();
		Assert.False(Host.SensorActive);
		Host.SetMagnetic(0, 10f, 20f, 30f);
		Host.Frames(2);
		Assert.Equal(1f, MotionSdkLib.GetAxisX());
		MotionSdkManager.StartSdk();
		Assert.True(Host.SensorActive);
		Host.Frames(2);
		Assert.Equal(0f, MotionSdkLib.GetAxisX());
		// Leaving the scene switches the sensor off.
		Host.LoadScene("Next");
		Assert.False(Host.SensorActive);
	}

	[Fact]
	public void J39_SdkTestScreenLoadsBothTypesAndShowsStatus()
	{
		WebServices.Map();
		Host.Platform = RuntimePlatform.Android;
		var g = SdkScreen(true);
		g.OnClickTypeSyriRa();
		Assert.True(Host.RunUntil(() => g.m_status1.text == "Sdk Load Success", 5));
		Assert.True(Host.SensorActive);
		Assert.Equal("SDK Type : SyriRa", g.m_status5.text);
		Host.SetMagnetic(0, 10.25f, 20f, 30f);
		Host.Frame();
		// The baseline is taken at x 10.25, so the later x of 26 gives (26 - 10.25) / 31.5 = 0.5
		// on X.
		UnityEngine.Object.FindObjectOfType<MotionSdkManager>().Reconnect();
		Host.SetMagnetic(0, 26f, 20f, 30f);
		Host.Frames(2);
		// The sensor line rounds to one decimal, while the baseline line prints 10.25 in full and
		// drops the decimals from whole numbers.
		Assert.Equal("Sensor: (26.0, 20.0, 30.0)", g.m_status3.text);
		Assert.Equal("Baseline : 10.25, 20, 30", g.m_status4.text);
		Assert.Equal("Joystick : 0.5, 0          0.5, 0", g.m_status2.text);
		// The expected positions fit x = 640 + 300 × axis around the centre (640, 360): an axis of
		// 0.5 gives 790.
		Assert.Equal(new Vector3(790f, 360f, 0f), g.m_pointView.transform.position);
		Assert.Equal(new Vector3(640f, 360f, 0f), g.m_pointViewCenter.transform.position);
		g.OnClickTypeMotionVr();
		Assert.True(Host.RunUntil(() => g.m_status5.text.StartsWith("SDK Type : MotionVR"), 5));
		Host.Frames(2);
		// The MotionVR label adds the screen side: Left first, then Right after turning to
		// LandscapeRight.
		Assert.Equal("SDK Type : MotionVR(Left)", g.m_status5.text);
		UnityEngine.Screen.orientation = ScreenOrientation.LandscapeRight;
		Host.Frames(2);
		Assert.Equal("SDK Type : MotionVR(Right)", g.m_status5.text);
		g.OnClickChangeScene2();
		Host.Frame();
		Assert.Equal("Main 2", Scene());
	}

	[Fact]
	public void J39_LoadFailuresShowTheReasonInTheEditor()
	{
		WebServices.Map();
		Host.DeviceModel = "Nope Phone 3";
		var g = SdkScreen(false);
		g.OnClickTypeSyriRa();
		Assert.True(Host.RunUntil(() => g.m_status1.text != "", 5));
		// The loader's failure message names the unsupported model.
		Assert.Equal("This device is not supported : Nope Phone 3", g.m_status1.text);
		Host.Reachability = NetworkReachability.NotReachable;
		g.OnClickTypeMotionVr();
		// Offline, the MotionVR load reports at once, with no wait.
		Assert.Equal("No internet connection", g.m_status1.text);
		Host.Frame();
		Assert.StartsWith("SDK Type : MotionVR(", g.m_status5.text);
		Assert.Equal("", g.m_status4.text);
		Host.SetAxis("Horizontal", -1f);
		Host.Frame();
		// A horizontal axis of -1 moves the point to 640 - 300 = 340 even though both loads
		// failed.
		Assert.Equal(new Vector3(340f, 360f, 0f), g.m_pointView.transform.position);
		// The loader outlives the screen, as the guide keeps it; a later load reaches only the screen that is open.
		UnityEngine.Object.DontDestroyOnLoad(loader);
		GameManager next = null;
		// BuildScene supplies the GameManager of the Main scene that OnClickChangeScene1 loads.
		Host.BuildScene = n => { next = Make<GameManager>("GameManager"); Wire(next); };
		g.OnClickChangeScene1();
		Host.Frame();
		Assert.Equal("Main", Scene());
		Host.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Host.DeviceModel = "Stand-in Device";
		next.OnClickTypeSyriRa();
		Assert.True(Host.RunUntil(() => next.m_status1.text == "Sdk Load Success", 5));
		Assert.Equal("No internet connection", g.m_status1.text);
	}
}
