/*
 * Hides its GameObject at start, or in any later frame, once UserProfile.isRemoveAds equals 1.
 */
using UnityEngine;

public class DisableWhenBuyRemoveAds : MonoBehaviour
{
	void Start () {
        if (UserProfile.isRemoveAds == 1)
        {
            this.gameObject.SetActive(false);
        }
	}
	
	void Update () {
        if (UserProfile.isRemoveAds == 1)
        {
            this.gameObject.SetActive(false);
        }
	}
}
