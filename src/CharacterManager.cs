/*
 * Keeps only the character at UserProfile.currentChar and destroys the rest; on Dust Dai and China
 * Dai it also keeps one of two vehicles chosen by UserProfile.xejeep, then destroys itself.
 */
using UnityEngine;

public class CharacterManager : MonoBehaviour {
	public GameObject[] characterList;
	public GameObject xeZip;
	public GameObject xeZip1;
	void Awake(){
		for(int i = 0; i<characterList.Length; i++){
			if(i == UserProfile.currentChar){
				characterList[i].SetActive(true);
				if(Application.loadedLevelName == "Dust Dai" || Application.loadedLevelName == "China Dai"){
					if(UserProfile.xejeep == 1){
						xeZip1.SetActive(true);
						Destroy(xeZip);
					}else{
						xeZip.SetActive(true);
						Destroy(xeZip1);
					}
				}
			}else{
				Destroy(characterList[i]);
			}
		}
		Destroy(gameObject);
	}
}
