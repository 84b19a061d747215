using UnityEngine;


public class ShakeCamera : MonoBehaviour {
	private Vector3 originalPos;
	private float shakeAmount = 1.0f;   
	private float decreaseFactor= 1.0f;

	/// <summary>
	/// Seconds of shake remaining, shared by every instance; any caller sets it above 0 to start a
	/// shake.
	/// </summary>
	public static float shake = 0;

	// Use this for initialization
	void Start () {
		originalPos = transform.localPosition;
	}
	
	void Update () {
		if (shake > 0) {
			// originalPos is a local position, so the shake follows a moving parent.
			transform.localPosition =  originalPos + Random.insideUnitSphere * shakeAmount;
			// Amplitude decays toward 0 while the shake lasts and returns to 1 once the shake
			// ends.
			shakeAmount = Mathf.Lerp(shakeAmount,0, 5 * Time.deltaTime);
			shake -= Time.deltaTime * decreaseFactor;
		} else {
			shake = 0f;
			shakeAmount = 1.0f;
			transform.localPosition = originalPos;
		}
	}
}
