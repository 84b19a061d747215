/*
 * Handles the Escape key. Outside the ChooseMap level it fades to ChooseMap. Inside ChooseMap it
 * first brings the map chooser back over the achievement and weapon shop panels, and only after
 * that toggles the static quit flag.
 */
using UnityEngine;

public class BackButtonProcessing : MonoBehaviour {

	public static bool showQuit = false;
	public GameObject confirmPanel;
    public GameObject chooseMapScene;
    public GameObject achievementScene;
    public GameObject weaponShopScene;
	void Update () {
        if (Input.GetKeyUp(KeyCode.Escape)) 
		{
            if (Application.loadedLevelName != "ChooseMap")
            {
                AutoFade.LoadLevel("ChooseMap");
            }
            else if(!chooseMapScene.activeInHierarchy)
            {
                chooseMapScene.gameObject.SetActive(true);
                achievementScene.SetActive(false);
                weaponShopScene.SetActive(false);
            }
            else
            {
			    showQuit = !showQuit;
            }
		}
		// Syncs the confirm panel to showQuit every frame, calling SetActive only when the two
		// differ.
		if (confirmPanel && confirmPanel.activeInHierarchy != showQuit) {			
				confirmPanel.SetActive(showQuit);
		}
	}
}
