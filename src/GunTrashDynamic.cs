/*
 * When enabled, throws the casing with a random sideways and upward force, then destroys it 0.7
 * seconds later.
 */
using UnityEngine;

public class GunTrashDynamic : MonoBehaviour {
    private float timer;
    void OnEnable()
    {
        GetComponent<Rigidbody>().AddForce(Random.Range(60, 80), Random.Range(100, 170), 0);
    }
	void Update ()
    {
        timer += Time.deltaTime;
        if(timer >= 0.7f)
        {
            Destroy(gameObject);
        }
	}
}
