/*
 * Handles clicks on Daikon Forge menu buttons by control name. Each button loads its scene: the
 * mission button opens ChooseMap, the weapon button opens WeaponShop, and the settings button
 * opens Options. Any other name does nothing.
 */
using UnityEngine;
using IxdaLix;
using UnityEngine.SceneManagement;
public class AchievementButton : MonoBehaviour {

    public GameObject achievementScene;
    public GameObject chooseMapScene;
    public GameObject weaponShopScene;

	public void OnClick (dfControl control, dfMouseEventArgs mouseEvent)
	{
		if(control.name=="Button Mission"){
			Application.LoadLevel("ChooseMap");
		}else if (control.name=="Button Weapon"){
            Application.LoadLevel("WeaponShop");
        }else if(control.name=="Button Setting"){
            // Stores "Achievement" as the scene the Options screen was opened from.
            UserProfile.beforescene = "Achievement";
            Application.LoadLevel("Options");
        }
	}

}
