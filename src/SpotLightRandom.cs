/*
 * Each frame turns this object toward the point hit by a ray from the main camera through the
 * static screen position touchPos, which starts at (400, 240). On a miss the rotation is kept.
 */
using UnityEngine;

public class SpotLightRandom : MonoBehaviour 
{	
	GameObject mainCamera;
	public static Vector2 touchPos;
	
	// Use this for initialization
	void Start () 
	{
		mainCamera = GameObject.FindGameObjectWithTag ("MainCamera");
		touchPos = new Vector2(400, 240);
	}

	// Update is called once per frame
	void LateUpdate () 
	{
		RaycastHit hit = new RaycastHit ();
		if (Physics.Raycast (mainCamera.GetComponent<Camera> ().ScreenPointToRay (touchPos), out hit, mainCamera.GetComponent<Camera> ().farClipPlane)) 
		{
			Quaternion rotation = Quaternion.LookRotation (hit.point - transform.position);
			transform.rotation = rotation;
		} 
	}
}
