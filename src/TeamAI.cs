/*
 * A short-lived teammate that picks a random Enemy-tagged target, shoots it at random intervals,
 * then dies and removes itself. Each shot spawns blood above the target and takes 5 from its
 * EnemyInfo.HP. The muzzle flash and Attack flag are turned off after 0.5 s in the Fire state.
 */
using UnityEngine;

public class TeamAI : MonoBehaviour 
{
	public GameObject blood;

	GameObject target;
	float lifeTimer = 0;
	float timeDead;
	float timerFire;
	float timer;
	float timerMuzzle;
	private Animator anim;
	GameObject muzzleFlash;

	// Use this for initialization
	void Start () 
	{
		// The integer range gives 7 to 10 seconds of life; the first shot comes after 3 to 7
		// seconds, later ones after 2 to 5.
		timeDead = Random.Range(7, 11);
		timerFire = Random.Range(3f, 7f); 

		anim = GetComponent <Animator>();

		GameObject[] enemies = GameObject.FindGameObjectsWithTag ("Enemy");
		if (enemies.Length > 0) 
		{
			target = enemies[Random.Range(0, enemies.Length)];
		}

		muzzleFlash = transform.Find ("Ctrl Center/Ctrl Xg Bung Center/Ctrl Xg Chau/Xg.Bung/Xg.Long Nguc/Xg.Ba Vai P/Xg.Canh Tay1 P/Xg.Canh Tay2 P/Xg.Co Tay P/Xg.Ngon Tay P").gameObject;
		muzzleFlash = muzzleFlash.transform.GetChild(0).GetChild(1).gameObject;
	}

	// Update is called once per frame
	void Update () 
	{
		// A destroyed target compares equal to null, so a new one is picked. Once dead, no new
		// target is sought and the shot timer stops.
		if (target == null && !anim.GetBool("IsDead")) 
		{
			GameObject[] enemies = GameObject.FindGameObjectsWithTag ("Enemy");
			if (enemies.Length > 0) 
			{
				target = enemies[Random.Range(0, enemies.Length)];
			}
		} 
		else 
		{
			if (!anim.GetBool ("IsDead"))
				timer += Time.deltaTime;
			if(timer >= timerFire)
			{
				if(!anim.GetCurrentAnimatorStateInfo(0).IsName ("Fire"))
				{
					anim.SetBool ("Attack", true);
					muzzleFlash.SetActive (true);
					Vector3 positionBlood = target.transform.position;
					positionBlood.y += 1.4f;
					Instantiate (blood, positionBlood, target.transform.rotation);
					target.GetComponent<EnemyInfo> ().HP -= 5;
					timer = 0;
					timerFire = Random.Range (2f, 5f);
				}	
			}
		}

		if(anim.GetCurrentAnimatorStateInfo(0).IsName ("Fire"))
		{
			timerMuzzle += Time.deltaTime;
			if(timerMuzzle >= 0.5f)
			{
				muzzleFlash.SetActive (false);
				anim.SetBool ("Attack", false);
				timerMuzzle = 0;
			}
		}

		lifeTimer += Time.deltaTime;

		if (lifeTimer >= timeDead && !anim.GetBool("IsDead")) 
		{
			muzzleFlash.SetActive(false);
			anim.SetFloat("Die", Random.Range(0f, 1f));
			anim.SetBool("IsDead", true);
		}

		// The object is destroyed five seconds after the death animation starts.
		if(lifeTimer >= timeDead + 5f)
		{
			Destroy (gameObject);
		}
	}
}
