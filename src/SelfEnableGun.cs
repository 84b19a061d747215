/*
 * Shows one primary and one secondary gun model, matching UserProfile.currentPrigun and
 * currentSubgun, and switches them only when those indices differ from the values cached in the
 * static fields.
 */
using UnityEngine;

public class SelfEnableGun : MonoBehaviour 
{
	public GameObject[] priGun;
	public GameObject[] subGun;
	
	static int currentPri;
	static int currentSub;
	
	void Start()
	{
		currentPri = 7;
		currentSub = 2;
	}

	// Update is called once per frame
	void LateUpdate () 
	{
		if(currentPri != UserProfile.currentPrigun)
		{
			foreach(GameObject gameObj in priGun)
			{
				gameObj.SetActive (false);
			}
			// The profile index must lie within the array's bounds.
			priGun[UserProfile.currentPrigun].SetActive (true);
			currentPri = UserProfile.currentPrigun;
		}
		
		if(currentSub != UserProfile.currentSubgun)
		{
			foreach(GameObject gameObj in subGun)
			{
				gameObj.SetActive (false);
			}
			subGun[UserProfile.currentSubgun].SetActive (true);
			currentSub = UserProfile.currentSubgun;
		}
	}
}
