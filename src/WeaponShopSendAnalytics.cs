/*
 * Logs one Google Analytics screen view when the weapon shop object starts.
 */
using UnityEngine;

public class WeaponShopSendAnalytics : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GoogleAnalytics.LogScreen ("WeaponShop Screen");
	}
}
