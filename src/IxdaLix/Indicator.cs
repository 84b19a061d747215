/*
 * Connects the game to a native joystick library. MotionSdkLoader gets per-device SDK data from a
 * web service, or from PlayerPrefs when offline. It passes the data to InitSdkFromServer and
 * reports a result code through OnLoadSdk and the static mLoadingResult. MotionSdkManager feeds
 * the raw magnetic reading and screen orientation to the library every frame. It also turns the
 * sensor and library on or off, and resets the calibration when the player connects. In the
 * editor, the axes come from Unity's Horizontal and Vertical input, and the native calls are
 * skipped.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

namespace IxdaLix
{
    /// <summary>
    /// Matches the JSON body of the SDK data response. Only its "message" field is read.
    /// </summary>
    [System.Serializable]
    public class MotionData
    {
        public string message;
    }
    public class MotionSdkLib
    {
		public const int SDKTYPE_SYRIRA = 4;
		public const int SDKTYPE_MOTIONVR = 6;
		public const int SDKTYPE_MAX = 7;

		/// <summary>
		/// Set by LoadSdk to the type last asked for. GameManager shows it.
		/// </summary>
		public static int mSdkType = SDKTYPE_SYRIRA;

        [System.Runtime.InteropServices.DllImport("zenvaria_ixdalix")]
        public static extern bool StartSdk();

        [System.Runtime.InteropServices.DllImport("zenvaria_ixdalix")]
        public static extern bool IsSdkStarted();

        [System.Runtime.InteropServices.DllImport("zenvaria_ixdalix")]
        public static extern void StopSdk();

        [System.Runtime.InteropServices.DllImport("zenvaria_ixdalix")]
        public static extern int InitSdkFromServer(int sdkType, int sensorAvg, string sdkData);

        [System.Runtime.InteropServices.DllImport("zenvaria_ixdalix")]
        public static extern int InitSdk(string modelName, int sdkType, int sensorAvg, int deadzone);

        [System.Runtime.InteropServices.DllImport("zenvaria_ixdalix")]
        public static extern void SetSdkParams(int sdkType, int sensorAvg, int deadzone);

        [System.Runtime.InteropServices.DllImport("zenvaria_ixdalix")]
        public static extern void ResetCal(float x, float y, float z);

        /// <summary>
        /// update raw data (x,y,z) to array
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="z"></param>
        [System.Runtime.InteropServices.DllImport("zenvaria_ixdalix")]
        public static extern void UpdateData(float x, float y, float z, int rotation);

        /// <summary>
        /// get normalized axisX
        /// </summary>
        /// <returns></returns>
        [System.Runtime.InteropServices.DllImport("zenvaria_ixdalix")]
        public static extern float GetX();

        /// <summary>
        /// get normalized axisY
        /// </summary>
        /// <returns></returns>
        [System.Runtime.InteropServices.DllImport("zenvaria_ixdalix")]
        public static extern float GetY();

        /// <summary>
        /// get normalized axisX not clamped
        /// </summary>
        /// <returns></returns>
        [System.Runtime.InteropServices.DllImport("zenvaria_ixdalix")]
        public static extern float GetRawX();

        /// <summary>
        /// get normalized axisY not clamped
        /// </summary>
        /// <returns></returns>
        [System.Runtime.InteropServices.DllImport("zenvaria_ixdalix")]
        public static extern float GetRawY();

        /// <summary>
        /// get theta angle from base point (pointing to north pole)
        /// </summary>
        /// <returns></returns>
        [System.Runtime.InteropServices.DllImport("zenvaria_ixdalix")]
        public static extern float GetTheta();

        /// <summary>
        /// get phi angle from base point (pointing to north pole)
        /// </summary>
        /// <returns></returns>
        [System.Runtime.InteropServices.DllImport("zenvaria_ixdalix")]
        public static extern float GetPhi();

        /// <summary>
        /// get current magnetic x value after calibration
        /// </summary>
        /// <returns></returns>
        [System.Runtime.InteropServices.DllImport("zenvaria_ixdalix")]
        public static extern float GetMagX();

        /// <summary>
        /// get current magnetic y value after calibration
        /// </summary>
        /// <returns></returns>
        [System.Runtime.InteropServices.DllImport("zenvaria_ixdalix")]
        public static extern float GetMagY();

        /// <summary>
        /// get current magnetic z value after calibration
        /// </summary>
        /// <returns></returns>
        [System.Runtime.InteropServices.DllImport("zenvaria_ixdalix")]
        public static extern float GetMagZ();

        /// <summary>
        /// get current magnetic x value before calibration
        /// </summary>
        /// <returns></returns>
        [System.Runtime.InteropServices.DllImport("zenvaria_ixdalix")]
        public static extern float GetBaselineX();

        /// <summary>
        /// get current magnetic y value before calibration
        /// </summary>
        /// <returns></returns>
        [System.Runtime.InteropServices.DllImport("zenvaria_ixdalix")]
        public static extern float GetBaselineY();

        /// <summary>
        /// get current magnetic z value before calibration
        /// </summary>
        /// <returns></returns>
        [System.Runtime.InteropServices.DllImport("zenvaria_ixdalix")]
        public static extern float GetBaselineZ();

        [System.Runtime.InteropServices.DllImport("zenvaria_ixdalix")]
        public static extern float GetMagnitude();

        [System.Runtime.InteropServices.DllImport("zenvaria_ixdalix")]
        public static extern bool IsLandscapeLeftVR();

        /// <summary>
        /// In the editor, Input.GetAxis returns a value between -1 and 1, so callers that compare
        /// with exactly -1 or 1 react only at full deflection.
        /// </summary>
        public static float GetAxisX()
        {
            if (Application.isEditor)
            {
                return Input.GetAxis("Horizontal");
            }
            return GetX();
        }

        public static float GetAxisY()
        {
            if (Application.isEditor)
            {
                return Input.GetAxis("Vertical");
            }
            return GetY();
        }

        public static float GetAxisRawX()
        {
            if (Application.isEditor)
            {
                return Input.GetAxis("Horizontal");
            }
            return GetRawX();
        }

        public static float GetAxisRawY()
        {
            if (Application.isEditor)
            {
                return Input.GetAxis("Vertical");
            }
            return GetRawY();
        }
    }

	public class SdkLoadEventArgs : System.EventArgs
	{
		public int ResultCode { get; set; }
		public string Message { get; set; }
	}

    public class MotionSdkLoader : MonoBehaviour
    {
        string SDKDATA_PREFS = "MotionSdkData";
        /// <summary>
        /// SDK_LOADING is the result until a load finishes. The other codes are the values sent to
        /// OnLoadSdk.
        /// </summary>
        public const int SDK_LOADING = 10;
        public const int SUCCESS = 1;
        public const int ERROR_NOTSUPPORT_DEVICE = 0;	// server not have device
        public const int ERROR_NEED_INTERNET = -1;		// check internet and please retry when sdk show internet error
        /// <summary>
        /// Holds one cached data string per SDK type, indexed by type. Valid types are 0 to 6.
        /// </summary>
        string[] mSdkData = new string[MotionSdkLib.SDKTYPE_MAX];

        /// <summary>
        /// Sent as the x-api-key header with every SDK data request.
        /// </summary>
        public string API_KEYCODE = "YOUR_API_KEY";
        
        /// <summary>
        /// Static, so IsScuccess and MotionSdkManager.Start can read the last load result without a
        /// loader reference.
        /// </summary>
        public static int mLoadingResult = SDK_LOADING;

        public event System.EventHandler OnLoadSdk;

        public static bool IsScuccess()
        {
			return mLoadingResult == SUCCESS;
        }

        /// <summary>
        /// Stops the SDK and sensor before loading, so a new type never runs on old data. With a
        /// network, the result comes later from the coroutine. Without one, the cached data is used
        /// and OnLoadSdk is raised before this method returns.
        /// </summary>
        public void LoadSdk(int sdkType)
        {
            MotionSdkManager.StopSdk();
			MotionSdkLib.mSdkType = sdkType;

            // The lower-cased device model is the key the service uses to pick calibration data
            // for this phone.
            string platform_name = SystemInfo.deviceModel.ToLower();

            if ( Application.internetReachability != NetworkReachability.NotReachable )
            {
                StartCoroutine(getDataFromURL(platform_name, sdkType, Application.identifier));
            }
            else
            {
				// The cache key joins the prefix and the type, for example "MotionSdkData4". An
				// empty string means nothing has ever been cached for that type.
				mSdkData[sdkType] = PlayerPrefs.GetString(SDKDATA_PREFS+sdkType);

				if (mSdkData[sdkType].Length == 0)
				{
					mLoadingResult = MotionSdkLoader.ERROR_NEED_INTERNET;
				}
				else if (Application.isEditor)
				{
					mLoadingResult = MotionSdkLoader.SUCCESS;
				}
				else
				{
                    mLoadingResult = MotionSdkLib.InitSdkFromServer(sdkType, 1, mSdkData[sdkType]);
                }

                if (OnLoadSdk != null)
                {
                    SdkLoadEventArgs eventArgs = new SdkLoadEventArgs();
                    eventArgs.ResultCode = mLoadingResult;

                    OnLoadSdk(this, eventArgs);
                }
            }
        }

        public IEnumerator getDataFromURL(string platform_name, int gadget_type, string serial_key)
        {
            string strURL = @"https://zenvaria-api.example/api/getSdkData.php?";
            strURL += "platform_name="+platform_name;
            strURL += "&gadget_id="+gadget_type;
            strURL += "&serial_key="+serial_key;
            // Escapes characters the query cannot carry as they are, for example a space in "my
            // phone" becomes "my%20phone".
            strURL = System.Uri.EscapeUriString(strURL);

            System.Collections.Generic.Dictionary<string, string> headers = new System.Collections.Generic.Dictionary<string, string>();
            headers.Add("x-api-key", API_KEYCODE);
			
			WWW www = new WWW(strURL, null, headers);

            yield return www;

            // On success, the trimmed message is cached for offline starts and then passed to the
            // native library. In the editor the result is simply set to SUCCESS.
            if (string.IsNullOrEmpty(www.error))
            {
                MotionData data = JsonUtility.FromJson<MotionData>(www.text);
                mSdkData[gadget_type] = data.message.Trim();

                PlayerPrefs.SetString(SDKDATA_PREFS+gadget_type, mSdkData[gadget_type]);

                if (Application.isEditor)
				{
					mLoadingResult = MotionSdkLoader.SUCCESS;
                }
				else
                {
                    mLoadingResult = MotionSdkLib.InitSdkFromServer(gadget_type, 1, data.message.Trim());
				}
            }
            else
            {
                // Every request error is reported as an unsupported device, with the error text in
                // the event Message.
                mLoadingResult = MotionSdkLoader.ERROR_NOTSUPPORT_DEVICE;
            }

            if (OnLoadSdk != null)
            {
                SdkLoadEventArgs eventArgs = new SdkLoadEventArgs();
                eventArgs.ResultCode = mLoadingResult;
                if (string.IsNullOrEmpty(www.error))
                { 
                    eventArgs.Message = string.Empty;
                }
                else
                {
                    eventArgs.Message = www.error;
                }

                OnLoadSdk(this, eventArgs);
            }

            // Frees the request after the handlers have run. The handlers therefore see the
            // response, but must not keep it.
            www.Dispose();
            www = null;
        }
    }

    /// <summary>
    /// Links the sensor to the native library. One copy runs per scene: Start turns the sensor on
    /// or off from the last load result, and OnDestroy turns it off. Update feeds sensor 0 and the
    /// orientation to UpdateData every frame.
    /// </summary>
    public class MotionSdkManager : MonoBehaviour
    {
        double m_prevX;
        double m_prevY;

        // Use this for initialization
        void Start()
        {
            if (Application.isEditor)
                return;

            if (MotionSdkLoader.mLoadingResult == MotionSdkLoader.SUCCESS)
                AndroidSensor.Activate();
            else
                AndroidSensor.Deactivate();
        }

        void OnDestroy()
        {
            if (Application.isEditor)
                return;
            AndroidSensor.Deactivate();
        }

        // Update is called once per frame
        void Update()
        {
            if (Application.isEditor)
                return;

            Vector3 magv = AndroidSensor.magneticFieldUncalibrated(0);
            Debug.Log ("Mag: " + magv.x);
            // Screen.orientation is passed as its integer value, so the library can map the field
            // to screen axes.
            MotionSdkLib.UpdateData(magv.x, magv.y, magv.z, ((int) Screen.orientation));

            double axisX = MotionSdkLib.GetAxisX();
            double axisY = MotionSdkLib.GetAxisY();
            bool isAxisChanged = false;
            if (m_prevX != axisX)
            {
                isAxisChanged = true;
            }
            if (m_prevY != axisY)
            {
                isAxisChanged = true;
            }

            if (isAxisChanged)
            {
                m_prevX = axisX;
            }
            m_prevY = axisY;
        }

        public void Reconnect()
        {
            ConnectSdk();
        }

        public static void ConnectSdk()
        {
            if (Application.isEditor)
                return;

            // Takes the current field reading as the new calibration baseline. The joystick's
            // resting position then becomes the neutral point.
            Vector3 magv = AndroidSensor.magneticFieldUncalibrated(0);
            MotionSdkLib.ResetCal(magv.x, magv.y, magv.z);
        }

        /// <summary>
        /// Activates the sensor before starting the library, so UpdateData gets real readings.
        /// StopSdk undoes both steps in the same order.
        /// </summary>
        public static void StartSdk()
        {
            if (!Application.isEditor)
            {
                AndroidSensor.Activate();
                MotionSdkLib.StartSdk();
            }
        }
        public static void StopSdk()
        {
            if (!Application.isEditor)
            {
                AndroidSensor.Deactivate();
                MotionSdkLib.StopSdk();
            }
        }
    }
}
