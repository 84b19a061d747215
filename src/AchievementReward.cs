/*
 * Drives one reward-claim button on the achievement screen. On enable it reads the achievement and
 * reward slots at indexReward: an earned achievement (flag 1) enables the button, and a cleared
 * reward flag (0) hides it. A click picks the reward by the button's GameObject name, adds that
 * many coins, clears the reward flag at a hard-coded slot, hides the button and then saves the
 * profile.
 */
using UnityEngine;

public class AchievementReward : MonoBehaviour {
	public int indexReward;
	private dfButton btnGetReward; 
	void OnEnable(){
		// The button is looked up on this same GameObject and cached for OnClick, so OnClick
		// relies on OnEnable having run first.
		btnGetReward = GetComponent<dfButton>();
		// This only turns the button on; an unearned achievement leaves the button in whatever
		// enabled state it already has.
		if(UserProfile.playerAchievements[indexReward] == 1){
			btnGetReward.IsEnabled = true;
		}
		if(UserProfile.achievementsRewards[indexReward] == 0){
			btnGetReward.IsVisible = false;
		}
	}
		
	public void OnClick(dfControl control, dfMouseEventArgs mouseEvent){
		
		// The slots here are fixed per name and ignore indexReward, so a button's name and its
		// indexReward must point at the same slot for OnEnable to hide it after claiming; for
		// example, Get Button NA pays 5000 coins and clears slot 15.
		if(btnGetReward.name == "Get Button BODYBAGGER"){
			UserProfile.coin += 100;
			UserProfile.achievementsRewards[0] = 0;
			btnGetReward.IsVisible = false;
		}else if(btnGetReward.name == "Get Button CORPSEMAN"){
			UserProfile.coin += 200;
			UserProfile.achievementsRewards[1] = 0;
			btnGetReward.IsVisible = false;
		}else if(btnGetReward.name == "Get Button WARRIOR"){
			UserProfile.coin += 1000;
			UserProfile.achievementsRewards[2] = 0;
			btnGetReward.IsVisible = false;
		}else if(btnGetReward.name == "Get Button GOW"){
			UserProfile.coin += 20000;
			UserProfile.achievementsRewards[3] = 0;
			btnGetReward.IsVisible = false;
		}else if(btnGetReward.name == "Get Button HE"){
			UserProfile.coin += 200;
			UserProfile.achievementsRewards[4] = 0;
			btnGetReward.IsVisible = false;
		}else if(btnGetReward.name == "Get Button GLOCK18"){
			UserProfile.coin += 200;
			UserProfile.achievementsRewards[5] = 0;
			btnGetReward.IsVisible = false;
		}else if(btnGetReward.name == "Get Button DEMOLITION"){
			UserProfile.coin += 100;
			UserProfile.achievementsRewards[6] = 0;
			btnGetReward.IsVisible = false;
		}else if(btnGetReward.name == "Get Button PISTOL"){
			UserProfile.coin += 200;
			UserProfile.achievementsRewards[7] = 0;
			btnGetReward.IsVisible = false;
		}else if(btnGetReward.name == "Get Button M249"){
			UserProfile.coin += 200;
			UserProfile.achievementsRewards[8] = 0;
			btnGetReward.IsVisible = false;
		}else if(btnGetReward.name == "Get Button AWP"){
			UserProfile.coin += 1000;
			UserProfile.achievementsRewards[9] = 0;
			btnGetReward.IsVisible = false;
		}else if(btnGetReward.name == "Get Button M4A1"){
			UserProfile.coin += 2000;
			UserProfile.achievementsRewards[10] = 0;
			btnGetReward.IsVisible = false;
		}else if(btnGetReward.name == "Get Button BSZ"){
			UserProfile.coin += 500;
			UserProfile.achievementsRewards[11] = 0;
			btnGetReward.IsVisible = false;
		}else if(btnGetReward.name == "Get Button AK47"){
			UserProfile.coin += 200;
			UserProfile.achievementsRewards[12] = 0;
			btnGetReward.IsVisible = false;
		}else if(btnGetReward.name == "Get Button TTHW"){
			UserProfile.coin += 300;
			UserProfile.achievementsRewards[13] = 0;
			btnGetReward.IsVisible = false;
		}else if(btnGetReward.name == "Get Button BA"){
			UserProfile.coin += 300;
			UserProfile.achievementsRewards[14] = 0;
			btnGetReward.IsVisible = false;
		}else if(btnGetReward.name == "Get Button NA"){
			UserProfile.coin += 5000;
			UserProfile.achievementsRewards[15] = 0;
			btnGetReward.IsVisible = false;
		}else if(btnGetReward.name == "Get Button PM"){
			UserProfile.coin += 400;
			UserProfile.achievementsRewards[16] = 0;
			btnGetReward.IsVisible = false;
		}else if(btnGetReward.name == "Get Button CD"){
			UserProfile.coin += 200;
			UserProfile.achievementsRewards[17] = 0;
			btnGetReward.IsVisible = false;
		}else if(btnGetReward.name == "Get Button THB"){
			UserProfile.coin += 2000;
			UserProfile.achievementsRewards[18] = 0;
			btnGetReward.IsVisible = false;
		}else if(btnGetReward.name == "Get Button FIVESEVEN"){
			UserProfile.coin += 250;
			UserProfile.achievementsRewards[19] = 0;
			btnGetReward.IsVisible = false;
		}
		// Saves after every click, including one whose name matches no branch and changes nothing.
		UserProfile.SaveAll();
	}
}
