/*
 * Shifts the object along local X by the static speed on each physics step; a speed of zero leaves
 * it in place.
 */
using UnityEngine;

public class MovementLongMap : MonoBehaviour {
	public static float speed=0.1f;
	void FixedUpdate(){
		if(speed > 0)
			this.transform.Translate(speed,0,0);
	}
}
