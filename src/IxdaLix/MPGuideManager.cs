/*
 * Runs the joystick connection guide scene. On start it sends a registration check and asks the
 * loader for SDK data. When the result arrives through the OnLoadSdk event, it shows either the
 * connect prompt or a retry or continue button. While the prompt is active, each frame shows the
 * guide picture that matches the screen orientation and swaps the two hint texts every three
 * seconds. The guide object and the loader object survive scene loads, so the handler can still be
 * called after the scene changes.
 */
using System.Collections;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using LitJson;

namespace IxdaLix
{
    public class MPGuideManager : MonoBehaviour
    {
		public bool m_isFlipScreen;
		public string m_NextScene;
		public GameObject m_guideInfoGroup;
		public MotionSdkLoader m_motionSdk;
		public GameObject m_guideText1;
		public GameObject m_guideText2;
		public GameObject m_guidePortrait;
		public GameObject m_guidePortraitUpsidedown;
		public GameObject m_guideLandscapeLeft;
		public GameObject m_guideLandscapeRight;
		public GameObject m_btnConnect;
		public GameObject m_imageNetwork;
		public Text m_status;
		bool m_isAnimation = false;
		Scene scene;

		public GameObject continue_bt,internet_retry_bt;
		public GameObject text1,text2;
		public Text connectbttext,continuebttext,retrybttext;

        private void Awake()
        {
			DontDestroyOnLoad(gameObject);
			// Keeps the object named "MotionSdkLoader" alive too. The loaded SDK state and the
			// loader's event subscription then outlive this scene.
			DontDestroyOnLoad(GameObject.Find("MotionSdkLoader"));
			scene =  SceneManager.GetActiveScene();
			
        }

		public void OnClickConnect()
		{
			// The Joystick_Register preference is written by the id 0 response in WaitForRequest.
			// A value of 0, or no value yet, sends the player to the motion id scene; 1 goes
			// straight to the game. ConnectSdk then resets the calibration to the current magnetic
			// reading.
			if(PlayerPrefs.GetInt(Pref.Joystick_Register)==0){
				SceneManager.LoadScene(Util.motionid_scenename);
			}
			else{
				SceneManager.LoadScene(Util.startgame_scenename);
			}
			MotionSdkManager.ConnectSdk ();
		}
        private void OnLoadSdkFromServer(object sender, System.EventArgs e)
        {
            SdkLoadEventArgs eventArgs = e as SdkLoadEventArgs;

            // The scene check stops the prompt UI and the guide animation from being turned on
            // when the result arrives after a scene change. The SDK is started on success either
            // way.
            if (eventArgs.ResultCode == MotionSdkLoader.SUCCESS)
            {
				scene =  SceneManager.GetActiveScene();
				if(scene.name.Equals("SyriRaConnectGuide")){
				m_btnConnect.SetActive (true);
				text1.SetActive (true);
				Util.settext_fontsize (m_status, "no_text");
				m_isAnimation = true;
				}
					MotionSdkManager.StartSdk ();
			}
			else if (eventArgs.ResultCode == MotionSdkLoader.ERROR_NEED_INTERNET)
			{
				// This path and the two below stop the SDK and sensor. IsScuccess, checked
				// elsewhere, also stays false because the loader's result code is not SUCCESS.
				if(!m_imageNetwork.activeSelf){
					m_imageNetwork.SetActive (true);
				}
				if(!internet_retry_bt.activeSelf){
					internet_retry_bt.SetActive (true);
				}
				Util.settext_fontsize (m_status, "no_internet_connect");
				MotionSdkManager.StopSdk ();
			}
			else if (eventArgs.ResultCode == MotionSdkLoader.ERROR_NOTSUPPORT_DEVICE)
			{
				Util.settext_fontsize (m_status, "nojoystick");
				if(!continue_bt.activeSelf){	
					continue_bt.SetActive (true);
				}
				MotionSdkManager.StopSdk ();
			}
			else
			{
				// Shows the loader's error text when it has one, and the localized "nojoystick"
				// text otherwise.
				if (string.IsNullOrEmpty(eventArgs.Message))
				{
					Util.settext_fontsize (m_status, "nojoystick");
				}
				else
				{
					m_status.text = eventArgs.Message;
				}
				if(!continue_bt.activeSelf){	
					continue_bt.SetActive (true);
				}
				MotionSdkManager.StopSdk ();
			}
        }
		public void continue_()
		{
			SceneManager.LoadScene(Util.startgame_scenename);
		}
		public void retry_internet()
		{
			StartCoroutine (delay0_5 ());
		}
		/// <summary>
		/// Hides the network picture and shows "searching" for half a second before asking for the
		/// SDK data again. The handler is removed and added again before LoadSdk, so the result
		/// reaches OnLoadSdkFromServer once.
		/// </summary>
		IEnumerator delay0_5()
		{
			m_imageNetwork.SetActive (false);
			Util.settext_fontsize (m_status, "searching");
			yield return new WaitForSeconds (0.5f);

			if(internet_retry_bt.activeSelf){
				internet_retry_bt.SetActive (false);
			}

			m_motionSdk.OnLoadSdk -= OnLoadSdkFromServer;
			m_motionSdk.OnLoadSdk += OnLoadSdkFromServer;
			m_motionSdk.LoadSdk (MotionSdkLib.SDKTYPE_SYRIRA);
		}
        // Start is called before the first frame update
        void Start()
        {
            localization();

			// Turns both the camera and the guide group by 180 degrees for an upside-down layout.
			// SyriRaIndicator negates its axes under its own flag of the same name.
			if (m_isFlipScreen)
			{
				Camera.main.transform.rotation = Quaternion.Euler(0, 0, 180);
				m_guideInfoGroup.transform.rotation = Quaternion.Euler(0, 0, 180);
			}

			// Everything in the prompt starts hidden. OnLoadSdkFromServer turns on the parts that
			// fit the load result.
			m_imageNetwork.SetActive (false);
			text1.SetActive (false);
			text2.SetActive (false);
			m_btnConnect.SetActive (false);
			m_guidePortrait.SetActive (false);
			m_guidePortraitUpsidedown.SetActive (false);
			m_guideLandscapeLeft.SetActive (false);
			m_guideLandscapeRight.SetActive (false);

			Util.settext_fontsize (m_status, "loading");

			// Request id 0 marks the registration check, which WaitForRequest uses to update
			// Joystick_Register. The handler is subscribed before LoadSdk because LoadSdk can
			// raise OnLoadSdk at once when there is no network.
			get (0, Util.url_check);
			m_motionSdk.OnLoadSdk += OnLoadSdkFromServer;
			m_motionSdk.LoadSdk (MotionSdkLib.SDKTYPE_SYRIRA);
        }
		private void localization()
		{
			Util.makelocalizationlist ();
			Util.settext_fontsize (text1, "guidetext1");
			Util.settext_fontsize (text2, "guidetext2");
			Util.settext_fontsize (connectbttext, "bt_connect");
			Util.settext_fontsize (continuebttext, "bt_continue");
			Util.settext_fontsize (retrybttext, "bt_retry");

		}
		float timeinterval = 0;
		int indexText = 1;
		/// <summary>
		/// indexText moves between 0 and 1. Starting at 1, the first call wraps it to 0 and shows
		/// text2, the next call shows text1, and so on.
		/// </summary>
		private void ToggleText()
		{
			indexText++;
			if (indexText >1 )
			{
				indexText = 0;
			}

			text1.SetActive(false);
			text2.SetActive(false);

			if (indexText==0)
			{
				text2.SetActive(true);
			}
			else
			{
				text1.SetActive(true);
			}
		}
        // Update is called once per frame
        void Update()
        {
            if (m_isAnimation)
            {
				// The scene is read again each frame because this object persists. The guide logic
				// runs only while the guide scene is active.
				scene =  SceneManager.GetActiveScene();
				if(scene.name.Equals("SyriRaConnectGuide")){
				if (Input.GetKeyUp(KeyCode.Escape))
				{
					Application.Quit();
				}

				timeinterval += Time.deltaTime;
				if (timeinterval>3)
				{
					timeinterval = 0;
					ToggleText();
				}

				bool isPortrait = false;
				bool isPortraitUpsidedown = false;
				bool isLandscapeLeft = false;
				bool isLandscapeRight = false;

				// Only one guide picture is shown, the one for the current orientation. Any other
				// orientation value hides all four pictures.
				if (Screen.orientation == ScreenOrientation.Portrait)
				{
					isPortrait = true;
				}
				else if (Screen.orientation == ScreenOrientation.PortraitUpsideDown)
				{
					isPortraitUpsidedown = true;
				}
				else if (Screen.orientation == ScreenOrientation.LandscapeLeft)
				{
					isLandscapeLeft = true;
				}
				else if (Screen.orientation == ScreenOrientation.LandscapeRight)
				{
					isLandscapeRight = true;
				}

				m_guidePortrait.SetActive (isPortrait);
				m_guidePortraitUpsidedown.SetActive (isPortraitUpsidedown);
				m_guideLandscapeLeft.SetActive (isLandscapeLeft);
				m_guideLandscapeRight.SetActive (isLandscapeRight);
				}
            }
        }
		// get 
		public delegate void HttpRequestDelegate (int id, WWW www);
		public event HttpRequestDelegate OnHttpRequest;

		public void get (int id, string url) {
			Debug.Log (url);
			WWW www = new WWW(url);
			StartCoroutine(WaitForRequest(id, www));
		} 

		private IEnumerator WaitForRequest(int id, WWW www) {
			yield return www;
			// Listeners of OnHttpRequest are told first. The body of a request without an error is
			// then parsed as JSON, whatever the request id.
			if (OnHttpRequest != null) {
				OnHttpRequest (id, www);
			}
			Debug.Log ("Result : " + www.text);
			JsonData getData = string.IsNullOrEmpty(www.error) ? JsonMapper.ToObject(www.text) : null;

			if (id == 0 && getData != null && getData.ContainsKey("result")) {
				
				// "ok" stores 1 and "fail" stores 0. Any other result, a failed request or an
				// answer without a result leaves the stored registration value as it was.
				if (getData ["result"].ToString ().CompareTo ("ok") == 0) {
					PlayerPrefs.SetInt(Pref.Joystick_Register,1);
				}else if (getData ["result"].ToString ().CompareTo ("fail") == 0) {
					PlayerPrefs.SetInt(Pref.Joystick_Register,0);
				}

			}
			www.Dispose();
		}
    }
}
