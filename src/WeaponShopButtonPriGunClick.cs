/*
 * Runs one primary-gun shop button. Start reads the saved ownership and selection from UserProfile
 * and totals the stars earned across maps. A click buys the gun if the coins suffice, and for most
 * guns the star total too; once the gun is owned, a click selects it instead. Buying and selecting
 * take two separate clicks, because a purchase only records ownership and starting ammo.
 * LateUpdate keeps the equipped marker matching UserProfile.currentPrigun, so equipping one gun
 * makes the other instances unmark themselves on the next frame. Each click ends by redrawing the
 * dot-grouped coin balance and saving the profile.
 */
using UnityEngine;

public class WeaponShopButtonPriGunClick : MonoBehaviour {

	/// <summary>
	/// Relabeled with the equip text once the gun is owned, and disabled while this gun is
	/// selected.
	/// </summary>
	public dfButton btnEquip;
	public dfButton btnMoney;
	public GameObject panelError;
	public GameObject spEquip;
	
	/// <summary>
	/// Coin price; a purchase needs a balance of at least this, so an exact balance can buy.
	/// </summary>
	public int moneyGun;

	/// <summary>
	/// Error text inside panelError, set to the money or the star message depending on which check
	/// failed.
	/// </summary>
	public dfLabel lbl;
	// dùng để hiển thị thông báo muốn mở khóa cây súng này cần thêm bao nhiêu sao
	public int index;
	/// <summary>
	/// Found by name in Start; GameObject.Find returns null when no active object has that name,
	/// and the GetComponent call then throws.
	/// </summary>
	private dfLabel NumberOfStar;
	/// <summary>
	/// Sum of UserProfile.mapStars, built once in Start and compared with the playerPrigunStar
	/// thresholds.
	/// </summary>
	private int currentStar;
	/// <summary>
	/// 1 means not yet bought, 2 means bought; a click in state 2 equips instead of buying.
	/// </summary>
	private int i = 1;


	void Start () 
	{
		// Owned guns go straight to the equip state, so the next click selects the gun instead of
		// charging for it.
		if (UserProfile.playerPrigun[index] == 1) 
		{
			i = 2;
			if(Language.isEnglish) btnEquip.Text = "EQUIP";
			else btnEquip.Text = "DÙNG";
		}
		// The selected gun starts marked and disabled; LateUpdate keeps enforcing this every
		// frame.
		if (index == UserProfile.currentPrigun) 
		{
			if (Language.isEnglish)
			{
				spEquip.SetActive (true);
				btnEquip.IsEnabled = false;
				btnEquip.Text = "EQUIP";
			}
			else
			{
				spEquip.SetActive (true);
				btnEquip.IsEnabled = false;
				btnEquip.Text = "DÙNG";
			}
			
		}

		// This loop's i is a local that hides the field, so the purchase state is not touched.
		// currentStar starts at 0 and Start runs once, so the total is not doubled; mapStars of 3,
		// 2 and 0 give 5.
		for (int i = 0; i < UserProfile.mapStars.Length; i++) 
		{
			currentStar += UserProfile.mapStars[i];
		}
		
		// Every instance writes the same total to the same label.
		NumberOfStar = GameObject.Find ("Label CurrentStar").GetComponent<dfLabel> (); 
		NumberOfStar.Text = currentStar.ToString();
		
	}
	
	public void OnClick (dfControl control, dfMouseEventArgs mouseEvent) 
	{
		// Each gun branch checks coins first and then, where a threshold exists, stars, so a
		// player short on both sees the money message.
		if (control.name == "Button Equiq AKGOLD") 
		{
			
			if(i == 1) // khi chưa mua
			{
				if(UserProfile.coin >= moneyGun)
				{
					// Star threshold for slot 0; a total equal to it passes.
					if(currentStar >= UserProfile.playerPrigunStar[0])
					{
						UserProfile.coin -= moneyGun;
						
						GoogleAnalytics.LogScreen(UserProfile.lockMission + " Buy AK Gold");
						
						if(Language.isEnglish)
						{
							btnEquip.Text = "EQUIP";
						}
						else
						{
							btnEquip.Text = "DÙNG";
						}		
						
						// Ownership, starting magazine and reserve ammo are recorded, but the gun
						// is not selected; equipping it takes another click.
						i=2;
						UserProfile.playerPrigun[0] = 1;
						UserProfile.playerPrigunAmmo[0] = 35;
						UserProfile.playerPrigunAmmoSec[0] = 105;
						
					}
					else 
						{	
							panelError.SetActive (true);
							if(Language.isEnglish)
							{
								lbl.Text = "YOU NEED MORE STAR TO UNLOCK THIS GUN.";
							}
							else
							{
								lbl.Text = "BẠN CẦN THÊM SAO THỂ MỞ KHÓA SÚNG NÀY";
							}
						}
				}
				else 
				{	
					panelError.SetActive (true);
					if(Language.isEnglish)
					{
						lbl.Text = "YOU DON'T HAVE ENOUGH MONEY.";
					}
					else
					{
						lbl.Text = "BẠN KHÔNG CÓ ĐỦ TIỀN.";
					}
				}
			}
			
			else if(i==2) // khi đã mua
			{
				// Selecting only writes currentPrigun; the other instances clear their markers in
				// their own LateUpdate.
				UserProfile.currentPrigun = index;
				spEquip.SetActive (true);
				btnEquip.IsEnabled = false;
			}
		}
		else if (control.name == "Button Equiq AK47") 
		{
			
			if(i == 1) // khi chưa mua
			{
				if(UserProfile.coin >= moneyGun)
				{
					if(currentStar >= UserProfile.playerPrigunStar[1])
					{
						UserProfile.coin -= moneyGun;
						
						GoogleAnalytics.LogScreen("Level: " + UserProfile.lockMission + " - Buy AK47");
						
						if(Language.isEnglish)
						{
							btnEquip.Text = "EQUIP";
						}
						else
						{
							btnEquip.Text = "DÙNG";
						}		
						
						i=2;
						UserProfile.playerPrigun[1] = 1;
						UserProfile.playerPrigunAmmo[1] = 30;
						UserProfile.playerPrigunAmmoSec[1] = 90;
						
					}
					else 
					{	
						panelError.SetActive (true);
						if(Language.isEnglish)
						{
							lbl.Text = "YOU NEED MORE STAR TO UNLOCK THIS GUN.";
						}
						else
						{
							lbl.Text = "BẠN CẦN THÊM SAO THỂ MỞ KHÓA SÚNG NÀY";
						}
					}
				}
				else 
				{	
					panelError.SetActive (true);
					if(Language.isEnglish)
					{
						lbl.Text = "YOU DON'T HAVE ENOUGH MONEY.";
					}
					else
					{
						lbl.Text = "BẠN KHÔNG CÓ ĐỦ TIỀN.";
					}
				}
			}
			
			else if(i==2) // khi đã mua
			{
				UserProfile.currentPrigun = index;
				spEquip.SetActive (true);
				btnEquip.IsEnabled = false;
			}
		}
		else if (control.name == "Button Equiq M16") 
		{

			if(i == 1) // khi chưa mua
			{
				if(UserProfile.coin >= moneyGun)
				{
					if(currentStar >= UserProfile.playerPrigunStar[5])
					{
						UserProfile.coin -= moneyGun;
						
						GoogleAnalytics.LogScreen("Level: " + UserProfile.lockMission + " - Buy M16");
						
						if(Language.isEnglish)
						{
							btnEquip.Text = "EQUIP";
						}
						else
						{
							btnEquip.Text = "DÙNG";
						}		
						
						i=2;
						UserProfile.playerPrigun[5] = 1;
						UserProfile.playerPrigunAmmo[5] = 20;
						UserProfile.playerPrigunAmmoSec[5] = 60;
						
					}
					else 
					{	
						panelError.SetActive (true);
						if(Language.isEnglish)
						{
							lbl.Text = "YOU NEED MORE STAR TO UNLOCK THIS GUN.";
						}
						else
						{
							lbl.Text = "BẠN CẦN THÊM SAO THỂ MỞ KHÓA SÚNG NÀY";
						}
					}
				}
				else 
				{	
					panelError.SetActive (true);
					if(Language.isEnglish)
					{
						lbl.Text = "YOU DON'T HAVE ENOUGH MONEY.";
					}
					else
					{
						lbl.Text = "BẠN KHÔNG CÓ ĐỦ TIỀN.";
					}
				}
			}
			
			else if(i==2) // khi đã mua
			{
				UserProfile.currentPrigun = index;
				spEquip.SetActive (true);
				btnEquip.IsEnabled = false;
			}
		}
		else if (control.name == "Button Equiq M3") 
		{
			if(i == 1) // khi chưa mua
			{
				if(UserProfile.coin >= moneyGun)
				{
					if(currentStar >= UserProfile.playerPrigunStar[3])
					{
						UserProfile.coin -= moneyGun;
						
						GoogleAnalytics.LogScreen("Level: " + UserProfile.lockMission + " - Buy M3");
						
						if(Language.isEnglish)
						{
							btnEquip.Text = "EQUIP";
						}
						else
						{
							btnEquip.Text = "DÙNG";
						}		
						
						i=2;
						UserProfile.playerPrigun[3] = 1;
						UserProfile.playerPrigunAmmo[3] = 8;
						UserProfile.playerPrigunAmmoSec[3] = 32;
						
					}
					else 
					{	
						panelError.SetActive (true);
						if(Language.isEnglish)
						{
							lbl.Text = "YOU NEED MORE STAR TO UNLOCK THIS GUN.";
						}
						else
						{
							lbl.Text = "BẠN CẦN THÊM SAO THỂ MỞ KHÓA SÚNG NÀY";
						}
					}
				}
				else 
				{	
					panelError.SetActive (true);
					if(Language.isEnglish)
					{
						lbl.Text = "YOU DON'T HAVE ENOUGH MONEY.";
					}
					else
					{
						lbl.Text = "BẠN KHÔNG CÓ ĐỦ TIỀN.";
					}
				}
			}
			
			else if(i==2) // khi đã mua
			{
				UserProfile.currentPrigun = index;
				spEquip.SetActive (true);
				btnEquip.IsEnabled = false;
			}
		}
		else if (control.name == "Button Equiq M4A1") 
		{
			if(i == 1) // khi chưa mua
			{
				if(UserProfile.coin >= moneyGun)
				{
					if(currentStar >= UserProfile.playerPrigunStar[4])
					{
						UserProfile.coin -= moneyGun;
						
						GoogleAnalytics.LogScreen("Level: " + UserProfile.lockMission + " - Buy M4A1");
						
						if(Language.isEnglish)
						{
							btnEquip.Text = "EQUIP";
						}
						else
						{
							btnEquip.Text = "DÙNG";
						}		
						
						i=2;
						UserProfile.playerPrigun[4] = 1;
						UserProfile.playerPrigunAmmo[4] = 30;
						UserProfile.playerPrigunAmmoSec[4] = 90;
						
					}
					else 
					{	
						panelError.SetActive (true);
						if(Language.isEnglish)
						{
							lbl.Text = "YOU NEED MORE STAR TO UNLOCK THIS GUN.";
						}
						else
						{
							lbl.Text = "BẠN CẦN THÊM SAO THỂ MỞ KHÓA SÚNG NÀY";
						}
					}
				}
				else 
				{	
					panelError.SetActive (true);
					if(Language.isEnglish)
					{
						lbl.Text = "YOU DON'T HAVE ENOUGH MONEY.";
					}
					else
					{
						lbl.Text = "BẠN KHÔNG CÓ ĐỦ TIỀN.";
					}
				}
			}
			
			else if(i==2) // khi đã mua
			{
				UserProfile.currentPrigun = index;
				spEquip.SetActive (true);
				btnEquip.IsEnabled = false;
			}
		}
		else if (control.name == "Button Equiq M249") 
		{
			// This branch and the one below have no star threshold check, only the coin check.
			if(i == 1) // khi chưa mua
			{
				if(UserProfile.coin >= moneyGun)
				{
					UserProfile.coin -= moneyGun;
					
					GoogleAnalytics.LogScreen("Level: " + UserProfile.lockMission + " - Buy M249");
					
					if(Language.isEnglish)
					{
						btnEquip.Text = "EQUIP";
					}
					else
					{
						btnEquip.Text = "DÙNG";
					}		
					
					i=2;
					UserProfile.playerPrigun[6] = 1;
					UserProfile.playerPrigunAmmo[6] = 50;
					UserProfile.playerPrigunAmmoSec[6] = 100;
				}
				else 
				{	
					panelError.SetActive (true);
					if(Language.isEnglish)
					{
						lbl.Text = "YOU DON'T HAVE ENOUGH MONEY.";
					}
					else
					{
						lbl.Text = "BẠN KHÔNG CÓ ĐỦ TIỀN.";
					}
				}
			}
			
			else if(i==2) // khi đã mua
			{
				UserProfile.currentPrigun = index;
				spEquip.SetActive (true);
				btnEquip.IsEnabled = false;
			}
		}
		else if (control.name == "Button Equiq AWP") 
		{
			if(i == 1) // khi chưa mua
			{
				if(UserProfile.coin >= moneyGun)
				{
					UserProfile.coin -= moneyGun;
					
					GoogleAnalytics.LogScreen("Level: " + UserProfile.lockMission + " - Buy AWP");
					
					if(Language.isEnglish)
					{
						btnEquip.Text = "EQUIP";
					}
					else
					{
						btnEquip.Text = "DÙNG";
					}		
					
					i=2;
					UserProfile.playerPrigun[2] = 1;
					UserProfile.playerPrigunAmmo[2] = 10;
					UserProfile.playerPrigunAmmoSec[2] = 30;
				}
				else 
				{	
					panelError.SetActive (true);
					if(Language.isEnglish)
					{
						lbl.Text = "YOU DON'T HAVE ENOUGH MONEY.";
					}
					else
					{
						lbl.Text = "BẠN KHÔNG CÓ ĐỦ TIỀN.";
					}
				}
			}
			
			else if(i==2) // khi đã mua
			{
				UserProfile.currentPrigun = index;
				spEquip.SetActive (true);
				btnEquip.IsEnabled = false;
			}
		}
		else if (control.name == "Button Equiq XM1014") 
		{
			if(i == 1) // khi chưa mua
			{
				if(UserProfile.coin >= moneyGun)
				{	
					if(currentStar >= UserProfile.playerPrigunStar[8])
					{
						UserProfile.coin -= moneyGun;
						
						GoogleAnalytics.LogScreen("Level: " + UserProfile.lockMission + " - Buy XM1014");
						
						if(Language.isEnglish)
						{
							btnEquip.Text = "EQUIP";
						}
						else
						{
							btnEquip.Text = "DÙNG";
						}		
						
						i=2;
						UserProfile.playerPrigun[8] = 1;
						UserProfile.playerPrigunAmmo[8] = 7;
						UserProfile.playerPrigunAmmoSec[8] = 28;
						// This gun is saved right after purchase as well; the save at the end of
						// OnClick then runs again.
						UserProfile.SaveAll();
					}
					else 
					{	
						panelError.SetActive (true);
						if(Language.isEnglish)
						{
							lbl.Text = "YOU NEED MORE STAR TO UNLOCK THIS GUN.";
						}
						else
						{
							lbl.Text = "BẠN CẦN THÊM SAO THỂ MỞ KHÓA SÚNG NÀY";
						}
					}
				}
				else 
				{	
					panelError.SetActive (true);
					if(Language.isEnglish)
					{
						lbl.Text = "YOU DON'T HAVE ENOUGH MONEY.";
					}
					else
					{
						lbl.Text = "BẠN KHÔNG CÓ ĐỦ TIỀN.";
					}
				}
			}
			
			else if(i==2) // khi đã mua
			{
				UserProfile.currentPrigun = index;
				spEquip.SetActive (true);
				btnEquip.IsEnabled = false;
			}
		}
		else if (control.name == "Button Equiq MP5") 
		{
			// No purchase path here; clicking always equips.
			UserProfile.currentPrigun = index;
			spEquip.SetActive (true);
			btnEquip.IsEnabled = false;
		}
		
		
		
		
		// Same grouping as the equipment shop: counting digits from the right, a dot goes before
		// each third digit unless it is the leading one. 25000 becomes 25.000, and 999 stays 999.
		string coinView = UserProfile.coin.ToString();
		int digitCount = 0;
		for (int j = coinView.Length - 1; j >=0; j--) {
			digitCount++;
			if(digitCount%3 == 0 && j > 0)
				coinView = coinView.Insert(j, ".");
		}
		btnMoney.Text = coinView;

		// Saved after every click, including failed purchases and plain selections.
		UserProfile.SaveAll ();
	}
	
	/// <summary>
	/// Runs every frame after Update and overrides the marker and enabled state; any gun that is
	/// not current is re-enabled, owned or not.
	/// </summary>
	void LateUpdate()
	{
		if (index != UserProfile.currentPrigun) 
		{
			spEquip.SetActive(false);
			btnEquip.IsEnabled = true;
		}
		else
		{
			spEquip.SetActive(true);
			btnEquip.IsEnabled = false;

			// The current gun gets the equip label here every frame, whatever Start set.
			if(Language.isEnglish) btnEquip.Text = "EQUIP";
			else btnEquip.Text = "DÙNG";

		}
	}
}
