/*
 * The player's settings, kept in PlayerPrefs under one key per field. Init seeds them on a first
 * run only, Load reads them back into the statics, and SaveAll writes every static and flushes.
 */
using UnityEngine;

public class GameSetting : MonoBehaviour {

	// 1 = English, 0 = Vietnamese.
	public static int isEnglish = 1;
	// 1 = vibrate on a hit, 0 = off.
	public static int vibrate = 1;
	// The Options progress-bar values; sens 1 moves the crosshair by the finger's drag.
	public static float musicVol = 1f;
	public static float soundVol = 1f;
	public static float sens = 1f;

	/// <summary>
	/// A missing "isEnglish" key marks the first run; only then are the defaults written.
	/// </summary>
	public static void Init(){
		if (PlayerPrefs.GetInt("isEnglish", -1) != -1)
			return;
		SaveAll();
	}

	public static void Load(){
		isEnglish = PlayerPrefs.GetInt("isEnglish", 1);
		vibrate = PlayerPrefs.GetInt("vibrate", 1);
		musicVol = PlayerPrefs.GetFloat("musicVol", 1f);
		soundVol = PlayerPrefs.GetFloat("soundVol", 1f);
		sens = PlayerPrefs.GetFloat("sens", 1f);
	}

	public static void SaveAll(){
		PlayerPrefs.SetInt("isEnglish", isEnglish);
		PlayerPrefs.SetInt("vibrate", vibrate);
		PlayerPrefs.SetFloat("musicVol", musicVol);
		PlayerPrefs.SetFloat("soundVol", soundVol);
		PlayerPrefs.SetFloat("sens", sens);
		PlayerPrefs.Save();
	}
}
