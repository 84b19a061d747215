/*
 * Turns both wheels one degree per frame unless the game is paused or the vehicle's static speed
 * is zero.
 */
using UnityEngine;

public class CarControl : MonoBehaviour {
	public Transform banh1;
	public Transform banh2;
		
	// Update is called once per frame
	void Update () {
		if (Time.timeScale == 0)
			return;
		if (MovementLongMap.speed == 0)
			return;
		banh1.Rotate (0,-1,0);
		banh2.Rotate (0,-1,0);
	}
}
