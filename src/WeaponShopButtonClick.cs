/*
 * Loads a scene chosen by the clicked control's name. Only Settings first stores WeaponShop in
 * UserProfile.beforescene, and names that match no case do nothing.
 */
using UnityEngine;

public class WeaponShopButtonClick : MonoBehaviour {
	
	public GameObject chooseMapScene;
	public GameObject achievementScene;
	public GameObject weaponShopScene;
	
	public void OnClick(dfControl control, dfMouseEventArgs mouseEvent)
	{
		if(control.name == "Button Setting")
		{
			UserProfile.beforescene = "WeaponShop";
			Application.LoadLevel("Options");
		}
		else if(control.name == "Button Achievement")
		{
			Application.LoadLevel("Achievement");
		}
		else if(control.name == "Button Mission")
		{
			Application.LoadLevel("ChooseMap");
		}
	}
}
