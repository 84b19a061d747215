/*
 * Tests that loading the Root scene reaches ChooseMap with first-run values, and that a saved
 * isEnglish of 0 turns Language.isEnglish off after a restart.
 */
using UnityEngine;
using UnityEngine.Hosting;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests : GameTest
{
	void StartGame()
	{
		Host.LoadScene("Root", () => Make<RootStartScript>("Root"));
		// The test fails unless ChooseMap becomes the active scene within RunUntil's limit of 5.
		Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "ChooseMap", 5));
	}

	[Fact]
	public void J1_FirstStartSeedsAndOpensChooseMap()
	{
		StartGame();
		Assert.Equal(800, Screen.width);
		Assert.Equal(480, Screen.height);
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		Assert.Equal(500000, UserProfile.coin);
		Assert.Equal(1, UserProfile.playerPrigun[7]);
		Assert.True(Language.isEnglish);
		Assert.Equal(1, GameSetting.isEnglish);
	}

	[Fact]
	public void J1_SavedVietnameseFlagSwitchesTheTexts()
	{
		StartGame();
		GameSetting.isEnglish = 0;
		// Saved before Restart so the second start reads 0 rather than the first-run value of 1.
		GameSetting.SaveAll();
		Restart();
		StartGame();
		Assert.False(Language.isEnglish);
	}
}
