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
		// This counts down once the Animator is missing or disabled, as EnemyInfo does on death.
		if (!(anim != null) || !anim.enabled)
		{
			timeOut += Time.deltaTime;
			if (timeOut >= 5f)
			{
				// Destroy takes effect at frame end, so Update can run again this frame. The gun
				// is removed together with the body.
				UnityEngine.Object.Destroy(base.gameObject);
				if (gun != null)
				{
					UnityEngine.Object.Destroy(gun.gameObject);
				}
			}
		}
	}
}
