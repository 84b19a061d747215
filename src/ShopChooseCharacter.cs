/*
 * Character picker. The static index, which BuyCharacterScript also reads, selects which entry of
 * chars is shown and which name and skill text appear. Start shows the profile's current character
 * with the buy button hidden. OnClick steps index with Next or Prev, then either shows the buy
 * button for a locked character or makes an unlocked one current and saves the profile.
 */
using UnityEngine;

public class ShopChooseCharacter : MonoBehaviour 
{
	public static int index = 0;
	public GameObject buttonBuyChar;
	public GameObject[] chars;
	public dfLabel lblName;
	public dfLabel lblSkill;
	
	// Use this for initialization
	void Start () 
	{
		index = UserProfile.currentChar;
		// UserProfile.currentChar must be a valid index into chars.
		chars[index].SetActive (true);
		buttonBuyChar.SetActive (false);
		switch(UserProfile.currentChar)
		{
		case 0:
			lblName.Text = "CS-141";
			if(Language.isEnglish)
				lblSkill.Text = "100 HP";
			else 
				lblSkill.Text = "100 MÁU";
			break;
		case 1:
			lblName.Text = "SWAT";
			if(Language.isEnglish)
				lblSkill.Text = "110 HP";
			else
				lblSkill.Text = "110 MÁU";
			break;
		case 2:
			lblName.Text = "SAS";
			if(Language.isEnglish)
				lblSkill.Text = "110 HP + RELOAD FASTER";
			else 
				lblSkill.Text = "110 MÁU + THAY ĐẠN NHANH HƠN";
			break;
		case 3:
			lblName.Text = "SEAL";
			if(Language.isEnglish)
				lblSkill.Text = "120 HP + 1 TIME CALL SUPPORTER";
			else 
				lblSkill.Text = "120 MÁU ẦN + 1 LẦN GỌI ĐỒNG ĐỘI HỖ TRỢ";
			break;
		case 4:
			lblName.Text = "GHOST";
			if(Language.isEnglish)
				lblSkill.Text = "150HP + 1 TIME CALL SUPPORTER + RELOAD FASTER";
			else 
				lblSkill.Text = "150 MÁU + 1 LẦN GỌI ĐỒNG ĐỘI HỖ TRỢ + THAY ĐẠN NHANH HƠN";
			break;
		default:
			lblName.Text = "CS-141";
			if(Language.isEnglish)
				lblSkill.Text = "100 HP";
			else 
				lblSkill.Text = "100 MÁU";
			break;
		}
	}
	
	//shop character
	public void OnClick(dfControl control, dfMouseEventArgs mouseEvent)
	{
		if(control.name == "Button Next")
		{
			// At the last entry the model stays on; index passes the end, is clamped back, and the
			// method returns before the labels or buy button change. Example with 5 chars at index
			// 4: index becomes 5, then is reset to 4.
			if(index < chars.Length - 1)//tru thang cuoi
			chars[index].SetActive (false);
			index++;
			if(index == chars.Length)
			{
				index = chars.Length - 1;
				return;
			}
			else
				chars[index].SetActive (true);
		}
		else if(control.name == "Button Prev")
		{
			// The mirror of Next: at 0 the model stays on and the step back is undone.
			if(index > 0)
			chars[index].SetActive (false);
			index--;
			if(index < 0)
			{
				index = 0;
				return;
			}
			else
				chars[index].SetActive (true);
		}
		
		//label skill
		string skill = string.Empty;
		// Any other control name also reaches this point, with index unchanged.
		switch(index)
		{
		case 0:
			if(Language.isEnglish)
				skill = "100 HP";
			else 
				skill = "100 MÁU";
			break;
		case 1:
			if(Language.isEnglish)
				skill = "110 HP";
			else
				skill = "110 MÁU";
			break;
		case 2:
			if(Language.isEnglish)
				skill = "110 HP + RELOAD FASTER";
			else 
				skill = "110 MÁU + THAY ĐẠN NHANH HƠN";
			break;
		case 3:
			if(Language.isEnglish)
				skill = "120 HP + 1 TIME CALL SUPPORTER";
			else 
				skill = "120 MÁU ẦN + 1 LẦN GỌI ĐỒNG ĐỘI HỖ TRỢ";
			break;
		case 4:
			if(Language.isEnglish)
				skill = "150HP + 1 TIME CALL SUPPORTER + RELOAD FASTER";
			else 
				skill = "150 MÁU + 1 LẦN GỌI ĐỒNG ĐỘI HỖ TRỢ + THAY ĐẠN NHANH HƠN";
			break;
		default:
			if(Language.isEnglish)
				skill = "100 HP";
			else 
				skill = "100 MÁU";
			break;
		}
		lblSkill.Text = skill;
		
		
		//label name
		string name = string.Empty;
		switch(index)
		{
		case 0:
			name = "CS-141";
			break;
		case 1:
			name = "SWAT";
			break;
		case 2:
			name = "SAS";
			break;
		case 3:
			name = "SEAL";
			break;
		case 4:
			name = "GHOST";
			break;
		default:
			name = "CS-141";
			break;
		}
		lblName.Text = name;
		
		//nut unclock char
		if(UserProfile.playerChar[index] == 0)
		{
			// A zero entry in playerChar means the character has not been bought.
			buttonBuyChar.SetActive (true);
		}
		else
		{
			// Browsing onto an unlocked character selects it and saves at once.
			UserProfile.currentChar = index;
			buttonBuyChar.SetActive (false);
			UserProfile.SaveAll();
		}
	}
}
