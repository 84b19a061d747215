using UnityEngine;

/// <summary>
/// Moves a tracer forward each frame and destroys it after lifeTime seconds or after it has
/// travelled dist units, whichever comes first.
/// </summary>
public class BulletTrail : MonoBehaviour {
	public float speed = 100f ;
	public float lifeTime = 0.5f ;
	public float dist = 10000 ;

	private float spawnTime ;
	private Transform tr ;
	
	// Use this for initialization
	void OnEnable() {
		tr = transform;
		spawnTime = Time.time ;
	}
	
	// Update is called once per frame
	void Update () {
		tr.position += tr.forward * speed * Time.deltaTime;
		// dist is a budget left over; with speed 100 and a 0.5 s life only about 50 units are
		// covered, so the default dist of 10000 never cuts the trail short.
		dist -= speed * Time.deltaTime;
		if (Time.time > spawnTime + lifeTime || dist < 0){
			Destroy (gameObject);
		}
	}
}
