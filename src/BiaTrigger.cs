/*
 * Destroys any object whose collider enters this trigger.
 */
using UnityEngine;

public class BiaTrigger : MonoBehaviour {

	void OnTriggerEnter(Collider other) {
		Destroy(other.gameObject);
	}
}
