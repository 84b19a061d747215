/*
 * Routes every in-game Daikon Forge button click by the control's name. Pause toggles the pause
 * panel and freezes time while it shows. Resume and Exit set timeScale back to 1, and the
 * game-over buttons save the profile before changing scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class InGameButtonScript : MonoBehaviour
{
    public GameObject gameControlPanel;
    public GameObject pausePanel;
    public GameObject optionPanel;

    public void OnClick(dfControl control, dfMouseEventArgs mouseEvent)
    {
        if (control.name == "Button Pause")
        {
            pausePanel.SetActive(!pausePanel.activeInHierarchy);
            // timeScale follows the panel's new state, so a second press unpauses: active gives 0
            // and inactive gives 1.
            Time.timeScale = pausePanel.activeInHierarchy ? 0 : 1;
            gameControlPanel.SetActive(false);
        }
        else if (control.name == "Button Resume")
        {
            pausePanel.SetActive(false);
            Time.timeScale = 1;
            gameControlPanel.SetActive(true);
        }
        else if (control.name == "Button Option")
        {
            pausePanel.SetActive(false);
            optionPanel.SetActive(true);
        }
        else if (control.name == "Button Exit")
        {
			Time.timeScale = 1;
			LabelDescription.charIndex = 0;
			UserProfile.SaveAll ();
			Application.LoadLevel("ChooseMap");
        }
        else if (control.name == "Button Mainmenu")
        {
            Application.LoadLevel("ChooseMap");
        }
        else if (control.name == "Button GameOver Next")
        {
			UserProfile.SaveAll ();
			Application.LoadLevel("ChooseMap");
        }
        else if (control.name == "Button GameOver Restart")
        {
			UserProfile.SaveAll ();
            // Restart goes through the Loading scene, which is told to reload the current level by
            // name rather than by id.
            LoadAsync.levelName = Application.loadedLevelName;
            LoadAsync.isLoadById = false;
            Application.LoadLevel("Loading");
        }else if (control.name == "Button Facebook")
        {
            SocialAndroid.getInstance().FBShareScore(InGameOverScript.scoreBunus);
        }
    }
}
