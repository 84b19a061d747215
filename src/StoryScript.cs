/*
 * Once any code sets the static goTo flag, every late update asks AutoFade to load ChooseMap with
 * a black fade.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StoryScript : MonoBehaviour {
	public static bool goTo = false; 

	void LateUpdate(){
		if(goTo == true){
			AutoFade.LoadLevel("ChooseMap", 2,0.5f,Color.black);
		}
	}
}
