/*
 * On click, only hides the error panel and sets no SocialController flag.
 */
using UnityEngine;

public class WeaponShopErrorNoAnswer : MonoBehaviour 
{

	public GameObject panelError;
	
	public void OnClick(dfControl control, dfMouseEventArgs mouseEvent)
	{
		panelError.SetActive(false);
	}
}
