using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Hosting;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: a fresh engine, a PlayerPrefs file of its own, and the game's statics
/// back at their first values. A script exception that the engine logged fails the test.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string prefsPath = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");

	protected GameTest()
	{
		Host.Reset();
		Host.PlayerPrefsPath = prefsPath;
		Host.HostMap.Clear();
		ResetStatics();
	}

	/// <summary>Clears the game's statics and runs their initializers again, as a new process would.</summary>
	protected static void ResetStatics()
	{
		foreach (Type t in typeof(UserProfile).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
		{
			var fields = t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsInitOnly && !f.IsLiteral).ToList();
			foreach (FieldInfo f in fields) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			if (fields.Count > 0 && t.TypeInitializer != null) RunInitializer(t);
		}
	}

	// ConstructorInfo.Invoke does not run a type initializer again once it has run; a call from IL does.
	static void RunInitializer(Type t)
	{
		var dm = new System.Reflection.Emit.DynamicMethod("cctor", null, Type.EmptyTypes, t.Module, true);
		var il = dm.GetILGenerator();
		il.Emit(System.Reflection.Emit.OpCodes.Call, t.TypeInitializer);
		il.Emit(System.Reflection.Emit.OpCodes.Ret);
		((Action)dm.CreateDelegate(typeof(Action)))();
	}

	/// <summary>A new process on the same PlayerPrefs file.</summary>
	protected void Restart()
	{
		Host.Reset();
		Host.PlayerPrefsPath = prefsPath;
		ResetStatics();
	}

	public virtual void Dispose()
	{
		var errors = Host.Errors.ToList();
		Host.Reset();
		File.Delete(prefsPath);
		Assert.Empty(errors);
	}

	protected static GameObject Make(string name, Transform parent = null)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent, false);
		return go;
	}

	protected static T Make<T>(string name, Transform parent = null) where T : Component
	{
		return Make(name, parent).AddComponent<T>();
	}

	/// <summary>Clicks the control named name below root (the first one found).</summary>
	protected static void Click(GameObject root, string name)
	{
		root.GetComponentsInChildren<dfControl>(true).First(c => c.name == name).Click();
	}
}

/// <summary>The web-service stand-in, started once for the run on a free port of 127.0.0.1.</summary>
public static class WebServices
{
	static int port;

	/// <summary>Points the code's service host names at the stand-in.</summary>
	public static void Map()
	{
		if (port == 0) Start();
		Host.HostMap["www.device-api.example"] = "127.0.0.1:" + port;
		Host.HostMap["zenvaria-api.example"] = "127.0.0.1:" + port;
	}

	static void Start()
	{
		string dir = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(dir, "stubs/WebServices/server.py"))) dir = Path.GetDirectoryName(dir);
		var p = Process.Start(new ProcessStartInfo("python3", "stubs/WebServices/server.py --port 0")
		{
			WorkingDirectory = dir, RedirectStandardOutput = true, UseShellExecute = false
		});
		AppDomain.CurrentDomain.ProcessExit += (s, e) => { try { p.Kill(); } catch { } };
		string line = p.StandardOutput.ReadLine();
		port = int.Parse(line.Substring(line.LastIndexOf(':') + 1));
		p.StandardOutput.BaseStream.CopyToAsync(Stream.Null);
	}
}
