/*
 * Drives one shop button for special weapons and extras. At start it relabels the button, or hides
 * it, based on the saved flags in UserProfile. A click either selects the special weapon or spends
 * coins to set an ownership flag. Each frame, LateUpdate keeps the equipped marker in step with
 * UserProfile.currentSpecialWeapon. Every instance reads and writes that shared static profile, so
 * selecting one weapon makes the others unmark themselves. After every click the coin total is
 * redrawn with dot separators and the profile is saved.
 */
using UnityEngine;

public class WeaponShopButtonEquipmentClick : MonoBehaviour {

	/// <summary>
	/// The button whose name picks the branch in Start and OnClick; it is relabeled, disabled or
	/// hidden as the item's state changes.
	/// </summary>
	public dfButton btnBuy;
	/// <summary>
	/// Label that receives the dot-grouped coin balance after each click.
	/// </summary>
	public dfButton btnMoney;
	/// <summary>
	/// Marker object shown when this item is owned or is the selected special weapon.
	/// </summary>
	public GameObject spEquip;
	/// <summary>
	/// Shown when a purchase is tried with fewer coins than priceMoney.
	/// </summary>
	public GameObject panelError;
	
	/// <summary>
	/// Compared with UserProfile.currentSpecialWeapon; a click on an equip button stores it there.
	/// </summary>
	public int index;
	public int priceMoney;

	/// <summary>
	/// Purchase state: 1 lets a buy branch charge coins, 2 blocks any further purchase. Start also
	/// sets 2 when this index is the selected special weapon.
	/// </summary>
	private int i = 1;


	/// <summary>
	/// Only the first matching name is handled, since the checks form one else-if chain; a buy
	/// button whose flag is not 1 keeps its scene setup.
	/// </summary>
	void Start () 
	{
		if (btnBuy.name == "Button Equiq FLASHBANG") 
		{
			if(Language.isEnglish) btnBuy.Text = "EQUIP";
			else btnBuy.Text = "DÙNG";
		}
		else if (btnBuy.name == "Button Equiq GRENADE") 
		{
			if(Language.isEnglish) btnBuy.Text = "EQUIP";
			else btnBuy.Text = "DÙNG";
		}
		else if (btnBuy.name == "Button Equiq MOLOTOVCOKTAIL")
		{
			if (Language.isEnglish) btnBuy.Text = "EQUIP";
			else btnBuy.Text = "DÙNG";
		}
		else if (btnBuy.name == "Button Buy KEVLAR" && UserProfile.aogiap == 1) 
		{
			spEquip.SetActive (true);
			btnBuy.gameObject.SetActive (false);
		}
		else if (btnBuy.name == "Button Buy SILENCER" && UserProfile.giamthanh == 1) 
		{
			spEquip.SetActive (true);
			btnBuy.gameObject.SetActive (false);
		}
		else if (btnBuy.name == "Button Buy STOCK" && UserProfile.stock == 1) 
		{
			spEquip.SetActive (true);
			btnBuy.gameObject.SetActive (false);
		}
		else if (btnBuy.name == "Button Buy JEEP" && UserProfile.xejeep == 1) 
		{
			spEquip.SetActive (true);
			btnBuy.gameObject.SetActive (false);
		}
		else if (btnBuy.name == "Button Buy BACKPACK" && UserProfile.balo == 1) 
		{
			spEquip.SetActive (true);
			btnBuy.gameObject.SetActive (false);
		}
		else if (btnBuy.name == "Button Buy GLOVES" && UserProfile.gangtay == 1) 
		{
			spEquip.SetActive (true);
			btnBuy.gameObject.SetActive (false);
		}

		// This check is separate from the chain above, so a button that is already the selected
		// weapon starts marked and disabled.
		if (index == UserProfile.currentSpecialWeapon) 
		{
			i = 2;
			if (Language.isEnglish)
			{
				spEquip.SetActive (true);
				btnBuy.IsEnabled = false;
				btnBuy.Text = "EQUIP";
			}
			else
			{
				spEquip.SetActive(true);
				btnBuy.IsEnabled = false;
				btnBuy.Text = "DÙNG";
			}

		}
		

	}
	
	/// <summary>
	/// Equip branches only change the selection, and buy branches charge coins once. Whichever
	/// branch runs, including none, the balance label is redrawn and the profile saved, even after
	/// a failed purchase.
	/// </summary>
	public void OnClick (dfControl control, dfMouseEventArgs mouseEvent)
	{
		if (control.name == "Button Equiq MOLOTOVCOKTAIL") 
		{
			// Selecting is free and needs no ownership check; the other instances clear their
			// markers in their own LateUpdate.
			UserProfile.currentSpecialWeapon = index;
			spEquip.SetActive (true);
			btnBuy.IsEnabled = false;
			
			if(Language.isEnglish) btnBuy.Text = "EQUIP";
			else btnBuy.Text = "DÙNG";
		}
		else if (control.name == "Button Equiq FLASHBANG") 
		{
			UserProfile.currentSpecialWeapon = index;
			spEquip.SetActive (true);
			btnBuy.IsEnabled = false;
			
			if(Language.isEnglish)
			{
				btnBuy.Text = "EQUIP";
				btnBuy.Padding.left = 0;
			}
			else
			{
				btnBuy.Text = "DÙNG";
				btnBuy.Padding.left = 0;
			}
		}
		else if (control.name == "Button Equiq GRENADE") 
		{
			UserProfile.currentSpecialWeapon = index;
			spEquip.SetActive (true);
			btnBuy.IsEnabled = false;
			
			if(Language.isEnglish)
			{
				btnBuy.Text = "EQUIP";
				btnBuy.Padding.left = 0;
			}
			else
			{
				btnBuy.Text = "DÙNG";
				btnBuy.Padding.left = 0;
			}
		}
		else if (control.name == "Button Buy KEVLAR") 
		{
			// "khi chưa mua" means "when not yet bought". Coins are taken only when the
			// balance is at least priceMoney, so an exact balance can buy and the coin count never
			// drops below zero here.
			if(i == 1) // khi chưa mua
			{
				if(UserProfile.coin >= priceMoney)
				{
					UserProfile.aogiap = 1;
					UserProfile.coin -= priceMoney;
					
					if(Language.isEnglish)
					{
						btnBuy.Text = "EQUIP";
						btnBuy.Padding.left = 0;
					}
					else
					{
						btnBuy.Text = "DÙNG";
						btnBuy.Padding.left = 0;
					}		
					spEquip.SetActive (true);
					btnBuy.gameObject.SetActive (false);
					i=2;
				}
				else 
				{
					panelError.SetActive (true);
				}
			}
		}else if (control.name == "Button Buy STOCK") 
		{
			if(i == 1) // khi chưa mua
			{
				if(UserProfile.coin >= priceMoney)
				{
					UserProfile.stock = 1;
					UserProfile.coin -= priceMoney;
					
					if(Language.isEnglish)
					{
						btnBuy.Text = "EQUIP";
						btnBuy.Padding.left = 0;
					}
					else
					{
						btnBuy.Text = "DÙNG";
						btnBuy.Padding.left = 0;
					}		
					spEquip.SetActive (true);
					btnBuy.gameObject.SetActive (false);
					i=2;
				}
				else 
				{
					panelError.SetActive (true);
				}
			}
		}else if (control.name == "Button Buy SILENCER") 
		{
			if(i == 1) // khi chưa mua
			{
				if(UserProfile.coin >= priceMoney)
				{
					UserProfile.giamthanh = 1;
					UserProfile.coin -= priceMoney;
					
					if(Language.isEnglish)
					{
						btnBuy.Text = "EQUIP";
						btnBuy.Padding.left = 0;
					}
					else
					{
						btnBuy.Text = "DÙNG";
						btnBuy.Padding.left = 0;
					}		
					spEquip.SetActive (true);
					btnBuy.gameObject.SetActive (false);
					i=2;
				}
				else 
				{
					panelError.SetActive (true);
				}
			}
		}else if (control.name == "Button Buy JEEP") 
		{
			if(i == 1) // khi chưa mua
			{
				if(UserProfile.coin >= priceMoney)
				{
					UserProfile.xejeep = 1;
					UserProfile.coin -= priceMoney;
					
					if(Language.isEnglish)
					{
						btnBuy.Text = "EQUIP";
						btnBuy.Padding.left = 0;
					}
					else
					{
						btnBuy.Text = "DÙNG";
						btnBuy.Padding.left = 0;
					}		
					spEquip.SetActive (true);
					btnBuy.gameObject.SetActive (false);
					i=2;
				}
				else 
				{
					panelError.SetActive (true);
				}
			}
		}else if (control.name == "Button Buy GLOVES") 
		{
			if(i == 1) // khi chưa mua
			{
				if(UserProfile.coin >= priceMoney)
				{
					UserProfile.gangtay = 1;
					UserProfile.coin -= priceMoney;
					
					if(Language.isEnglish)
					{
						btnBuy.Text = "EQUIP";
						btnBuy.Padding.left = 0;
					}
					else
					{
						btnBuy.Text = "DÙNG";
						btnBuy.Padding.left = 0;
					}		
					spEquip.SetActive (true);
					btnBuy.gameObject.SetActive (false);
					i=2;
				}
				else 
				{
					panelError.SetActive (true);
				}
			}
		}
		else if (control.name == "Button Buy BACKPACK" && i == 1) 
		{
			if(UserProfile.coin >= priceMoney)
			{
				UserProfile.balo = 1;
				UserProfile.coin -= priceMoney;
				
				if(Language.isEnglish)
				{
					btnBuy.Text = "EQUIP";
					btnBuy.Padding.left = 0;
				}
				else
				{
					btnBuy.Text = "DÙNG";
					btnBuy.Padding.left = 0;
				}		
				spEquip.SetActive (true);
				btnBuy.gameObject.SetActive (false);
				i=2;
			}
			else 
			{
				panelError.SetActive (true);
			}
		}

		// Inserts a dot before every third digit counted from the right, never before the first
		// digit. For 1234567, j = 4 gives 1234.567 and j = 1 gives 1.234.567. Inserting at j
		// leaves all lower indices unchanged, so the leftward walk stays correct. 100 stays 100
		// because its third digit is at j = 0.
		string coinView = UserProfile.coin.ToString();
		int digitCount = 0;
		for (int j = coinView.Length - 1; j >=0; j--) {
			digitCount++;
			if(digitCount%3 == 0 && j > 0)
				coinView = coinView.Insert(j, ".");
		}
		btnMoney.Text = coinView;

		// Saves on every click, including clicks that only opened panelError.
		UserProfile.SaveAll ();

	}

	/// <summary>
	/// Runs every frame after Update, so it overrides what Start and OnClick set for the marker and
	/// enabled state.
	/// </summary>
	void LateUpdate()
	{
		if (index != UserProfile.currentSpecialWeapon) 
		{
			// Only indices 0 to 2 are unmarked and re-enabled; other buttons keep the marker and
			// hidden state left by a purchase.
			if(index == 0 || index == 1 || index == 2)
			{
				spEquip.SetActive(false);
				btnBuy.IsEnabled = true;
			}
		}
		else
		{
			// Reasserts the selected state each frame, so the selected button stays disabled.
			spEquip.SetActive(true);
			btnBuy.IsEnabled = false;
		}
	}

}
