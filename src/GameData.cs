/*
 * Holds a static ad flag that any script can read without an instance.
 */
using UnityEngine;

//class contains public static variable that is
//accessible from other classes
public class GameData : MonoBehaviour {

    public static bool flagAds = false;
}
