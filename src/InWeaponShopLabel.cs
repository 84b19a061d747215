/*
 * Fills the weapon shop's button and label texts from Language each time the panel is enabled. It
 * also keeps the coin button showing UserProfile.coin with a dot every three digits from the
 * right, and refreshes that in LateUpdate.
 */
using UnityEngine;

public class InWeaponShopLabel : MonoBehaviour 
{
	public dfButton btnMission;
	public dfButton btnWeapon;
	public dfButton btnAchievement;
	public dfButton btnMoney;
	public dfButton btnYes;
	public dfButton btnNo;
	public dfLabel lblInfoSkill;
	public dfLabel lblSkill;
	public dfLabel lblBACKPACK;
	public dfLabel lblGLOVES;
	public dfLabel lblKEVLAR;
	public dfLabel lblSILENCER;
	public dfLabel lblSTOCK;
	public dfLabel lblErrTitle;
	public dfLabel lblErrDes;
	
	void OnEnable () 
	{
		btnMission.Text = Language.MISSION;
		btnWeapon.Text = Language.WEAPONS;
		btnAchievement.Text = Language.ACHIEVEMENT;
		btnNo.Text = Language.BUTTON_NO;
		btnYes.Text = Language.BUTTON_YES;
		lblSkill.Text = Language.SKILL;
		lblBACKPACK.Text = Language.BACKPACK;
		lblGLOVES.Text = Language.GLOVES;
		lblKEVLAR.Text = Language.KEVLAR;
		lblSILENCER.Text = Language.SILENCER;
		lblSTOCK.Text = Language.STOCK;
		lblErrDes.Text = Language.WAR_DES;
		lblErrTitle.Text = Language.WAR_TITLE;
		string coinView = UserProfile.coin.ToString();
		int count = 0;
		// Walks the digits right to left, and an insert at i shifts only the characters after it,
		// so smaller indices stay valid. Example: 1234567 gets a dot at 4, then at 1, giving
		// 1.234.567; the i > 0 test keeps 123456 from getting a leading dot.
		for (int i = coinView.Length - 1; i >=0; i --){
			count ++;
			if (count %3 == 0 && i > 0) coinView = coinView.Insert(i, ".");
		}
		btnMoney.Text = coinView;
	}

	void LateUpdate()
	{
		// The label is compared with the unformatted number, so from 1000 upward it never matches
		// and is rebuilt every frame; below 1000 it is rebuilt only on a change.
		if (btnMoney.Text != UserProfile.coin.ToString())
		{
			string coinView = UserProfile.coin.ToString();
			int count = 0;
			for (int i = coinView.Length - 1; i >=0; i --){
				count ++;
				if (count %3 == 0 && i > 0) coinView = coinView.Insert(i, ".");
			}
			btnMoney.Text = coinView;
		}
	}
}
