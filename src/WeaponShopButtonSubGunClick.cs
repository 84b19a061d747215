/*
 * Runs one sub-gun card in the weapon shop, where a per-card mode value decides whether a click
 * buys the gun or equips it. Start reads the saved ownership flag and equipped slot from
 * UserProfile to pick that mode, and totals the player's map stars. OnClick, branching on the
 * clicked control's name, either charges coins after a coin check and a star check and then writes
 * the gun's owned flag and starting ammo, or makes the gun the current sub-gun. Every click then
 * reformats the coin balance onto btnMoney and saves the profile, and LateUpdate keeps the
 * equipped marker matched to UserProfile.currentSubgun every frame.
 */
using UnityEngine;

public class WeaponShopButtonSubGunClick : MonoBehaviour
{
	public dfButton btnEquip;
	public dfButton btnMoney;
	public dfButton btnOK;
	public GameObject panelError;
	public GameObject spEquip;
	/// <summary>
	/// Coin price charged on purchase; each card instance holds its own price.
	/// </summary>
	public int moneyGun;
	public dfLabel lbl;
	/// <summary>
	/// Slot this card stands for. It is written to currentSubgun on equip and compared against it
	/// in Start and LateUpdate, while the purchase branches write fixed slots chosen by button
	/// name, not this value.
	/// </summary>
	public int index;
	/// <summary>
	/// i is the card's mode: 1 means a click tries to buy and 2 means a click equips. currentStar
	/// is the sum of all map stars, filled once in Start.
	/// </summary>
	private int i = 1,currentStar;
	// Use this for initialization

	private void Start () {
		// An owned gun (flag 1) starts in equip mode, and its button text switches from the buy
		// text.
		if(UserProfile.playerSubgun[index]==1)
		{
			i = 2;
			if(Language.isEnglish)
			{
				btnEquip.Text = "EQUIP";
			}else{
				btnEquip.Text = "DÙNG";
			}
		}
		// The currently equipped gun also goes to equip mode and shows its marker with the button
		// disabled, so it cannot be equipped again.
		if(index == UserProfile.currentSubgun)
		{
			i = 2;
			if(Language.isEnglish)
			{
				spEquip.SetActive(true);
				btnEquip.IsEnabled = false;
				btnEquip.Text = "EQUIP";
			}else{
				spEquip.SetActive(true);
				btnEquip.IsEnabled = false;
				btnEquip.Text = "DÙNG";
			}
		}
		// This loop variable shadows the mode field only inside the loop, so the field keeps the
		// value set above. Stars are totalled once here, so stars earned later while this card
		// exists are not seen by it.
		for(int i =0;i<UserProfile.mapStars.Length;i++)
		{
			currentStar += UserProfile.mapStars[i];
		}
	}
	public void OnClick(dfControl control, dfMouseEventArgs mouseEvent)
	{
				// The clicked control's name picks the branch. A name that matches none goes
				// straight to the coin refresh and save below.
				if(control.name == "Button Equiq DESERTEAGLE")
				{	
						// In buy mode the coin check comes first and the star check against this
						// gun's required star count comes second, and coins are deducted only when
						// both pass. Example: with 500 coins, a price of 300 and 10 stars against
						// a requirement of 12, the star error shows and all 500 coins stay.
						if(i == 1)
						{
							//check if enough money or not
							if(UserProfile.coin>=moneyGun)
							{
							if(currentStar>=UserProfile.playerSubgunStar[0])
							{
							UserProfile.coin -= moneyGun;
							GoogleAnalytics.LogScreen("Level: "+UserProfile.lockMission +" - Buy DE");
								if(Language.isEnglish)
								{
									btnEquip.Text = "EQUIP";
								}else{
									btnEquip.Text = "DÙNG";
								}
								// After a purchase the card is in equip mode but not yet equipped,
								// so a second click takes the i==2 branch to equip it.
								i=2;
								// Marks the gun as owned and seeds both of its ammo counters.
								UserProfile.playerSubgun[0]=1;
								UserProfile.playerSubgunAmmo[0]=7;
								UserProfile.playerSubgunAmmoSec[0]=35;
							}else{
								panelError.SetActive(true);
								if(Language.isEnglish)
								{
									lbl.Text = "YOU NEED MORE STAR TO UNLOCK THIS GUN.";
								}else{
									lbl.Text = "BẠN CẦN THÊM SAO THỂ MỞ KHÓA SÚNG NÀY.";
								}
							}
							}else{
								panelError.SetActive(true);
								if(Language.isEnglish)
								{
									lbl.Text = "YOU DON'T HAVE ENOUGH MONEY.";
								}else{
									lbl.Text = "BẠN KHÔNG CÓ ĐỦ TIỀN.";
								}
							}

						}else if(i==2)
						{
						// Equip: storing index here is what LateUpdate on every other sub-gun card
						// reads to hide its own marker.
						UserProfile.currentSubgun = index;
						spEquip.SetActive(true);
						btnEquip.IsEnabled = false;
						}
				}else if(control.name == "Button Equiq FIVESEVEN")
				{
							if(i == 1)
						{
							//check if enough money or not
							if(UserProfile.coin>=moneyGun)
							{
								if(currentStar>=UserProfile.playerSubgunStar[1])
								{
							UserProfile.coin -= moneyGun;
							GoogleAnalytics.LogScreen("Level: "+UserProfile.lockMission +" - Buy FiveSeven");
								if(Language.isEnglish)
								{
									btnEquip.Text = "EQUIP";
									btnEquip.Padding.left =0;
								}else{
									btnEquip.Text = "DÙNG";
									btnEquip.Padding.left =0;
								}
								i=2;
								UserProfile.playerSubgun[1]=1;
								UserProfile.playerSubgunAmmo[1]=20;
								UserProfile.playerSubgunAmmoSec[1]=50;
								}else{
									panelError.SetActive(true);
									if(Language.isEnglish)
									{
										lbl.Text = "YOU NEED MORE STAR TO UNLOCK THIS GUN.";
									}else{
										lbl.Text = "BẠN CẦN THÊM SAO THỂ MỞ KHÓA SÚNG NÀY.";
									}
								}
							}else{
								panelError.SetActive(true);
								if(Language.isEnglish)
								{
									lbl.Text = "YOU DON'T HAVE ENOUGH MONEY.";
								}else{
									lbl.Text = "BẠN KHÔNG CÓ ĐỦ TIỀN.";
								}
							}
						}else if(i==2)
						{
						UserProfile.currentSubgun = index;
						spEquip.SetActive(true);
						btnEquip.IsEnabled = false;
						}
				}else if(control.name == "Button Equiq COLTA ANACONDA")
				{
							if(i == 1)
						{
							//check if enough money or not
							if(UserProfile.coin>=moneyGun)
							{
								if(currentStar>=UserProfile.playerSubgunStar[3])
								{
							UserProfile.coin -= moneyGun;
							GoogleAnalytics.LogScreen("Level: "+UserProfile.lockMission +" - Buy Anaconda");
								if(Language.isEnglish)
								{
									btnEquip.Text = "EQUIP";
									btnEquip.Padding.left =0;
								}else{
									btnEquip.Text = "DÙNG";
									btnEquip.Padding.left =0;
								}
								i=2;
								UserProfile.playerSubgun[3]=1;
								UserProfile.playerSubgunAmmo[3]=6;
								UserProfile.playerSubgunAmmoSec[3]=30;
								}else{
									panelError.SetActive(true);
									if(Language.isEnglish)
									{
										lbl.Text = "YOU NEED MORE STAR TO UNLOCK THIS GUN.";
									}else{
										lbl.Text = "BẠN CẦN THÊM SAO THỂ MỞ KHÓA SÚNG NÀY.";
									}
								}
							}else{
								panelError.SetActive(true);
								if(Language.isEnglish)
								{
									lbl.Text = "YOU DON'T HAVE ENOUGH MONEY.";
								}else{
									lbl.Text = "BẠN KHÔNG CÓ ĐỦ TIỀN.";
								}
							}
						}else if(i==2)
						{
						UserProfile.currentSubgun = index;
						spEquip.SetActive(true);
						btnEquip.IsEnabled = false;
						}
				}else if(control.name == "Button Equiq M9A1")
				{
							if(i == 1)
						{
							//check if enough money or not
							if(UserProfile.coin>=moneyGun)
							{
								if(currentStar>=UserProfile.playerSubgunStar[5])
								{
								UserProfile.coin -= moneyGun;
							GoogleAnalytics.LogScreen("Level: "+UserProfile.lockMission +" - Buy M9A1");
								if(Language.isEnglish)
								{
									btnEquip.Text = "EQUIP";
									btnEquip.Padding.left =0;
								}else{
									btnEquip.Text = "DÙNG";
									btnEquip.Padding.left =0;
								}
								i=2;
								UserProfile.playerSubgun[5]=1;
								UserProfile.playerSubgunAmmo[5]=15;
								UserProfile.playerSubgunAmmoSec[5]=45;
								}else{
									panelError.SetActive(true);
									if(Language.isEnglish)
									{
										lbl.Text = "YOU NEED MORE STAR TO UNLOCK THIS GUN.";
									}else{
										lbl.Text = "BẠN CẦN THÊM SAO THỂ MỞ KHÓA SÚNG NÀY.";
									}
								}
							}else{
								panelError.SetActive(true);
								if(Language.isEnglish)
								{
									lbl.Text = "YOU DON'T HAVE ENOUGH MONEY.";
								}else{
									lbl.Text = "BẠN KHÔNG CÓ ĐỦ TIỀN.";
								}
							}
						}else if(i==2)
						{
						UserProfile.currentSubgun = index;
						spEquip.SetActive(true);
						btnEquip.IsEnabled = false;
						}
				}else if(control.name == "Button Equiq LASER")
				{
							if(i == 1)
						{
							//check if enough money or not
							if(UserProfile.coin>=moneyGun)
							{
								if(currentStar>=UserProfile.playerSubgunStar[4])
								{
								UserProfile.coin -= moneyGun;
							GoogleAnalytics.LogScreen("Level: "+UserProfile.lockMission +" - Buy Laser gun");
								if(Language.isEnglish)
								{
									btnEquip.Text = "EQUIP";
									btnEquip.Padding.left =0;
								}else{
									btnEquip.Text = "DÙNG";
									btnEquip.Padding.left =0;
								}
								i=2;
								UserProfile.playerSubgun[4]=1;
								UserProfile.playerSubgunAmmo[4]=5;
								UserProfile.playerSubgunAmmoSec[4]=20;
								}else{
									panelError.SetActive(true);
									if(Language.isEnglish)
									{
										lbl.Text = "YOU NEED MORE STAR TO UNLOCK THIS GUN.";
									}else{
										lbl.Text = "BẠN CẦN THÊM SAO THỂ MỞ KHÓA SÚNG NÀY.";
									}
								}
							}else{
								panelError.SetActive(true);
								if(Language.isEnglish)
								{
									lbl.Text = "YOU DON'T HAVE ENOUGH MONEY.";
								}else{
									lbl.Text = "BẠN KHÔNG CÓ ĐỦ TIỀN.";
								}
							}
						}else if(i==2)
						{
						UserProfile.currentSubgun = index;
						spEquip.SetActive(true);
						btnEquip.IsEnabled = false;
						}
				}else if(control.name == "Button Equiq GLOCK18")
				{
						// This branch equips without any mode, coin or star check.
						UserProfile.currentSubgun = index;
						spEquip.SetActive(true);
						btnEquip.IsEnabled = false;
				}
			// Shows the balance with a dot before every third digit, counted from the right.
			// Walking from the last character leftwards means each insert only shifts characters
			// already passed. Example: 1234567 gets a dot at position 4, giving 1234.567, then at
			// position 1, giving 1.234.567.
			string coinView = UserProfile.coin.ToString();
			int digitCount =0;
			for(int i = coinView.Length-1;i>=0;i--)
			{
				digitCount++;
				if(digitCount%3==0 && i > 0)
				{
					coinView= coinView.Insert(i,".");
				}
			}
			btnMoney.Text = coinView;
			// Saves after every click, including failed purchases and unmatched names.
			UserProfile.SaveAll();

	}
	/// <summary>
	/// LateUpdate runs each frame after all Update calls. When another card changes currentSubgun,
	/// this card hides its marker and re-enables its button on the next frame.
	/// </summary>
	private void LateUpdate() 
	{
		if(index != UserProfile.currentSubgun)		{
						spEquip.SetActive(false);
						btnEquip.IsEnabled = true;
		}else{
			spEquip.SetActive(true);
			btnEquip.IsEnabled = false;
			if(Language.isEnglish)
				{
					btnEquip.Text = "EQUIP";
				}else{
					btnEquip.Text = "DÙNG";
				}
		}
	}
	}
