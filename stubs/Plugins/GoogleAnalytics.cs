/*
 * Stand-in for the Google Analytics plug-in. LogScreen records each screen or event name in
 * Logged and in the log, and sends nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public static class GoogleAnalytics {
	public static List<string> Logged = new List<string>();

	public static void LogScreen(string title){
		Logged.Add(title);
		Debug.Log("GoogleAnalytics.LogScreen: " + title);
	}
}
