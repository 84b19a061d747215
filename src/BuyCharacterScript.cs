using UnityEngine;

public class BuyCharacterScript : MonoBehaviour 
{
	public GameObject panelError;
	public dfButton money;
	public dfLabel error;
	private int moneyNeed;
	private string charName = string.Empty;


	// Use this for initialization
	void Start () 
	{
		// Indices outside 1 to 4 leave moneyNeed at 0, so that selection would cost nothing.
		switch(ShopChooseCharacter.index)
		{
		case 1:
			moneyNeed = 3000;
			charName = "SWAT";
			break;
		case 2:
			moneyNeed = 5000;
			charName = "SAS";
			break;
		case 3:
			moneyNeed = 8000;
			charName = "SEAL";
			break;
		case 4:
			moneyNeed = 10000;
			charName = "GHOST";
			break;
		}
	}

	//tung nhan vat
	public void OnClick(dfControl control, dfMouseEventArgs mouseEvent)
	{
		if (UserProfile.coin >= moneyNeed)
		{
			//tru tien
			UserProfile.coin -= moneyNeed;

			//mo khoa nhan vat
			UserProfile.playerChar[ShopChooseCharacter.index] = 1;
			UserProfile.currentChar = ShopChooseCharacter.index;
			gameObject.SetActive (false);

			//tinh lai dong tien
			string coinView = UserProfile.coin.ToString();
			int count = 0;
			for (int i = coinView.Length - 1; i >=0; i --){
				count ++;
				if (count %3 == 0 && i > 0) coinView = coinView.Insert(i, ".");
			}
			money.Text = coinView;
			UserProfile.SaveAll();

			//tracking google analytics
			GoogleAnalytics.LogScreen ("Level: " + UserProfile.lockMission + " - Buy " + charName);
		}
		else {
			panelError.SetActive (true);
			error.Text = Language.WAR_DES;
		}
	}

	/// <summary>
	/// The price and name are worked out again every frame because the selected character can
	/// change while this button is shown.
	/// </summary>
	void LateUpdate () 
	{
		switch(ShopChooseCharacter.index)
		{
		case 1:
			moneyNeed = 3000;
			charName = "SWAT";
			break;
		case 2:
			moneyNeed = 5000;
			charName = "SAS";
			break;
		case 3:
			moneyNeed = 8000;
			charName = "SEAL";
			break;
		case 4:
			moneyNeed = 10000;
			charName = "GHOST";
			break;
		}
		// Only 10000 gets a separator here; the other prices have four digits.
		if(moneyNeed == 10000)
			GetComponent<dfButton>().Text = "10.000";
		else
			GetComponent<dfButton>().Text = moneyNeed.ToString();
	}
}
