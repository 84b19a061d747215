/*
 * Each frame gives the flash a random scale from 0.5 to 1.5 and a Z roll from 0 to 90 degrees over
 * its starting angles. It hides the flash when its parent has no parent, when the player's base
 * layer is not in Idle, or when the game is paused.
 */
using UnityEngine;

public class MuzzleFlashAnimate : MonoBehaviour 
{
	Vector3 localAngles;
	Animator anim;
	// Use this for initialization
	void Start ()
	{
		localAngles = transform.localEulerAngles;
		anim = GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		transform.localScale = Vector3.one*Random.Range(0.5f,1.5f);
		localAngles.z = Random.Range(0f,90f);
		transform.localEulerAngles = localAngles;

	    if (!(transform.parent.parent != null && anim.GetCurrentAnimatorStateInfo(0).IsName("Idle")))
	    {
            gameObject.SetActive(false);
	    }
		if(Time.timeScale == 0)
		{
			gameObject.SetActive(false);
		}
	}
}
