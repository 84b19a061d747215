/*
 * Holds one enemy from the moment it enters this trigger until it falls back: the enemy stops
 * steering, faces the zoom camera and attacks on timers from its EnemyInfo. Update checks the
 * round outcome first, then counts wait and stay time; gun enemies hurt the player once per attack
 * cycle, others throw a bomb through CreateBomb. When the stay time runs out, or after a throw,
 * SeekSteer is re-enabled with isTimeOut set.
 */
using UnityEngine;
using System.Collections;

public class ShootArea : MonoBehaviour
{
	private GameObject enemy;
	private GameObject player;
	private GameObject zoomCamera;
	private Transform muzzle;
	private Animator anim;
	private PlayerInfo playerInfo;
	private EnemyInfo enemyInfo;
	private float timeShoot;
	private float shootTime;
	private float timeIn;
	private float reAttackTime;
	private float attackTime;
	private float timeOut;
	private bool inAttackArea;
	private bool isBom;
	private bool isSubDame;
	private AudioClip gunsound;
	
	// Use this for initialization
	void Start () 
	{
		player = GameObject.FindGameObjectWithTag ("Player");
		zoomCamera = GameObject.FindGameObjectWithTag ("ZoomCamera");
		playerInfo = player.GetComponent<PlayerInfo> ();
	}
	
	void OnTriggerEnter (Collider other)
	{
		// Takes the first child of a zone's Spawn node if it is tagged Enemy, and only while no
		// enemy is held; a destroyed enemy compares equal to null, which frees the slot.
		if(other.transform.root.name.Contains ("Zone")
		   && other.transform.root.Find ("Spawn").GetChild (0).tag == "Enemy"
		   && enemy == null)
		{
			enemy = other.transform.root.Find ("Spawn").GetChild (0).gameObject;
			// The Du(Clone) child is unparented, so it no longer moves with the enemy.
			if(enemy.transform.Find ("Du(Clone)"))
				enemy.transform.Find ("Du(Clone)").parent = null;
			enemy.GetComponent<SeekSteer> ().enabled = false;
			enemy.transform.LookAt (zoomCamera.transform.position);
			enemyInfo = enemy.GetComponent<EnemyInfo> ();
			gunsound = enemyInfo.gunSound;
			anim = enemy.GetComponent<Animator> ();
			anim.SetBool ("ShootArea", true);
			inAttackArea = true;
			// The muzzle flash is looked up only for gun enemies holding something in the hand
			// bone.
			if(anim.GetBool ("IsGun"))
			{
				Transform tay = enemy.transform.Find ("Ctrl Center/Ctrl Xg Bung Center/Ctrl Xg Chau/Xg.Bung/Xg.Long Nguc/Xg.Ba Vai P/Xg.Canh Tay1 P/Xg.Canh Tay2 P/Xg.Co Tay P/Xg.Ngon Tay P");
				if(tay.childCount > 0)
					muzzle = tay.GetChild (0).Find ("MuzzleFlash");
			}
			reAttackTime = enemyInfo.reattackTime;
			attackTime = enemyInfo.timeWaitToAttack;
			timeOut = enemyInfo.timeToFallBack;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Applies only to enemies that SpawnEnemy named after attaching du: their height eases
		// toward this trigger's height while stay time remains.
		if (enemy && timeIn < timeOut) ///chỉ chạy khi time chưa hết
		{
			if(enemy.name == "Enemy Du(Clone)")
			{
				Vector3 pos = enemy.transform.position;
				pos.y = Mathf.Lerp (pos.y, transform.position.y, 5 * Time.deltaTime);
				enemy.transform.position = pos;
			}
		}
		
		if(anim == null || !anim.enabled)
		{
			return;
		}

		// The outcome checks come first and in this order, so reaching the kill count wins even if
		// HP reached zero in the same frame. Each branch sets the animator flags, stops steering
		// and hides the muzzle.
		if (playerInfo.Killed >= playerInfo.KillTime)
		{
			anim.SetBool("ShootArea", false);
			anim.SetBool("IsAttack", false);
			anim.SetBool("TimeOut", false);
			anim.SetBool("PlayerLose", false);
			anim.SetBool("PlayerWin", true);
			enemy.GetComponent<SeekSteer> ().enabled = false;
			enemy.transform.LookAt (zoomCamera.transform.position);
			if (this.muzzle != null)
				this.muzzle.gameObject.SetActive (false);
		}
		else if(playerInfo.getHP() <= 0)
		{
			anim.SetBool("ShootArea", false);
			anim.SetBool("IsAttack", false);
			anim.SetBool("TimeOut", false);
			anim.SetBool("PlayerLose", true);
			anim.SetBool("PlayerWin", false);
			enemy.GetComponent<SeekSteer> ().enabled = false;
			enemy.transform.LookAt (zoomCamera.transform.position);
			if (this.muzzle != null)
				this.muzzle.gameObject.SetActive (false);
		}
		else if(PlayerInfo.isWon)
		{
			anim.SetBool("ShootArea", false);
			anim.SetBool("IsAttack", false);
			anim.SetBool("TimeOut", false);
			anim.SetBool("PlayerLose", false);
			anim.SetBool("PlayerWin", true);
			enemy.GetComponent<SeekSteer> ().enabled = false;
			enemy.transform.LookAt (zoomCamera.transform.position);
			if (this.muzzle != null)
				this.muzzle.gameObject.SetActive (false);
		}
		else
		{
			// The wait before firing (timeShoot) pauses while Bi Mu plays; the stay time (timeIn)
			// pauses while MoveType is 5.
			if(inAttackArea)
			{
				if(!anim.GetCurrentAnimatorStateInfo (0).IsName ("Bi Mu"))
				{
					timeShoot += Time.deltaTime;
				}

				if(anim.GetInteger("MoveType") != 5)
				{
					timeIn += Time.deltaTime; //tong so thoi gian enemy 
				}
			}
			
			if (timeIn >= timeOut)
			{
				if (this.muzzle != null) {
					muzzle.gameObject.SetActive (false);
				}
				enemy.GetComponent<SeekSteer> ().isTimeOut = true;
				enemy.GetComponent<SeekSteer> ().enabled = true;
				anim.SetBool ("ShootArea", false);
				anim.SetBool ("IsAttack", false);
				anim.SetBool ("TimeOut", true); //reset attack
			} 
			else 
			{        
				// Example: with attackTime 2 and reAttackTime 1, IsAttack is on from 2 s to about
				// 3 s, then both timers reset. isSubDame is cleared only in the else branch, so a
				// gun enemy deals damage once per cycle.
				if (timeShoot >= attackTime)
				{
					anim.SetBool ("IsAttack", true);
				
					if (!isSubDame && anim.GetBool ("IsGun")) 
					{
						// Each point of UserProfile.aogiap lowers damage by 3, e.g. dame 20 with
						// aogiap 2 gives 14.
						int dame = enemyInfo.dame - UserProfile.aogiap *3;
						playerInfo.subHP (dame);
						isSubDame = true;

						if(gunsound != null && gunsound.isReadyToPlay)
							AudioSource.PlayClipAtPoint (gunsound, enemy.transform.position, GameSetting.soundVol);
					}
				
					// CreateBomb sets isBom before its first yield, so a second throw cannot start
					// until ResetTime clears it.
					if (!isBom && !anim.GetBool ("IsGun")) 
					{
						StartCoroutine (CreateBomb ());
					}
					
					if (this.muzzle != null) 
					{
						muzzle.gameObject.SetActive (true);
					}

					shootTime += Time.deltaTime;

					if (shootTime >= reAttackTime)
					{
						timeShoot = 0;
						shootTime = 0;
					}
				}
				else 
				{
					anim.SetBool ("IsAttack", false);
					isSubDame = false;
					if (this.muzzle != null) {
						muzzle.gameObject.SetActive (false);
					}
				}
			}
		}
	}

	public void ResetTime ()
	{
		// Clears the timers and bomb flag; enemy, anim and isSubDame keep their values.
		inAttackArea = false;
		timeShoot = 0;
		shootTime = 0;
		timeIn = 0;
		isBom = false;
		enemyInfo = null;
	}

	/// <summary>
	/// Create the bomb.
	/// </summary>
	IEnumerator CreateBomb ()
	{
		isBom = true;
		// Launches from a fixed height of 1.3; the target is the player plus 0 or 1 unit forward,
		// since the integer Random.Range excludes 2.
		Vector3 launchPos = transform.position;
		launchPos.y = 1.3f;
		Vector3 targetPos = player.transform.position;
		float forwardOffset = Random.Range(0, 2);
		targetPos += player.transform.forward * forwardOffset;
		Vector3 dir = targetPos - launchPos;   //ham so 45do
		float h = dir.y;
		dir.y = 0.0f;
		float distance = dir.magnitude;
		// A 45 degree launch: the vertical part of the direction equals the horizontal distance,
		// the range becomes distance + h, and v = sqrt(range * g / sin 90°). Example: distance 10,
		// h -1.3 and g 9.81 give range 8.7 and v about 9.24.
		const float angle = Mathf.PI / 4.0f;  //45*
		dir.y = distance * (Mathf.Tan (angle));
		distance = distance + (h / Mathf.Tan (angle));
		float velocity = Mathf.Sqrt ((distance * Physics.gravity.magnitude) / (Mathf.Sin (2 * angle)));

		//emit
		Transform tay = enemy.transform.Find ("Ctrl Center/Ctrl Xg Bung Center/Ctrl Xg Chau/Xg.Bung/Xg.Long Nguc/Xg.Ba Vai P/Xg.Canh Tay1 P/Xg.Canh Tay2 P/Xg.Co Tay P/Xg.Ngon Tay P");
		GameObject bomb = null;
		if(tay.childCount > 0) 
		{
			bomb = tay.GetChild (0).gameObject;
			bomb.tag = "HE";
		}

		// The bomb stays in the hand for 0.4 s, then is detached and given a velocity; a Rigidbody
		// is added only if it has none.
		yield return new WaitForSeconds (0.4f);
		if(bomb != null)
		{
			bomb.transform.parent = null;

			if(!bomb.GetComponent <Rigidbody>())
				bomb.AddComponent <Rigidbody>();

			bomb.GetComponent <Rigidbody>().velocity = velocity * dir.normalized;
		}

		//enable seeksteer
		timeIn = 10f;
		// After the throw, timeIn is set to 10 and steering resumes with the same flags as the
		// time-out branch in Update.
		enemyInfo = null;

		enemy.GetComponent<SeekSteer> ().isTimeOut = true;
		enemy.GetComponent<SeekSteer> ().enabled = true;
		anim.SetBool ("ShootArea", false);
		anim.SetBool ("IsAttack", false);
		anim.SetBool ("TimeOut", true); //reset attack
	}
}
