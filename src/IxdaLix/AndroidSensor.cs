/*
 * Reads the phone's magnetic sensor through an Android Java object. Activate must run first,
 * because it sizes the static value array from the sensor count. Update then copies every sensor's
 * x, y and z into that array each frame, and magneticFieldUncalibrated returns the stored values.
 * Off Android every call returns zero or false.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace IxdaLix
{
public class AndroidSensor : MonoBehaviour
{
    private AndroidJavaObject ao;
    public static int Count = 0;
    private static Vector3[] values;
    private static AndroidSensor _singleton;
    public static int GetSensorCount()
    {
        if (Application.platform != RuntimePlatform.Android)
		{
            return 0;
		}

        return AndroidSensor.Singleton.ao.Call<int>("GetSensorCount");
    }
    public static Vector3 magneticFieldUncalibrated(int index)
    {
        if (Application.platform != RuntimePlatform.Android)
            return Vector3.zero;

        // Indexes past the known count return zero. This includes every index while Count is still
        // 0, before Activate.
        if (index >= AndroidSensor.Count)
            return Vector3.zero;

        return AndroidSensor.values[index];
    }
    public static bool Activate()
    {
        if (Application.platform != RuntimePlatform.Android)
            return false;
        // The count is fetched only while it is 0. If the device reports 0 sensors, the next
        // Activate asks again.
        if (AndroidSensor.Count == 0) {
            AndroidSensor.Count = AndroidSensor.GetSensorCount();
            AndroidSensor.values = new Vector3[AndroidSensor.Count];
        }
           
        return AndroidSensor.Singleton.ao.Call<bool>("ActivateSensor");
    }
    public static bool Deactivate()
    {
        if (Application.platform != RuntimePlatform.Android)
            return false;
        return AndroidSensor.Singleton.ao.Call<bool>("DeactivateSensor");
    }

    protected static AndroidSensor Singleton
    {
        get
        {
            // Finds an AndroidSensor already in the scene, which is done only on Android. If none
            // is found, a holder GameObject with a new component is created. Awake of that
            // component sets the singleton and its Java object.
            if (AndroidSensor._singleton == null)
            {
                if (Application.platform == RuntimePlatform.Android)
                    AndroidSensor._singleton = (AndroidSensor)GameObject.FindObjectOfType(typeof(AndroidSensor));

                if (AndroidSensor._singleton == null)
                {
                    var singleton = new GameObject("Singleton::SensorHolder");
                    AndroidSensor._singleton = singleton.AddComponent<AndroidSensor>();
                }
            }
            return AndroidSensor._singleton;
        }
        set
        {
            AndroidSensor._singleton = value;
        }
    }
    protected Vector3 GetDeviceSensor(int index)
    {
        var value = Vector3.zero;
        value.x = (float)this.ao.Call<double>("getValueX", index);
        value.y = (float)this.ao.Call<double>("getValueY", index);
        value.z = (float)this.ao.Call<double>("getValueZ", index);
        return value;
    }
    void Update()
    {
        
        // Polls every sensor each frame, so values always holds the latest reading for
        // magneticFieldUncalibrated.
        for (int i = 0; i < AndroidSensor.Count; ++i) {
            AndroidSensor.values[i] = this.GetDeviceSensor(i);
        }
    }



    /// <summary>
    /// Activates the sensor again when the app resumes from pause.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (pause == false)
        {
            Activate();
        }
    }

    void Awake()
    {
        AndroidSensor.Singleton = this;
        if (Application.platform == RuntimePlatform.Android)
        {
            // Passes Unity's current Android activity to the native sensor class, which serves all
            // the later sensor calls.
            var jclass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            var activity = jclass.GetStatic<AndroidJavaObject>("currentActivity");
            this.ao = new AndroidJavaObject("com.zenvaria.sensorsdk.SensorClass", activity);
        }
    }
}
}
