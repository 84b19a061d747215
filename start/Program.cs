/*
 * The start: does Unity's part for the game's first scene. It makes the object with
 * RootStartScript, runs frames until ChooseMap is the active scene, and prints what the start
 * produced. The PlayerPrefs file is the first argument (default playerprefs.json).
 */
using System;
using UnityEngine;
using UnityEngine.Hosting;
using UnityEngine.SceneManagement;

public static class Program
{
	public static int Main(string[] args)
	{
		if (args.Length > 0) Host.PlayerPrefsPath = args[0];
		Host.LoadScene("Root", () => new GameObject("Root").AddComponent<RootStartScript>());
		if (!Host.RunUntil(() => SceneManager.GetActiveScene().name == "ChooseMap", 10))
			return 1;
		Console.WriteLine("scene: " + SceneManager.GetActiveScene().name);
		Console.WriteLine("screen: " + Screen.width + "x" + Screen.height);
		Console.WriteLine("language: " + (Language.isEnglish ? "English" : "Vietnamese"));
		Console.WriteLine("coins: " + UserProfile.coin);
		Console.WriteLine("lockMission: " + UserProfile.lockMission);
		return 0;
	}
}
