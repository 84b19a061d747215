/*
 * Runs the daily gift screen. Start picks one of seven rewards at random, fills the labels in
 * English or Vietnamese and measures the time since the stored last play. Clicking collect grants
 * the reward only after more than 24 hours, then saves the play time, swaps back to the main panel
 * and saves the profile.
 */
using System;
using UnityEngine;

public class DailyGift : MonoBehaviour
{
	public static DateTime lastPlay;

	public static TimeSpan difference;

	public GameObject mainPanel;

	public GameObject dailyPanel;

	public dfLabel lblTitle;

	public dfLabel lblGift;

	public dfLabel lblInfoGift;

	public dfLabel lblNotice;

	public dfButton btnCollect;

	private static int rewardIndex;

	/// <summary>
	/// The first five entries are coin amounts; 999 and 666 are markers that Start and OnClick map
	/// to a flashbang and a grenade.
	/// </summary>
	private static int[] dailyReward = new int[7] { 200, 500, 1000, 1200, 350, 999, 666 };

	private void Start()
	{
		// The int overload excludes the upper bound, so the index is 0 to 6 and covers all seven
		// entries.
		rewardIndex = UnityEngine.Random.Range(0, 7);
		lblTitle.Text = Language.DAILY_TITLE;
		if (dailyReward[rewardIndex] == 200)
		{
			if (Language.isEnglish)
			{
				lblInfoGift.Text = "YOU HAVE COLLECT 200&";
			}
			else
			{
				lblInfoGift.Text = "BẠN NHẬN ĐƯỢC 200&";
			}
		}
		else if (dailyReward[rewardIndex] == 500)
		{
			if (Language.isEnglish)
			{
				lblInfoGift.Text = "YOU HAVE COLLECT 500&";
			}
			else
			{
				lblInfoGift.Text = "BẠN NHẬN ĐƯỢC 500&";
			}
		}
		else if (dailyReward[rewardIndex] == 1000)
		{
			if (Language.isEnglish)
			{
				lblInfoGift.Text = "YOU HAVE COLLECT 1000&";
			}
			else
			{
				lblInfoGift.Text = "BẠN NHẬN ĐƯỢC 1000&";
			}
		}
		else if (dailyReward[rewardIndex] == 1200)
		{
			if (Language.isEnglish)
			{
				lblInfoGift.Text = "YOU HAVE COLLECT 1200&";
			}
			else
			{
				lblInfoGift.Text = "BẠN NHẬN ĐƯỢC 1200&";
			}
		}
		else if (dailyReward[rewardIndex] == 350)
		{
			if (Language.isEnglish)
			{
				lblInfoGift.Text = "YOU HAVE COLLECT 350&";
			}
			else
			{
				lblInfoGift.Text = "BẠN NHẬN ĐƯỢC 350&";
			}
		}
		else if (dailyReward[rewardIndex] == 999)
		{
			if (Language.isEnglish)
			{
				lblInfoGift.Text = "YOU HAVE COLLECT ONE FLASHBANG";
			}
			else
			{
				lblInfoGift.Text = "BẠN NHẬN ĐƯỢC MỘT QUẢ BOM MÙ";
			}
		}
		else if (dailyReward[rewardIndex] == 666)
		{
			if (Language.isEnglish)
			{
				lblInfoGift.Text = "YOU HAVE COLLECT ONE GRENADE";
			}
			else
			{
				lblInfoGift.Text = "BẠN NHẬN ĐƯỢC MỘT QUẢ BOM NỔ";
			}
		}
		lblGift.Text = Language.DAILY_GIFT;
		btnCollect.Text = Language.DAILY_COLLECT;
		if (UserProfile.isFirstTime == 1)
		{
			ChooseMapSetLang.currentDate = DateTime.Now;
			lastPlay = ChooseMapSetLang.currentDate;
		}
		// This overwrites the first-time values set just above, so lastPlay always comes from
		// ChooseMapSetLang.lastPlayBinary.
		ChooseMapSetLang.currentDate = DateTime.Now;
		// FromBinary expects a value made by ToBinary, the same form SaveLastPlayDate writes.
		lastPlay = DateTime.FromBinary(ChooseMapSetLang.lastPlayBinary);
		difference = ChooseMapSetLang.currentDate - lastPlay;
	}

	private void SaveLastPlayDate()
	{
		PlayerPrefs.SetString("LastPlayDate", DateTime.Now.ToBinary().ToString());
	}

	public void OnClick(dfControl control, dfMouseEventArgs mouseEvent)
	{
		// The test is strictly more than 24 hours: a last play 30 hours ago gives TotalHours 30
		// and a gift, while exactly 24.0 gives none.
		if (difference.TotalHours > 24.0)
		{
			if (dailyReward[rewardIndex] == 200)
			{
				UserProfile.coin += 200;
			}
			else if (dailyReward[rewardIndex] == 500)
			{
				UserProfile.coin += 500;
			}
			else if (dailyReward[rewardIndex] == 1000)
			{
				UserProfile.coin += 1000;
			}
			else if (dailyReward[rewardIndex] == 1200)
			{
				UserProfile.coin += 1200;
			}
			else if (dailyReward[rewardIndex] == 350)
			{
				UserProfile.coin += 350;
			}
			else if (dailyReward[rewardIndex] == 999)
			{
				// Slot 1 holds flashbangs and slot 0 grenades, matching the labels chosen in
				// Start.
				UserProfile.playerSpecialWeapons[1]++;
			}
			else if (dailyReward[rewardIndex] == 666)
			{
				UserProfile.playerSpecialWeapons[0]++;
			}
		}
		// The steps below run even when no gift was added, so the saved play time moves to now
		// either way.
		control.IsVisible = false;
		SaveLastPlayDate();
		mainPanel.SetActive(true);
		dailyPanel.SetActive(false);
		UserProfile.SaveAll();
	}
}
