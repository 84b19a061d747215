/*
 * Runs the bomb code-entry panel: on enable it shows a six-digit random code and a ten-second
 * countdown, and each frame it checks the typed input against the code.
 */
using UnityEngine;
public class Bomb : MonoBehaviour {
	public static string inputString = string.Empty;
	public static string randomString = string.Empty;
	public dfLabel randomLabel;
	public dfLabel inputLabel;
	public dfLabel countDown;
	public static bool enter;
	public static bool dead;
	private float timer;
	private float timeCountdown;
	
	void OnEnable(){
		inputString = string.Empty;
		timeCountdown = 10;
		for (int i = 0; i < 6; i++) {
			// Digits are appended, so randomString must be empty beforehand; ActiveBomb clears it.
			randomString += Random.Range (0, 10);
		}
		randomLabel.Text = randomString;
		countDown.Text = "TIME TO DEATH: "+ timeCountdown;
	}
	// Update is called once per frame
	void Update () {
		if(!dead){
			timer += Time.deltaTime;
		}
		
		inputLabel.Text = inputString;
		// The input must stay a prefix of the code: with code 482915, 48 passes but 47 sets dead.
		if(randomString.Substring(0, inputString.Length) != inputString && inputString.Length >0){
			inputString = string.Empty;
			dead = true;
		}
		
		if(timer>=1 && !enter){
			timeCountdown -- ;
			if(timeCountdown < 0)
			{
				timeCountdown = 0;
				dead = true;
			}
			countDown.Text = "TIME TO DEATH: "+timeCountdown;
			timer = 0;
		}
	}
}
