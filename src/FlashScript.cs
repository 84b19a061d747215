/*
 * Plays a flashbang effect. After 2.5 seconds it raises the directional light to intensity 8 and
 * sets the BiMu animator flag on every Enemy-tagged object. It then eases the light back, clears
 * the flag and destroys itself.
 */
using UnityEngine;

public class FlashScript : MonoBehaviour
{
	private Light directionLight;

	private float elapsed;

	private float originalIntensity;

	private float flashDelay = 2.5f;

	private bool hasFlashed;

	private GameObject[] enemies;

	private void Start()
	{
		directionLight = GameObject.Find("Directional light").GetComponent<Light>();
		originalIntensity = directionLight.intensity;
	}

	private void Update()
	{
		if (directionLight != null)
		{
			if (!hasFlashed)
			{
				elapsed += Time.deltaTime;
			}
			// hasFlashed makes the flash and the blinding happen only once.
			if (elapsed >= flashDelay && !hasFlashed)
			{
				directionLight.enabled = true;
				directionLight.intensity = 8f;
				hasFlashed = true;
				enemies = GameObject.FindGameObjectsWithTag("Enemy");
				foreach (GameObject enemy in enemies)
				{
					enemy.GetComponent<Animator>().SetBool("BiMu", true);
				}
			}
			// Each frame closes a fraction 10 × deltaTime of the gap; at 50 fps with an original
			// of 1, the gap of 7 becomes 5.6, then 4.48.
			directionLight.intensity = Mathf.Lerp(directionLight.intensity, originalIntensity, 10f * Time.deltaTime);
			if (directionLight.intensity - originalIntensity <= 0.01f && hasFlashed)
			{
				directionLight.intensity = originalIntensity;
				if (Application.loadedLevelName == "Habor")
				{
					directionLight.enabled = false;
				}
				foreach (GameObject enemy in enemies)
				{
					// Enemies destroyed since the flash are skipped by this check.
					if (enemy)
					{
						enemy.GetComponent<Animator>().SetBool("BiMu", false);
					}
				}
				Destroy(gameObject);
			}
		}
	}
}
