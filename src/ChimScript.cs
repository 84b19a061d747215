using UnityEngine;

/// <summary>
/// Moves the object forward 0.1 units per frame, so its speed depends on frame rate, and removes it
/// once it is more than 100 px past the left edge of the screen.
/// </summary>
public class ChimScript : MonoBehaviour {
	private Camera cam;
	// Use this for initialization
	void Start () {		
		cam = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
	}
	// Update is called once per frame
	void Update () {
		// Movement stops while the game is paused (timeScale 0).
		if(Time.timeScale >0){
			transform.Translate(0,0,0.1f);
			if(cam.WorldToScreenPoint(transform.position).x < -100){
				Destroy(gameObject);
			}
		}
	}
}
