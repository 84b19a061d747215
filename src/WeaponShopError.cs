/*
 * Confirm click on the error panel: sets SocialController.isShopClickYes, then hides the panel.
 */
using UnityEngine;

public class WeaponShopError : MonoBehaviour 
{

	public dfTabstrip tap;
	public GameObject panelError;
	// Use this for initialization
	public void Start () {
		
	}
	public void OnClick(dfControl control, dfMouseEventArgs mouseEvent)
	{
		SocialController.isShopClickYes = true;
		panelError.SetActive(false);
	}
}
