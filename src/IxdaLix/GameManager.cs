/*
 * Connects a scene to the motion SDK. Awake finds the MotionSdkLoader object and subscribes to its
 * load event, the two type buttons ask it to load an SDK, and the load result either starts the
 * SDK or stops it and shows why. Each frame, Update reads the axis values from MotionSdkLib and
 * writes them, with sensor, baseline and SDK type, into the status texts. It also moves three
 * marker images relative to the screen centre.
 */
using System;
using IxdaLix;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace IxdaLix
{
    public class GameManager : MonoBehaviour
    {
        /// <summary>
        /// Static, so it holds the loader found by the most recently awakened GameManager, and
        /// OnDestroy unsubscribes from whatever it holds at that point.
        /// </summary>
        public static MotionSdkLoader m_motionSdk;
        public Image m_pointView;
        public Image m_pointViewCenter;               // 센터이미지
        public Image m_pointViewRaw;
        public Text m_status1;
        public Text m_status2;
        public Text m_status3;
        public Text m_status4;
        public Text m_status5;

        void OnLoadSdkFromServer(object sender, EventArgs e)
        {
            try
            {
                // If e is not an SdkLoadEventArgs, the cast gives null and reading ResultCode
                // throws; the catch passes that exception on unchanged.
                SdkLoadEventArgs eventArg = e as SdkLoadEventArgs;
                if (eventArg.ResultCode == MotionSdkResultCode.SUCCESS_LOAD_SDK)
                {
                    m_status1.text = "Sdk Load Success";
                    MotionSdkManager.StartSdk();
                }
                else if(eventArg.ResultCode == MotionSdkResultCode.NETWORK)
                {
                    m_status1.text = "No internet connection";
                    MotionSdkManager.StopSdk();
                }
                else if (eventArg.ResultCode == MotionSdkResultCode.NOT_SUPPORT_MOBILE_TYPE)
                {
                    m_status1.text = "This device is not supported : " + SystemInfo.deviceModel;
                    MotionSdkManager.StopSdk();
                }
                else
                {
                    m_status1.text = eventArg.Message;
                    MotionSdkManager.StopSdk();
                }
                // Logged for every result code, success included.
                Debug.Log(eventArg.Message);
            }
            catch (System.Exception)
            {
                throw;
            }
            
        }

        void Awake()
        {
            // GameObject.Find only sees active objects, so an active object named MotionSdkLoader
            // must exist when this Awake runs, or GetComponent is called on null.
            m_motionSdk = GameObject.Find("MotionSdkLoader").GetComponent<MotionSdkLoader>();
            m_motionSdk.OnLoadSdk += OnLoadSdkFromServer;
        }

        void OnDestroy()
        {
            // Removes the handler so the loader no longer calls into this destroyed component.
            m_motionSdk.OnLoadSdk -= OnLoadSdkFromServer;
        }

        public void OnClickTypeSyriRa()
        {
            // Only requests the load; the outcome arrives later in OnLoadSdkFromServer.
            m_motionSdk.LoadSdk(MotionClientType.SYRIRA);
        }

        public void OnClickTypeMotionVr()
        {
            m_motionSdk.LoadSdk(MotionClientType.MOTION_VR);           
        }

        public void OnClickChangeScene1()
        {
            // The scene must be included in the build for LoadScene to find it by name.
            SceneManager.LoadScene("Main");
        }
        public void OnClickChangeScene2()
        {
            SceneManager.LoadScene("Main 2");
        }

        void Update()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    Application.Quit();
                }
            }

            // SDK 내부 게임에서 사용할수 있는 Value 가져오오기
            double x = MotionSdkLib.GetAxisX();
            double y = MotionSdkLib.GetAxisY();
            double rawX = MotionSdkLib.GetAxisRawX();
            double rawY = MotionSdkLib.GetAxisRawY();
            double w = Screen.width;
            double h = Screen.height;

            string status2 =string.Empty;
            string status3 = string.Empty;
            string status4 = string.Empty;
            string status5 = string.Empty;

            status2 = "Joystick : " + x + ", " + y+ "          " + rawX + ", " + rawY;

            // In the editor, status3 and status4 stay empty, so their texts are cleared each
            // frame.
            if(!Application.isEditor)
            {
                var values = AndroidSensor.magneticFieldUncalibrated(0);
                status3 = "Sensor: " + values.ToString();
            }

            if (!Application.isEditor)            //편집 중이 아닐때
            {
                status4 = "Baseline : " + MotionSdkLib.GetBaselineX() + ", " + MotionSdkLib.GetBaselineY() + ", " + MotionSdkLib.GetBaselineZ();
            }

            // There is no default branch, so any other type leaves status5 empty.
            switch (MotionSdkLib.mSdkType)
            {
                case MotionClientType.SYRIRA:
                    status5 = "SDK Type : SyriRa";
                    break;
                case MotionClientType.MOTION_VR:
                    status5 = "SDK Type : MotionVR";
                    if (MotionSdkLib.IsLandscapeLeftVR())
                        status5 += "(Left)";
                    else
                        status5 += "(Right)";
                    break;
            }

            // Each marker sits at the screen centre plus the axis value times max; on a 1080 by
            // 1920 screen, x 0.5 and y -0.2 give (690, 900).
            float max = 300;
            m_pointView.transform.position = new Vector3((float)(w / 2 + x * max), (float)(h / 2 + y * max));
            m_pointViewRaw.transform.position = new Vector3((float)(w / 2 + rawX * max), (float)(h / 2 + rawY * max));
            m_pointViewCenter.transform.position = new Vector3((float)(w / 2), (float)(h / 2));

            m_status2.text = status2;
            m_status3.text = status3;
            m_status4.text = status4;
            m_status5.text = status5;
        }
    }
}
