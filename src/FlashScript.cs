using UnityEngine;

public class FlashScript : MonoBehaviour
{
	private Light directionLight;

	private float tmpTime;

	private float originalIntensity;

	/// <summary>
	/// This is the delay in seconds from the throw to the flash.
	/// </summary>
	private float timeToKill = 2.5f;

	private bool flag;

	private GameObject[] enemies;

	private void Start()
	{
		directionLight = GameObject.Find("Directional light").GetComponent<Light>();
		originalIntensity = directionLight.intensity;
	}

	private void Update()
	{
		if (!(directionLight == null))
		{
			if (!flag)
			{
				tmpTime += Time.deltaTime;
			}
			// flag makes the flash and the blinding happen only once.
			if (tmpTime >= timeToKill && !flag)
			{
				directionLight.enabled = true;
				directionLight.intensity = 8f;
				flag = true;
				enemies = GameObject.FindGameObjectsWithTag("Enemy");
				GameObject[] array = enemies;
				foreach (GameObject gameObject in array)
				{
					gameObject.GetComponent<Animator>().SetBool("BiMu", true);
				}
			}
			// The light eases from 8 back toward the original intensity at a frame-rate-scaled
			// rate of 10 per second.
			directionLight.intensity = Mathf.Lerp(directionLight.intensity, originalIntensity, 10f * Time.deltaTime);
			if (directionLight.intensity - originalIntensity <= 0.01f && flag)
			{
				directionLight.intensity = originalIntensity;
				// The Habor level runs with its directional light off, so it is switched back off
				// after the flash.
				if (Application.loadedLevelName == "Habor")
				{
					directionLight.enabled = false;
				}
				GameObject[] array2 = enemies;
				foreach (GameObject gameObject2 in array2)
				{
					// Enemies may have been destroyed during the flash.
					if ((bool)gameObject2)
					{
						gameObject2.GetComponent<Animator>().SetBool("BiMu", false);
					}
				}
				UnityEngine.Object.Destroy(base.gameObject);
			}
		}
	}
}
