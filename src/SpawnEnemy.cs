/*
 * Spawns one enemy at a time under this spawner once a timer runs out. Nothing spawns while four
 * objects are tagged Enemy or the player's HP is zero or less. Each enemy gets steering along
 * waypoints, a disabled DestroyTimer, a random MoveType with matching gun flags, and a du object
 * above its head if du is set.
 */
using UnityEngine;

public class SpawnEnemy : MonoBehaviour 
{
	public float timeCreateEnemy;
	public int[] moveType;
	public GameObject[] enemyPrefab;
	public GameObject du;
	public Transform[] waypoints;
	float tmpTimeCreateEnemy = 0;
	private PlayerInfo playerInfo;

	// Use this for initialization
	void Start () 
	{
		playerInfo = GameObject.FindGameObjectWithTag ("Player").GetComponent <PlayerInfo>();
	}
	
	// Update is called once per frame
	void  Update () 
	{
		if (playerInfo == null)
			return;
		
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");		
		 
		if(enemies.Length >= 4 || playerInfo.getHP() <= 0)
			return;
		// A live child blocks spawning, and the timer does not advance in the meantime.
		if(transform.childCount > 0)
			return;
		tmpTimeCreateEnemy += Time.deltaTime;
		if(tmpTimeCreateEnemy >= timeCreateEnemy)
		{
			GameObject enemy = Instantiate (enemyPrefab [Random.Range(0, enemyPrefab.Length)], transform.position, transform.rotation) as GameObject;
			enemy.AddComponent <SeekSteer>();
			enemy.AddComponent <DestroyTimer>();
			enemy.GetComponent <DestroyTimer>().enabled = false;
			enemy.GetComponent <SeekSteer>().waypoints = this.waypoints;

			//set attack type
			Animator anim = enemy.GetComponent <Animator>();
			anim.SetInteger("MoveType", moveType[Random.Range(0, moveType.Length)]);
			// MoveType 4 gets IsGun false and AttackType 1; ShootArea uses IsGun to choose between
			// shooting and a bomb.
			if(anim.GetInteger("MoveType") != 4)  //4 is no gun
			{
				anim.SetBool("IsGun", true);
				anim.SetFloat("AttackType", 0);
			}
			else
			{
				anim.SetBool("IsGun", false);
				anim.SetFloat("AttackType", 1);
			}

			if(this.du != null)
			{
				Vector3 duPosition = transform.position;
				duPosition.y += (0.8f);
				GameObject enemyDu = Instantiate (du, duPosition, transform.rotation) as GameObject; //giay len dau enemy
				enemyDu.transform.parent = enemy.transform;
				// ShootArea matches this exact name to ease the enemy's height.
				enemy.name = "Enemy Du(Clone)";
			}
			enemy.transform.parent = transform;
			tmpTimeCreateEnemy = 0;
			// The integer Random.Range gives a next delay of 9 to 20 seconds.
			timeCreateEnemy = Random.Range (9, 21);			
		}

	}
}
