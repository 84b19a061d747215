/*
 * Stand-in for the third-party SecuredPlayerPrefs utility (encrypted PlayerPrefs). It keeps the
 * values in plain PlayerPrefs under the same keys; PlayerPrefs.Save flushes them. Only the
 * members that UserProfile calls are written.
 */
using UnityEngine;

public static class SecuredPlayerPrefs {

	// A missing key reads as 0.
	public static int GetInt(string key){
		return PlayerPrefs.GetInt(key, 0);
	}

	public static int GetInt(string key, int defaultValue){
		return PlayerPrefs.GetInt(key, defaultValue);
	}

	public static void SetInt(string key, int value){
		PlayerPrefs.SetInt(key, value);
	}
}
