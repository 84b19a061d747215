using UnityEngine;

public class Pref
{
	// All Static Keys using PlayerPref Const name
	
    public static string Joystick_Register = "joystickregister";
}
