/*
 * Stand-in for Unity's SystemInfo and Debug (UnityEngine). The device's model and unique
 * identifier are host settings (Host.DeviceModel, Host.DeviceUniqueIdentifier); Debug writes to
 * the console and appends each message to Host.Log.
 */
using System;

namespace UnityEngine
{
	public static class SystemInfo
	{
		public static string deviceModel { get { return Hosting.Host.DeviceModel; } }
		public static string deviceUniqueIdentifier { get { return Hosting.Host.DeviceUniqueIdentifier; } }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			string s = message?.ToString() ?? "Null";
			Console.WriteLine(s);
			Hosting.Host.Log.Add(s);
		}

		public static void LogError(object message)
		{
			string s = message?.ToString() ?? "Null";
			Console.Error.WriteLine(s);
			Hosting.Host.Log.Add(s);
		}
	}
}

namespace UnityEngine.Hosting
{
	public static partial class Host
	{
		/// <summary>What SystemInfo reports for the device.</summary>
		public static string DeviceModel = "Stand-in Device";
		public static string DeviceUniqueIdentifier = "standin-0001";
	}
}
