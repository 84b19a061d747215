/*
 * Handles the options panel's buttons by control name. Done copies the three bars and the vibrate
 * and language flags into GameSetting, saves them, and applies the music volume to the main
 * camera's AudioSource. In game it then swaps back to the pause panel, and in the Options scene it
 * loads another scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class OptionButtonClick : MonoBehaviour
{
    public GameObject optionPanel;
    public GameObject pausePanel;
    public dfProgressBar soundPrgs;
    public dfProgressBar musicPrgs;
    public dfProgressBar sensPrgs;
    private GameObject mainCamera;

    // Use this for initialization
    void Start()
    {
        mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
    }

    public void OnClick(dfControl control, dfMouseEventArgs mouseEvent)
    {
        if (control.name == "Button Done")
        {
            GameSetting.soundVol = soundPrgs.Value;
            GameSetting.musicVol = musicPrgs.Value;
            GameSetting.sens = sensPrgs.Value;
            // Vibration and language come from the static flags set by ButtonTextChange and
            // ChangeLanguage, not from the panel controls.
            GameSetting.vibrate = ButtonTextChange.isVibrate ? 1 : 0;
            GameSetting.isEnglish = Language.isEnglish ? 1 : 0;
            GameSetting.SaveAll();
            // In the Options scene the block below loads UserProfile.beforescene when it is
            // ChooseMap, WeaponShop or Achievement, and fades to ChooseMap otherwise.
            if (Application.loadedLevelName != "Options")
            {
                pausePanel.SetActive(true);
                optionPanel.SetActive(false);
            }
            if (mainCamera)
            {
                mainCamera.GetComponent<AudioSource>().volume = GameSetting.musicVol;
            }

            if (SceneManager.GetActiveScene().name.Equals("Options"))
            {
                if (UserProfile.beforescene.Equals("ChooseMap"))
                {
                    Application.LoadLevel("ChooseMap");
                }
                else if (UserProfile.beforescene.Equals("WeaponShop"))
                {
                    Application.LoadLevel("WeaponShop");
                }
                else if (UserProfile.beforescene.Equals("Achievement"))
                {
                    Application.LoadLevel("Achievement");
                }
                else
                {
                    AutoFade.LoadLevel("ChooseMap");
                }

            }
        }
        else if (control.name == "Button Facebook")
        {
            if (Application.platform == RuntimePlatform.Android)
            {
            }
        }
        else if (control.name == "Button More")
        {
            Application.OpenURL("http://games.example");
        }
    }
}
