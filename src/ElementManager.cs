/*
 * Spawns two to four birds, one at a time, each after a random 9 to 15 second wait, only while no
 * CHIM(Clone) exists and Bomb.randomString is empty.
 */
using UnityEngine;

public class ElementManager : MonoBehaviour
{
	public GameObject bird;

	private int count;

	private float spawnDelay;

	private float timer;

	private void Start()
	{
		timer = 0f;
		count = Random.Range(2, 5);
		spawnDelay = Random.Range(9f, 15f);
	}

	private void Update()
	{
		if (GameObject.Find("CHIM(Clone)") == null && Bomb.randomString == string.Empty)
		{
			timer += Time.deltaTime;
			if (timer >= spawnDelay && count > 0)
			{
				Instantiate(bird, transform.position, transform.rotation);
				count--;
				timer = 0f;
			}
		}
	}
}
