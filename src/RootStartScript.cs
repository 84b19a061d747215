/*
 * Sets 800x480 fullscreen and disables screen sleep in Awake. Start loads settings and profile,
 * switches to Vietnamese when the saved flag is 0, and then opens ChooseMap.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class RootStartScript : MonoBehaviour
{
    void Awake()
    {
        Screen.SetResolution(800, 480, true);
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Application.backgroundLoadingPriority = ThreadPriority.High;
    }
    // Use this for initialization
    void Start()
    {
        GameSetting.Init();
        GameSetting.Load();
        UserProfile.Init();
        UserProfile.Load();
        if (GameSetting.isEnglish == 0)
        {
            Language.isEnglish = false;
            Language.ChangeLangToVn();
        }
        SceneManager.LoadScene("ChooseMap");
    }
}
