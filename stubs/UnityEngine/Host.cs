/*
 * Host side of the Unity stand-in, apart from the Unity API: what the engine does around the
 * scripts. It builds a scene's objects (through BuildScene or a given action), runs frames in
 * Unity's order, feeds keys, touches and axes, chooses the platform, the reachability and the
 * PlayerPrefs file, records what the scripts ask of the device, and resets all between runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine.Hosting
{
	public static partial class Host
	{
		internal static int building;
		internal static bool makingPrefab;
		internal static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();

		/// <summary>Creates the objects of a scene that a script loads by name.</summary>
		public static Action<string> BuildScene;
		public static RuntimePlatform Platform = RuntimePlatform.LinuxEditor;
		public static NetworkReachability Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static string Identifier = "com.standin.game";
		public static string PlayerPrefsPath = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS") ?? "playerprefs.json";
		/// <summary>Host names of the code's web addresses mapped to "127.0.0.1:port" (env UNITY_WWW_HOSTS="a=127.0.0.1:8765;b=...").</summary>
		public static Dictionary<string, string> HostMap = ParseHostMap(Environment.GetEnvironmentVariable("UNITY_WWW_HOSTS"));
		public static readonly List<string> OpenedUrls = new List<string>();
		public static readonly List<string> Log = new List<string>();
		public static readonly List<Exception> Errors = new List<Exception>();
		public static bool Quit;
		public static int Vibrations;

		static Dictionary<string, string> ParseHostMap(string text)
		{
			var map = new Dictionary<string, string>();
			foreach (string pair in (text ?? "").Split(';', StringSplitOptions.RemoveEmptyEntries))
			{
				string[] kv = pair.Split('=');
				map[kv[0].Trim()] = kv[1].Trim();
			}
			return map;
		}

		/// <summary>Ends every object and forgets all engine state, for a fresh run.</summary>
		public static void Reset()
		{
			foreach (GameObject go in GameObject.all.ToList()) if (go.transform.parent is null) go.DestroyNow();
			GameObject.all.Clear();
			destroyQueue.Clear();
			building = 0;
			makingPrefab = false;
			SceneManager.activeScene = "";
			SceneManager.pending = null;
			BuildScene = null;
			Time.time = Time.deltaTime = Time.smoothDeltaTime = Time.unscaledDeltaTime = 0f;
			Input.multiTouchEnabled = true;
			Time.timeScale = 1f;
			Input.down.Clear();
			Input.up.Clear();
			Input.axes.Clear();
			Input.touchList = new Touch[0];
			Screen.SetResolution(1280, 720, false);
			Screen.orientation = ScreenOrientation.LandscapeLeft;
			Platform = RuntimePlatform.LinuxEditor;
			Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			PlayerPrefs.Forget();
			OpenedUrls.Clear();
			Log.Clear();
			Errors.Clear();
			Quit = false;
			Vibrations = 0;
			Random.Seed(1);
			DeviceModel = "Stand-in Device";
			DeviceUniqueIdentifier = "standin-0001";
			ResetSensors();
		}

		/// <summary>Makes a prefab asset: it and its children never run until instantiated.</summary>
		public static GameObject Prefab(string name, Action<GameObject> build = null)
		{
			makingPrefab = true;
			var go = new GameObject(name);
			makingPrefab = false;
			building++;
			try { build?.Invoke(go); } finally { building--; }
			return go;
		}

		/// <summary>
		/// Loads a scene at once: the objects of the old scene go (DontDestroyOnLoad ones stay),
		/// the build action (or BuildScene) creates the new ones, then Awake and OnEnable run.
		/// </summary>
		public static void LoadScene(string name, Action build = null)
		{
			foreach (GameObject go in GameObject.All.ToList())
				if (go.transform.parent is null && go.scene != "DontDestroyOnLoad") go.DestroyNow();
			SceneManager.activeScene = name;
			SceneManager.pending = null;
			Build(build ?? (() => BuildScene?.Invoke(name)));
		}

		/// <summary>Creates objects in the active scene, running Awake and OnEnable once all are set up.</summary>
		public static void Build(Action build)
		{
			int before = GameObject.all.Count;
			building++;
			try { build(); } finally { building--; }
			foreach (GameObject go in GameObject.all.Skip(before).ToList())
				if (go.transform.parent is null || GameObject.all.IndexOf(go.transform.parent.gameObject) < before) go.WakeTree();
		}

		static IEnumerable<T> Live<T>() where T : Behaviour
		{
			return GameObject.All.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).Where(b => b.alive && b.enabled).ToList();
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour b in Live<MonoBehaviour>())
				if (b.isActiveAndEnabled && Started.Contains(b)) b.Call(message);
		}

		static readonly HashSet<MonoBehaviour> Started = new HashSet<MonoBehaviour>();

		/// <summary>Runs one frame of dt seconds (scaled by Time.timeScale) in Unity's order.</summary>
		public static void Frame(float dt = 0.02f)
		{
			Time.unscaledDeltaTime = dt;
			Time.deltaTime = dt * Time.timeScale;
			Time.smoothDeltaTime = Time.smoothDeltaTime == 0f ? Time.deltaTime : Time.smoothDeltaTime * 0.8f + Time.deltaTime * 0.2f;
			Time.time += Time.deltaTime;
			for (bool any = true; any;)
			{
				any = false;
				foreach (MonoBehaviour b in Live<MonoBehaviour>())
					if (b.awoken && b.isActiveAndEnabled && Started.Add(b)) { b.Call("Start"); any = true; }
			}
			// Fixed steps run by scaled time: none while time is stopped.
			if (Time.timeScale != 0f)
			{
				Each("FixedUpdate");
				Physics.Step(Time.deltaTime);
			}
			Each("Update");
			foreach (MonoBehaviour b in GameObject.All.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
				b.StepCoroutines();
			Each("LateUpdate");
			Each("OnGUI");
			foreach (var d in destroyQueue.ToList())
				if (d.Value <= Time.time)
				{
					destroyQueue.Remove(d);
					if (d.Key is GameObject go) go.DestroyNow();
					else if (d.Key is Component c) c.DestroyNow();
				}
			Started.RemoveWhere(b => !b.alive);
			Input.down.Clear();
			Input.up.Clear();
			Input.touchList = new Touch[0];
			if (SceneManager.pending != null) LoadScene(SceneManager.pending);
		}

		public static void Frames(int n, float dt = 0.02f) { for (int i = 0; i < n; i++) Frame(dt); }

		/// <summary>Runs frames until the condition holds; false if it never did within maxFrames.</summary>
		public static bool RunUntil(Func<bool> condition, int maxFrames = 2000, float dt = 0.02f)
		{
			for (int i = 0; i < maxFrames; i++)
			{
				if (condition()) return true;
				Frame(dt);
			}
			return condition();
		}

		/// <summary>A key pressed and released during the next frame.</summary>
		public static void KeyDown(KeyCode key) { Input.down.Add(key); }
		public static void KeyUp(KeyCode key) { Input.up.Add(key); }
		public static void SetAxis(string name, float value) { Input.axes[name] = value; }
		/// <summary>Touches seen during the next frame.</summary>
		public static void SetTouches(params Touch[] touches) { Input.touchList = touches; }

		/// <summary>The app goes to the background (true) or comes back (false).</summary>
		public static void ApplicationPause(bool paused)
		{
			foreach (MonoBehaviour b in Live<MonoBehaviour>()) b.Call("OnApplicationPause", paused);
		}

		internal static void ReportException(Exception ex)
		{
			Errors.Add(ex);
			Debug.LogError(ex.ToString());
		}
	}
}
