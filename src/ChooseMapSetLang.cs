/*
 * Fills the menu's buttons and labels from Language in Start, then chooses whether the daily panel
 * or the main panel opens. It compares now against a last-play time kept in PlayerPrefs under
 * LastPlayDate as a DateTime.ToBinary string. The results go into the static currentDate and
 * lastPlayBinary fields and into DailyGift.lastPlay and DailyGift.difference.
 */
using UnityEngine;

public class ChooseMapSetLang : MonoBehaviour
{
    public dfLabel lblRequri, lblUnlockMap, lblConfirm, lblQuestion;
    public dfButton btnPlay, btnMission, btnAchievement, btnWeapon, btnMoreGame, btnYes, btnNo;

    public static System.DateTime currentDate;
    public static long lastPlayBinary;

    public GameObject mainPanel, dailyPanel;
    void Start()
    {
        btnPlay.Text = Language.PLAY;
        btnMission.Text = Language.MISSION;
        btnAchievement.Text = Language.ACHIEVEMENT;
        btnWeapon.Text = Language.WEAPONS;
        lblRequri.Text = Language.MISSIONREQUIREMENT;
        btnMoreGame.Text = Language.MOREGAME;
        lblUnlockMap.Text = Language.UNLOCKMAP;
        lblConfirm.Text = Language.CONFIRM_TITLE;
        lblQuestion.Text = Language.CONFIRM_QUESTION;
        btnYes.Text = Language.BUTTON_YES;
        btnNo.Text = Language.BUTTON_NO;
        // Appends lockMission + 2, so with lockMission 3 the label ends in " 5".
        lblUnlockMap.Text = lblUnlockMap.Text + " " + (UserProfile.lockMission + 2);
        if (UserProfile.isFirstTime == 1)
        {
            currentDate = System.DateTime.Now;
            DailyGift.lastPlay = currentDate;
            mainPanel.SetActive(false);
            dailyPanel.SetActive(true);
            UserProfile.isFirstTime = 0;
            // Storing "0" makes the read below give FromBinary(0), which is DateTime.MinValue, so
            // the difference far exceeds 24 hours and the daily panel stays open.
            PlayerPrefs.SetString("LastPlayDate", "0");
        }
        currentDate = System.DateTime.Now;
        // When the key is missing the default is the current time, so the difference is near zero
        // and the main panel opens.
        lastPlayBinary = System.Convert.ToInt64(PlayerPrefs.GetString("LastPlayDate", System.DateTime.Now.ToBinary().ToString()));
        DailyGift.lastPlay = System.DateTime.FromBinary(lastPlayBinary);
        DailyGift.difference = currentDate - DailyGift.lastPlay;
        if (DailyGift.difference.TotalHours >= 24)
        {
            dailyPanel.SetActive(true);
            mainPanel.SetActive(false);
        }
        else
        {
            mainPanel.SetActive(true);
        }
    }
}
