using UnityEngine;

public class ElementManager : MonoBehaviour
{
	public GameObject bird;

	private int count;

	private float timer;

	private float tmpTimer;

	private void Start()
	{
		tmpTimer = 0f;
		// This spawns 2 to 4 birds, since the int upper bound is excluded.
		count = UnityEngine.Random.Range(2, 5);
		timer = UnityEngine.Random.Range(9f, 15f);
	}

	private void Update()
	{
		// Only one bird exists at a time. No birds spawn while a bomb code is active.
		if (!(GameObject.Find("CHIM(Clone)") != null) && !(Bomb.randomString != string.Empty))
		{
			tmpTimer += Time.deltaTime;
			// The timer keeps counting only while no bird is present, so each gap is at least 9 to
			// 15 seconds after the previous bird is gone.
			if (tmpTimer >= timer && count > 0)
			{
				UnityEngine.Object.Instantiate(bird, base.transform.position, base.transform.rotation);
				count--;
				tmpTimer = 0f;
			}
		}
	}
}
