/*
 * CreateTeam spawns two copies of the prefab for UserProfile.currentChar beside and behind the
 * player. Update then eases both forward toward fixed targets until either is destroyed.
 */
using UnityEngine;

public class TeamManagerScript : MonoBehaviour 
{
	public bool haveTeam;
	public GameObject[] teamList;
	private GameObject team1;
	private GameObject team2;
	private GameObject player;
	private Vector3 positionT1;
	private Vector3 positionT2;

	public void CreateTeam()
	{
		player = GameObject.FindGameObjectWithTag ("Player");
		Vector3 positionteam1 = player.transform.position;
		// Offsets are in world axes: 1.5 to the left or right and 10 back, with the yaw turned by
		// 7.3 and 36.7 degrees.
		positionteam1.x -= 1.5f;
		positionteam1.z -= 10f;
		Vector3 rotate = player.transform.eulerAngles;
		rotate.y += 7.3f;
		team1 = Instantiate (teamList[UserProfile.currentChar], positionteam1, Quaternion.Euler(rotate)) as GameObject;
		Vector3 positionteam2 = player.transform.position;
		positionteam2.x += 1.5f;
		positionteam2.z -= 10f;
		rotate = player.transform.eulerAngles;
		rotate.y += 36.7f;

		
		team2 = Instantiate (teamList[UserProfile.currentChar], positionteam2, Quaternion.Euler(rotate)) as GameObject;
		positionT1 = team1.transform.position;
		// Targets are 9 to 9.5 forward of the spawn point, so the teammates settle 0.5 to 1 behind
		// the player's z.
		positionT1.z += Random.Range(9f, 9.5f);
		positionT2 = team2.transform.position;
		positionT2.z += Random.Range(9f, 9.5f);

		haveTeam = true;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(haveTeam && team1 && team2)
		{
		team1.transform.position = Vector3.Lerp(team1.transform.position, positionT1, 5*Time.deltaTime);
		team2.transform.position = Vector3.Lerp(team2.transform.position, positionT2, 5*Time.deltaTime);
		}
		
	}
}
