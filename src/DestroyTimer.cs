/*
 * Removes an object five seconds after its Animator is disabled or absent, destroying the linked
 * gun with it; time pauses while the Animator runs.
 */
using UnityEngine;

public class DestroyTimer : MonoBehaviour
{
	public Transform gun;

	private Animator anim;

	private float timeOut;

	private void Start()
	{
		anim = GetComponent<Animator>();
	}

	private void Update()
	{
		if (anim == null || !anim.enabled)
		{
			timeOut += Time.deltaTime;
			if (timeOut >= 5f)
			{
				// The gun is removed together with the body.
				Destroy(gameObject);
				if (gun != null)
				{
					Destroy(gun.gameObject);
				}
			}
		}
	}
}
