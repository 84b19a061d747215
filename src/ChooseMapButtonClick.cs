/*
 * Handles the map selection screen: a coverflow holds the selected map, and Update copies its
 * index into the static mapIndex each frame. Button clicks move the selection, start an unlocked
 * map through the Loading scene, or open other screens.
 */
using UnityEngine;

public class ChooseMapButtonClick : MonoBehaviour {
	
	public GameObject achievementScene;
	public GameObject chooseMapScene;
	public GameObject weaponShopScene;
	
	public dfLabel nameLabel;
	public dfLabel lblStt;
	public static int mapIndex = 0;
	public dfCoverflow slide;
	// Use this for initialization
	void Start () {		
		// Without a name label, the coverflow is not positioned either.
		if(nameLabel == null) {
			return;
		}
		nameLabel.Text = LabelDescription.mapText[UserProfile.lockMission];
		slide.selectedIndex = UserProfile.lockMission;
		
	}
	
	// Update is called once per frame
	void Update () {
		if(slide){
			mapIndex = slide.selectedIndex;
			if(lblStt){
				lblStt.Text = (mapIndex + 1).ToString();
			}
		}
	}
	
	
	public void OnClick(dfControl control, dfMouseEventArgs mouseEvent) {
		if(control.name == "Button Next"){
			// Next may step one past the last unlocked map: with lockMission 2, index 2 becomes 3
			// and is shown, but Play then refuses it because 3 is greater than 2.
			if(mapIndex<= UserProfile.lockMission){
				mapIndex ++;
			}
			// Past the last map, the index is clamped and the slide is left unchanged.
			if(mapIndex >= LabelDescription.levelMap.Length) {
				mapIndex = LabelDescription.levelMap.Length -1;
				return;
			}
			slide.selectedIndex = mapIndex;
			nameLabel.Text = LabelDescription.mapText[mapIndex];
			LabelDescription.charIndex = 0;
		}else if(control.name == "Button Prev"){
			mapIndex --;
			if(mapIndex < 0) {
				mapIndex = 0;
				return;
			}
			slide.selectedIndex = mapIndex;
			nameLabel.Text = LabelDescription.mapText[mapIndex];
			LabelDescription.charIndex = 0;
		}else if(control.name == "Button Play"){	
			if(slide.selectedIndex > UserProfile.lockMission)
				return;
			GoogleAnalytics.LogScreen("PlayLevel: " + mapIndex + " - " + LabelDescription.mapText[mapIndex]);
			UserProfile.currentMission = mapIndex;
			// The target level travels to the Loading scene through LoadAsync's static fields.
			LoadAsync.levelName = LabelDescription.levelMap[mapIndex];
			LoadAsync.isLoadById = false;
			Application.LoadLevel("Loading");
		}else if(control.name == "Button Achievement"){
			Application.LoadLevel("Achievement");
		}else if(control.name == "Button Weapon"){
			Application.LoadLevel ("WeaponShop");
		}else if (control.name == "Button Setting")
		{
			UserProfile.beforescene = "ChooseMap";
			Application.LoadLevel("Options");
		}
		else if(control.name == "Button Facebook"){		
			if(Application.platform == RuntimePlatform.Android){				
			}
		}else if(control.name == "Button More"){
			Application.OpenURL("http://www.game-studio.example");
		}
	}
}
