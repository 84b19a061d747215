/*
 * Helpers for the motion joystick screens: scene names, the registration-check address, the
 * screens' texts with their font sizes, show/hide, the e-mail check and touch set-up.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public class Util {
	// The scene that holds Manager_Motion.
	public static string motionid_scenename = "MotionID";
	// The scene that holds RootStartScript.
	public static string startgame_scenename = "Root";

	// Asks the motion-ID service (Manager_Motion's /pen/ base) whether this device is registered.
	public static string url_check {
		get { return "http://www.device-api.example/pen/check_udid.php?udid=" + SystemInfo.deviceUniqueIdentifier; }
	}

	private static Dictionary<string, string> texts;
	private static Dictionary<string, int> fontsizes;

	public static void makelocalizationlist(){
		texts = new Dictionary<string, string>();
		fontsizes = new Dictionary<string, int>();
		add("loading", "Loading...", 30);
		add("no_text", "", 30);
		add("no_internet_connect", "No internet connection.", 28);
		add("nojoystick", "No joystick for this device.", 28);
		add("searching", "Searching...", 30);
		add("guidetext1", "Attach the joystick to the screen as shown.", 26);
		add("guidetext2", "Then press Connect.", 26);
		add("bt_connect", "Connect", 32);
		add("bt_continue", "Continue", 32);
		add("bt_retry", "Retry", 32);
		add("locateid", "Enter your 8-character Motion ID.", 26);
		add("forgotid", "Forgot your Motion ID?", 24);
		add("enter", "Enter", 30);
		add("forgottitle", "Find Motion ID", 30);
		add("sendmotionidtext", "Your Motion ID will be sent to your e-mail.", 24);
		add("incaseforgot", "In case you forget your Motion ID,", 24);
		add("registeremail", "register your e-mail address.", 24);
		add("registereddevices", "Registered devices", 28);
		add("maximum", "At most 3 devices per Motion ID.", 24);
		add("replace", "Replace", 30);
		add("reached", "Device limit reached. Choose one to replace.", 24);
		add("need_internet_connection", "An internet connection is needed.", 28);
		add("retry", "Retry", 30);
		add("successregister", "Registration complete.", 30);
		add("invalid", "Invalid Motion ID.", 26);
		add("notregister", "This e-mail is not registered.", 26);
		add("toast_sendtoemail", "Your Motion ID was sent to your e-mail.", 26);
		add("noemail", "Enter a valid e-mail address.", 26);
		add("internettoast", "Check your internet connection.", 26);
	}

	private static void add(string key, string text, int fontsize){
		texts[key] = text;
		fontsizes[key] = fontsize;
	}

	// The list is made on first use too, since Manager_Motion sets its texts without making it.
	public static void settext_fontsize(Text text, string key){
		if (texts == null)
			makelocalizationlist();
		text.text = texts[key];
		text.fontSize = fontsizes[key];
	}

	public static void settext_fontsize(GameObject obj, string key){
		settext_fontsize(obj.GetComponent<Text>(), key);
	}

	public static void setactive(GameObject obj){
		obj.SetActive(true);
	}

	public static void setnonactive(GameObject obj){
		obj.SetActive(false);
	}

	public static bool IsEmail(string email){
		return email != null && Regex.IsMatch(email, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
	}

	// The form screen takes one finger at a time.
	public static void mobiletouch(){
		Input.multiTouchEnabled = false;
	}
}
