/*
 * Stand-in for Unity's static engine services (UnityEngine): Time, Input, Screen, Application,
 * PlayerPrefs and SceneManager. Their values come from the host side (Host.cs): frame times, keys,
 * touches and axes it feeds, the platform and reachability it chooses, the PlayerPrefs file it names.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine.Hosting;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get; internal set; }
		public static float smoothDeltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
	}

	public enum KeyCode { Escape = 27 }
	/// <summary>
	/// This stub has only three phases; Unity's TouchPhase also has Ended and Canceled.
	/// </summary>
	public enum TouchPhase { Began, Moved, Stationary }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
		public int tapCount { get; set; }
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static Touch[] touchList = new Touch[0];
		public static bool multiTouchEnabled = true;

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }
		public static Touch[] touches { get { return (Touch[])touchList.Clone(); } }
		public static int touchCount { get { return touchList.Length; } }
	}

	public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4 }
	public static class SleepTimeout { public const int NeverSleep = -1; }
	public enum ThreadPriority { High = 4 }

	public static class Screen
	{
		/// <summary>
		/// The screen here starts at 1280x720 and changes only through SetResolution or the host,
		/// whereas Unity reports the real window or device size.
		/// </summary>
		public static int width { get; internal set; } = 1280;
		public static int height { get; internal set; } = 720;
		public static bool fullScreen;
		public static int sleepTimeout = -2;
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
		public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
	}

	public enum RuntimePlatform { LinuxEditor = 16, Android = 11 }
	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork = 2 }

	public static class Application
	{
		public static ThreadPriority backgroundLoadingPriority;
		public static RuntimePlatform platform { get { return Host.Platform; } }
		public static bool isEditor { get { return Host.Platform == RuntimePlatform.LinuxEditor; } }
		public static NetworkReachability internetReachability { get { return Host.Reachability; } }
		public static string identifier { get { return Host.Identifier; } }
		public static string loadedLevelName { get { return SceneManagement.SceneManager.activeScene; } }
		public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
		/// <summary>
		/// Unity opens the URL in a browser; this stub only adds it to Host.OpenedUrls.
		/// </summary>
		public static void OpenURL(string url) { Host.OpenedUrls.Add(url); }
		/// <summary>
		/// Unity shuts the player down; this stub only sets Host.Quit.
		/// </summary>
		public static void Quit() { Host.Quit = true; }
	}

	/// <summary>Kept in the JSON file that Host.PlayerPrefsPath names; Save writes it.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> store;

		static Dictionary<string, JsonElement> Store
		{
			get
			{
				if (store == null)
					store = File.Exists(Host.PlayerPrefsPath)
						? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(Host.PlayerPrefsPath))
						: new Dictionary<string, JsonElement>();
				return store;
			}
		}
		internal static void Forget() { store = null; }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			return Store.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.Number ? v.GetInt32() : defaultValue;
		}
		public static void SetInt(string key, int value) { Store[key] = JsonSerializer.SerializeToElement(value); }
		public static float GetFloat(string key, float defaultValue)
		{
			return Store.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.Number ? v.GetSingle() : defaultValue;
		}
		public static void SetFloat(string key, float value) { Store[key] = JsonSerializer.SerializeToElement(value); }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue)
		{
			return Store.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
		}
		public static void SetString(string key, string value) { Store[key] = JsonSerializer.SerializeToElement(value); }
		public static void Save() { File.WriteAllText(Host.PlayerPrefsPath, JsonSerializer.Serialize(Store)); }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		internal static string activeScene = "";
		internal static string pending;

		/// <summary>The load happens at the end of the frame, as in Unity.</summary>
		public static void LoadScene(string sceneName) { pending = sceneName; }
		public static Scene GetActiveScene() { return new Scene { name = activeScene }; }
	}
}

namespace UnityEngine.EventSystems
{
	internal class EventSystemsNamespace { }
}
