/*
 * Sells ammunition and throwables in the weapon shop and keeps one count label current.
 * UpdateBullet runs from LateUpdate every frame and uses the label's object name to copy the
 * matching UserProfile counter into that label, so a purchase shows up on the next frame without
 * the click handler touching the label. OnClick uses the clicked button's name to check the coin
 * balance and, for most guns, that the gun is owned. It then deducts a fixed price and adds a
 * fixed number of rounds or one throwable. Each click ends by reformatting the balance onto
 * btnMoney and saving the profile, whatever the branch did.
 */
using UnityEngine;

public class WeaponShopBuyBullet : MonoBehaviour
{
	/// <summary>
	/// The label this instance keeps current. Its GameObject name alone picks which counter it
	/// shows, and a name that matches no branch leaves its text unchanged.
	/// </summary>
	public dfLabel numOfBullet;
	public dfButton btnMoney;
	public GameObject panelError;
	public dfLabel lblError;
	/// <summary>
	/// Price for the current click, assigned in each branch just before the coin check; it carries
	/// nothing across clicks.
	/// </summary>
	private int bulletMoney;

	/// <summary>
	/// Refreshing every frame rather than on purchase means that counters changed by any code, such
	/// as OnClick on another instance, also show here.
	/// </summary>
	private void LateUpdate () 
	{
		UpdateBullet();
	}
	void UpdateBullet()
	{
		// Main-gun labels read playerPrigunAmmoSec, sub-gun labels read playerSubgunAmmoSec and
		// the three throwable labels read playerSpecialWeapons. Slot numbers must match those used
		// in OnClick. For example, M16 is slot 5, MP5 slot 7 and XM1014 slot 8, which is not their
		// order in this chain.
		if(numOfBullet.name =="Label NumberOfBullet M16")
		{
			numOfBullet.Text = UserProfile.playerPrigunAmmoSec[5].ToString();
		}else if(numOfBullet.name =="Label NumberOfBullet AKGOLD")
		{
			numOfBullet.Text = UserProfile.playerPrigunAmmoSec[0].ToString();
		}else if(numOfBullet.name =="Label NumberOfBullet AK")
		{
			numOfBullet.Text = UserProfile.playerPrigunAmmoSec[1].ToString();
		}else if(numOfBullet.name =="Label NumberOfBullet AWP")
		{
			numOfBullet.Text = UserProfile.playerPrigunAmmoSec[2].ToString();
		}else if(numOfBullet.name =="Label NumberOfBullet M3")
		{
			numOfBullet.Text = UserProfile.playerPrigunAmmoSec[3].ToString();
		}else if(numOfBullet.name =="Label NumberOfBullet M4A1")
		{
			numOfBullet.Text = UserProfile.playerPrigunAmmoSec[4].ToString();
		}else if(numOfBullet.name =="Label NumberOfBullet M249")
		{
			numOfBullet.Text = UserProfile.playerPrigunAmmoSec[6].ToString();
		}else if(numOfBullet.name =="Label NumberOfBullet XM1014")
		{
			numOfBullet.Text = UserProfile.playerPrigunAmmoSec[8].ToString();
		}else if(numOfBullet.name == "Label NumberOfBullet MP5")
		{
			numOfBullet.Text = UserProfile.playerPrigunAmmoSec[7].ToString();
		}else if(numOfBullet.name == "Label NumberOfBullet DESERTEAGLE")
		{
			numOfBullet.Text = UserProfile.playerSubgunAmmoSec[0].ToString();
		}else if(numOfBullet.name == "Label NumberOfBullet FIVESEVEN")
		{
			numOfBullet.Text = UserProfile.playerSubgunAmmoSec[1].ToString();
		}else if(numOfBullet.name == "Label NumberOfBullet GLOCK18")
		{
			numOfBullet.Text = UserProfile.playerSubgunAmmoSec[2].ToString();
		}else if(numOfBullet.name == "Label NumberOfBullet COLTA ANACONDA")
		{
			numOfBullet.Text = UserProfile.playerSubgunAmmoSec[3].ToString();
		}else if(numOfBullet.name == "Label NumberOfBullet LASER")
		{
			numOfBullet.Text = UserProfile.playerSubgunAmmoSec[4].ToString();
		}else if(numOfBullet.name == "Label NumberOfBullet M9A1")
		{
			numOfBullet.Text = UserProfile.playerSubgunAmmoSec[5].ToString();
		}else if(numOfBullet.name == "Label NumberOfFLASHBANG")
		{
			numOfBullet.Text = UserProfile.playerSpecialWeapons[1].ToString();
		}else if(numOfBullet.name == "Label NumberOfGRENADE")
		{
			numOfBullet.Text = UserProfile.playerSpecialWeapons[0].ToString();
		}else if(numOfBullet.name == "Label NumberOfMOLOTOVCOKTAIL")
		{
			numOfBullet.Text = UserProfile.playerSpecialWeapons[2].ToString();
		}
		
	}
	/// <summary>
	/// Each click is matched to one product by control name. A name that matches none changes no
	/// counter but still refreshes the coin label and saves.
	/// </summary>
	public void OnClick(dfControl control, dfMouseEventArgs mouseEvent)
	{
			// Each ammo branch checks money before ownership, so a player short of coins sees the
			// money error even for a gun they do not own. The price is deducted and the fixed
			// round count added only when both checks pass. Example: with 120 coins and the M16
			// owned, the player keeps 20 coins and gains 20 rounds; with 90 coins, the money error
			// shows and nothing changes.
			if(control.name == "Button Bullet M16")
					 {

						bulletMoney = 100;
						if(UserProfile.coin>=bulletMoney)
						{
							// An ownership flag of 1 in playerPrigun means owned. Any other value
							// shows the buy-gun prompt and keeps the coins.
							if(UserProfile.playerPrigun[5]==1)
							{
							UserProfile.coin -= bulletMoney;
							UserProfile.playerPrigunAmmoSec[5]+=20;
							}else{
								panelError.SetActive(true);
								if(Language.isEnglish)
								{
									lblError.Text = "YOU CAN NOT BUY BULLET BECAUSE YOU DON'T HAVE THIS GUN.DO YOU WANT TO BUY GUN?";
								}else{
									lblError.Text = "BẠN KHÔNG THỂ MUA ĐẠN VÌ BẠN CHƯA CÓ SÚNG NÀY. BẠN CÓ MUỐN MUA SÚNG?";
								}
							}
						}else{
							panelError.SetActive(true);
							if(Language.isEnglish)
							{
								lblError.Text = "YOU DON'T HAVE ENOUGH MONEY.";
							}else{
								lblError.Text = "BẠN KHÔNG CÓ ĐỦ TIỀN.";
							}
						}
					 }
					else if(control.name =="Button Bullet AKGOLD")
					{
						// Prices and round counts differ per gun: this slot costs 250 for 35
						// rounds, the AWP 250 for 10, the M249 350 for 50, and the remaining main
						// guns 100.
						bulletMoney = 250;
						if(UserProfile.coin>=bulletMoney)
						{
							if(UserProfile.playerPrigun[0]==1)
							{	
							UserProfile.coin -= bulletMoney;
							UserProfile.playerPrigunAmmoSec[0]+=35;
							}else{
								panelError.SetActive(true);
								if(Language.isEnglish)
								{
									lblError.Text = "YOU CAN NOT BUY BULLET BECAUSE YOU DON'T HAVE THIS GUN.DO YOU WANT TO BUY GUN?";
								}else{
									lblError.Text = "BẠN KHÔNG THỂ MUA ĐẠN VÌ BẠN CHƯA CÓ SÚNG NÀY. BẠN CÓ MUỐN MUA SÚNG?";
								}
							}
						}else{
							panelError.SetActive(true);
							if(Language.isEnglish)
							{
								lblError.Text = "YOU DON'T HAVE ENOUGH MONEY.";
							}else{
								lblError.Text = "BẠN KHÔNG CÓ ĐỦ TIỀN.";
							}
						}
					}
					else if(control.name =="Button Bullet AK47")
					 {
						// This button name ends in AK47 while its label is named AK; both map to
						// slot 1.
						bulletMoney =100;
						if(UserProfile.coin>=bulletMoney)
						{
							if(UserProfile.playerPrigun[1]==1)
							{	
							UserProfile.coin -= bulletMoney;
							UserProfile.playerPrigunAmmoSec[1]+=30;
							}else{
								panelError.SetActive(true);
								if(Language.isEnglish)
								{
									lblError.Text = "YOU CAN NOT BUY BULLET BECAUSE YOU DON'T HAVE THIS GUN.DO YOU WANT TO BUY GUN?";
								}else{
									lblError.Text = "BẠN KHÔNG THỂ MUA ĐẠN VÌ BẠN CHƯA CÓ SÚNG NÀY. BẠN CÓ MUỐN MUA SÚNG?";
								}
							}
						}else{
							panelError.SetActive(true);
							if(Language.isEnglish)
							{
								lblError.Text = "YOU DON'T HAVE ENOUGH MONEY.";
							}else{
								lblError.Text = "BẠN KHÔNG CÓ ĐỦ TIỀN.";
							}
						}

					 }
					 else if (control.name =="Button Bullet AWP")
					 {
						bulletMoney = 250;
						if(UserProfile.coin>=bulletMoney)
						{
							if(UserProfile.playerPrigun[2]==1)
							{	
							UserProfile.coin -= bulletMoney;
							UserProfile.playerPrigunAmmoSec[2]+=10;
							}else{
								panelError.SetActive(true);
								if(Language.isEnglish)
								{
									lblError.Text = "YOU CAN NOT BUY BULLET BECAUSE YOU DON'T HAVE THIS GUN.DO YOU WANT TO BUY GUN?";
								}else{
									lblError.Text = "BẠN KHÔNG THỂ MUA ĐẠN VÌ BẠN CHƯA CÓ SÚNG NÀY. BẠN CÓ MUỐN MUA SÚNG?";
								}
							}
						}else{
							panelError.SetActive(true);
							if(Language.isEnglish)
							{
								lblError.Text = "YOU DON'T HAVE ENOUGH MONEY.";
							}else{
								lblError.Text = "BẠN KHÔNG CÓ ĐỦ TIỀN.";
							}
						}
					 }
					else if(control.name =="Button Bullet M3")
					 {
						bulletMoney = 100;
						if(UserProfile.coin>=bulletMoney)
						{
							if(UserProfile.playerPrigun[3]==1)
							{	
							UserProfile.coin -= bulletMoney;
							UserProfile.playerPrigunAmmoSec[3]+=8;
							}else{
								panelError.SetActive(true);
								if(Language.isEnglish)
								{
									lblError.Text = "YOU CAN NOT BUY BULLET BECAUSE YOU DON'T HAVE THIS GUN.DO YOU WANT TO BUY GUN?";
								}else{
									lblError.Text = "BẠN KHÔNG THỂ MUA ĐẠN VÌ BẠN CHƯA CÓ SÚNG NÀY. BẠN CÓ MUỐN MUA SÚNG?";
								}
							}
						}else{
							panelError.SetActive(true);
							if(Language.isEnglish)
							{
								lblError.Text = "YOU DON'T HAVE ENOUGH MONEY.";
							}else{
								lblError.Text = "BẠN KHÔNG CÓ ĐỦ TIỀN.";
							}
						}
					 }else if(control.name =="Button Bullet M4A1")
					 {
						bulletMoney = 100;
						if(UserProfile.coin>=bulletMoney)
						{
							if(UserProfile.playerPrigun[4]==1)
							{	
							UserProfile.coin -= bulletMoney;
							UserProfile.playerPrigunAmmoSec[4]+=30;
							}else{
								panelError.SetActive(true);
								if(Language.isEnglish)
								{
									lblError.Text = "YOU CAN NOT BUY BULLET BECAUSE YOU DON'T HAVE THIS GUN.DO YOU WANT TO BUY GUN?";
								}else{
									lblError.Text = "BẠN KHÔNG THỂ MUA ĐẠN VÌ BẠN CHƯA CÓ SÚNG NÀY. BẠN CÓ MUỐN MUA SÚNG?";
								}
							}
						}else{
							panelError.SetActive(true);
							if(Language.isEnglish)
							{
								lblError.Text = "YOU DON'T HAVE ENOUGH MONEY.";
							}else{
								lblError.Text = "BẠN KHÔNG CÓ ĐỦ TIỀN.";
							}
						}
					 }else if(control.name =="Button Bullet M249")
					 {
						bulletMoney =350;
						if(UserProfile.coin>=bulletMoney)
						{
							if(UserProfile.playerPrigun[6]==1)
							{	
							UserProfile.coin -= bulletMoney;
							UserProfile.playerPrigunAmmoSec[6]+=50;
							}else{
								panelError.SetActive(true);
								if(Language.isEnglish)
								{
									lblError.Text = "YOU CAN NOT BUY BULLET BECAUSE YOU DON'T HAVE THIS GUN.DO YOU WANT TO BUY GUN?";
								}else{
									lblError.Text = "BẠN KHÔNG THỂ MUA ĐẠN VÌ BẠN CHƯA CÓ SÚNG NÀY. BẠN CÓ MUỐN MUA SÚNG?";
								}
							}
						}else{
							panelError.SetActive(true);
							if(Language.isEnglish)
							{
								lblError.Text = "YOU DON'T HAVE ENOUGH MONEY.";
							}else{
								lblError.Text = "BẠN KHÔNG CÓ ĐỦ TIỀN.";
							}
						}
					 }else if(control.name =="Button Bullet XM1014")
					 {
						bulletMoney = 100;
						if(UserProfile.coin>=bulletMoney)
						{
							if(UserProfile.playerPrigun[8]==1)
							{	
							UserProfile.coin -= bulletMoney;
							UserProfile.playerPrigunAmmoSec[8]+=7;
							}else{
								panelError.SetActive(true);
								if(Language.isEnglish)
								{
									lblError.Text = "YOU CAN NOT BUY BULLET BECAUSE YOU DON'T HAVE THIS GUN.DO YOU WANT TO BUY GUN?";
								}else{
									lblError.Text = "BẠN KHÔNG THỂ MUA ĐẠN VÌ BẠN CHƯA CÓ SÚNG NÀY. BẠN CÓ MUỐN MUA SÚNG?";
								}
							}
						}else{
							panelError.SetActive(true);
							if(Language.isEnglish)
							{
								lblError.Text = "YOU DON'T HAVE ENOUGH MONEY.";
							}else{
								lblError.Text = "BẠN KHÔNG CÓ ĐỦ TIỀN.";
							}
						}
					 }else if(control.name =="Button Bullet MP5")
					 {
						// MP5 and GLOCK18 skip the ownership check.
						bulletMoney = 100;
						if(UserProfile.coin>=bulletMoney)
						{
							UserProfile.coin -= bulletMoney;
							UserProfile.playerPrigunAmmoSec[7]+=30;
						}else{
							panelError.SetActive(true);
							if(Language.isEnglish)
							{
								lblError.Text = "YOU DON'T HAVE ENOUGH MONEY.";
							}else{
								lblError.Text = "BẠN KHÔNG CÓ ĐỦ TIỀN.";
							}
						}
					 }else if(control.name =="Button Bullet DESERTEAGLE")
					 {
						// Every sub-gun's ammo costs 50, and ownership is read from playerSubgun,
						// which the sub-gun cards set to 1 on purchase. For the sub-guns those
						// cards sell, the round count added here equals the ammo they write to
						// playerSubgunAmmo on purchase, such as 7 for this slot.
						bulletMoney = 50;
						if(UserProfile.coin>=bulletMoney)
						{
							if(UserProfile.playerSubgun[0]==1)
							{	
							UserProfile.coin -= bulletMoney;
							UserProfile.playerSubgunAmmoSec[0]+=7;
							}else{
								panelError.SetActive(true);
								if(Language.isEnglish)
								{
									lblError.Text = "YOU CAN NOT BUY BULLET BECAUSE YOU DON'T HAVE THIS GUN.DO YOU WANT TO BUY GUN?";
								}else{
									lblError.Text = "BẠN KHÔNG THỂ MUA ĐẠN VÌ BẠN CHƯA CÓ SÚNG NÀY. BẠN CÓ MUỐN MUA SÚNG?";
								}
							}
						}else{
							panelError.SetActive(true);
							if(Language.isEnglish)
							{
								lblError.Text = "YOU DON'T HAVE ENOUGH MONEY.";
							}else{
								lblError.Text = "BẠN KHÔNG CÓ ĐỦ TIỀN.";
							}
						}
					 }else if(control.name =="Button Bullet FIVESEVEN")
					 {
						bulletMoney = 50;
						if(UserProfile.coin>=bulletMoney)
						{
							if(UserProfile.playerSubgun[1]==1)
							{	
							UserProfile.coin -= bulletMoney;
							UserProfile.playerSubgunAmmoSec[1]+=20;
							}else{
								panelError.SetActive(true);
								if(Language.isEnglish)
								{
									lblError.Text = "YOU CAN NOT BUY BULLET BECAUSE YOU DON'T HAVE THIS GUN.DO YOU WANT TO BUY GUN?";
								}else{
									lblError.Text = "BẠN KHÔNG THỂ MUA ĐẠN VÌ BẠN CHƯA CÓ SÚNG NÀY. BẠN CÓ MUỐN MUA SÚNG?";
								}
							}
						}else{
							panelError.SetActive(true);
							if(Language.isEnglish)
							{
								lblError.Text = "YOU DON'T HAVE ENOUGH MONEY.";
							}else{
								lblError.Text = "BẠN KHÔNG CÓ ĐỦ TIỀN.";
							}
						}
					 }else if(control.name =="Button Bullet GLOCK18")
					 {
						// Slot 2 is the sub-gun that the sub-gun card equips without a purchase;
						// each buy here adds 18 rounds.
						bulletMoney = 50;
						if(UserProfile.coin>=bulletMoney)
						{
							UserProfile.coin -= bulletMoney;
							UserProfile.playerSubgunAmmoSec[2]+=18;
						}else{
							panelError.SetActive(true);
							if(Language.isEnglish)
							{
								lblError.Text = "YOU DON'T HAVE ENOUGH MONEY.";
							}else{
								lblError.Text = "BẠN KHÔNG CÓ ĐỦ TIỀN.";
							}
						}
					 }else if(control.name =="Button Bullet COLTA ANACONDA")
					 {
						bulletMoney = 50;
						if(UserProfile.coin>=bulletMoney)
						{
							if(UserProfile.playerSubgun[3] == 1)
							{	
							UserProfile.coin -= bulletMoney;
							UserProfile.playerSubgunAmmoSec[3]+=6;
							}else{
								panelError.SetActive(true);
								if(Language.isEnglish)
								{
									lblError.Text = "YOU CAN NOT BUY BULLET BECAUSE YOU DON'T HAVE THIS GUN.DO YOU WANT TO BUY GUN?";
								}else{
									lblError.Text = "BẠN KHÔNG THỂ MUA ĐẠN VÌ BẠN CHƯA CÓ SÚNG NÀY. BẠN CÓ MUỐN MUA SÚNG?";
								}
							}
						}else{
							panelError.SetActive(true);
							if(Language.isEnglish)
							{
								lblError.Text = "YOU DON'T HAVE ENOUGH MONEY.";
							}else{
								lblError.Text = "BẠN KHÔNG CÓ ĐỦ TIỀN.";
							}
						}
					 }else if(control.name =="Button Bullet LASER")
					 {
						bulletMoney = 50;
						if(UserProfile.coin>=bulletMoney)
						{
							if(UserProfile.playerSubgun[4]==1)
							{	
							UserProfile.coin -= bulletMoney;
							UserProfile.playerSubgunAmmoSec[4]+=5;
							}else{
								panelError.SetActive(true);
								if(Language.isEnglish)
								{
									lblError.Text = "YOU CAN NOT BUY BULLET BECAUSE YOU DON'T HAVE THIS GUN.DO YOU WANT TO BUY GUN?";
								}else{
									lblError.Text = "BẠN KHÔNG THỂ MUA ĐẠN VÌ BẠN CHƯA CÓ SÚNG NÀY. BẠN CÓ MUỐN MUA SÚNG?";
								}
							}
						}else{
							panelError.SetActive(true);
							if(Language.isEnglish)
							{
								lblError.Text = "YOU DON'T HAVE ENOUGH MONEY.";
							}else{
								lblError.Text = "BẠN KHÔNG CÓ ĐỦ TIỀN.";
							}
						}
					 }else if(control.name =="Button Bullet M9A1")
					{
						bulletMoney = 50;
						if(UserProfile.coin>=bulletMoney)
						{
							if(UserProfile.playerSubgun[5]==1)
							{	
							UserProfile.coin -= bulletMoney;
							UserProfile.playerSubgunAmmoSec[5]+=15;
							}else{
								panelError.SetActive(true);
								if(Language.isEnglish)
								{
									lblError.Text = "YOU CAN NOT BUY BULLET BECAUSE YOU DON'T HAVE THIS GUN.DO YOU WANT TO BUY GUN?";
								}else{
									lblError.Text = "BẠN KHÔNG THỂ MUA ĐẠN VÌ BẠN CHƯA CÓ SÚNG NÀY. BẠN CÓ MUỐN MUA SÚNG?";
								}
							}
						}else{
							panelError.SetActive(true);
							if(Language.isEnglish)
							{
								lblError.Text = "YOU DON'T HAVE ENOUGH MONEY.";
							}else{
								lblError.Text = "BẠN KHÔNG CÓ ĐỦ TIỀN.";
							}
						}
					}else if(control.name =="Button Buy FLASHBANG")
					{
						// Throwables cost far more, add one unit per click and need no ownership
						// check. Each purchase is logged to analytics together with the current
						// lockMission value.
						bulletMoney = 2800;
						if(UserProfile.coin>=bulletMoney)
						{
							UserProfile.coin -= bulletMoney;
							GoogleAnalytics.LogScreen("Level: "+UserProfile.lockMission +" - Buy FL");
							UserProfile.playerSpecialWeapons[1]+=1 ;
						}else{
							// On a shortfall only the panel is shown. lblError is not written, so
							// it keeps the last text set on it.
							panelError.SetActive(true);
						}
					}else if(control.name =="Button Buy GRENADE")
					{
						bulletMoney = 3000;
						if(UserProfile.coin>=bulletMoney)
						{
							UserProfile.coin -= bulletMoney;
							GoogleAnalytics.LogScreen("Level: "+UserProfile.lockMission +" - Buy HE");
							UserProfile.playerSpecialWeapons[0]+=1 ;
						}else{
							panelError.SetActive(true);
						}
					}else if(control.name =="Button Buy MOLOTOVCOKTAIL")
					{
						bulletMoney = 3500;
						if(UserProfile.coin>=bulletMoney)
						{
							UserProfile.coin -= bulletMoney;
							GoogleAnalytics.LogScreen("Level: "+UserProfile.lockMission +" - Buy Molotov");
							UserProfile.playerSpecialWeapons[2]+=1 ;
						}else{
							panelError.SetActive(true);
						}
					}
			// Uses the same formatting as the sub-gun cards, with a dot before every third digit
			// from the right. Example: 2800 gets a dot at position 1 and becomes 2.800.
			string coinView = UserProfile.coin.ToString();
			int digitCount =0;
			for(int j = coinView.Length-1;j>=0;j--)
			{
				digitCount++;
				if(digitCount%3==0 && j > 0)
				{
					coinView= coinView.Insert(j,".");
				}
			}
			btnMoney.Text = coinView;
			// Saving after every click stores the deducted coins and added counters even when the
			// click failed a check or matched no branch.
			UserProfile.SaveAll();
	}

}
