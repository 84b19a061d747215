/*
 * Stands in for Unity's Java bridge (AndroidJavaClass, AndroidJavaObject) and, behind it, the
 * device's Java side that the game reaches: UnityPlayer's currentActivity and the sensor plug-in
 * com.zenvaria.sensorsdk.SensorClass. With the Android platform chosen the calls reach a C#
 * stand-in of the plug-in whose sensor count and magnetic readings the host sets; off Android the
 * constructors throw, since there is no Java side off a device.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        internal readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            if (Application.platform != RuntimePlatform.Android)
                throw new Exception("Java classes are only available on Android: " + className);
            if (className != "com.unity3d.player.UnityPlayer" && className != "android.app.Activity"
                && className != "com.zenvaria.sensorsdk.SensorClass")
                throw new Exception("Java class not found: " + className);
            this.className = className;
        }

        public T Call<T>(string methodName, params object[] args)
        {
            if (className != "com.zenvaria.sensorsdk.SensorClass")
                throw new Exception("Java method not found: " + className + "." + methodName);
            return (T)Hosting.Host.SensorCall(methodName, args);
        }

        public T GetStatic<T>(string fieldName)
        {
            if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
                return (T)(object)new AndroidJavaObject("android.app.Activity");
            throw new Exception("Java field not found: " + className + "." + fieldName);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}

namespace UnityEngine.Hosting
{
    public static partial class Host
    {
        /// <summary>Sensors the plug-in reports (GetSensorCount).</summary>
        public static int SensorCount = 1;
        /// <summary>True after ActivateSensor, false after DeactivateSensor.</summary>
        public static bool SensorActive;
        static readonly Dictionary<int, float[]> magnetic = new Dictionary<int, float[]>();

        /// <summary>Sets the uncalibrated magnetic reading (uT) that sensor number <paramref name="sensor"/> returns.</summary>
        public static void SetMagnetic(int sensor, float x, float y, float z)
        {
            magnetic[sensor] = new float[] { x, y, z };
        }

        /// <summary>Back to one inactive sensor reading zero.</summary>
        public static void ResetSensors()
        {
            SensorCount = 1;
            SensorActive = false;
            magnetic.Clear();
        }

        internal static object SensorCall(string method, object[] args)
        {
            switch (method)
            {
                case "GetSensorCount":
                    return SensorCount;
                case "ActivateSensor":
                    SensorActive = SensorCount > 0;
                    return SensorActive;
                case "DeactivateSensor":
                    SensorActive = false;
                    return true;
                case "getValueX":
                case "getValueY":
                case "getValueZ":
                    float[] v;
                    if (!magnetic.TryGetValue((int)args[0], out v))
                        return 0.0;
                    int axis = method == "getValueX" ? 0 : method == "getValueY" ? 1 : 2;
                    return (double)v[axis];
            }
            throw new Exception("Java method not found: com.zenvaria.sensorsdk.SensorClass." + method);
        }
    }
}
