/*
 * Arms a bomb minigame after a random delay and resolves it through Bomb's static flags. Update
 * counts time while the bomb panel is hidden and DisableBom is zero, then opens the panel. A
 * success or failure flag from Bomb resets the shared statics and destroys this object.
 */
using UnityEngine;

public class ActiveBomb : MonoBehaviour {
	public GameObject bombPanel;
	public GameObject gameControlPanel;
	public GameObject atomic;
	private float timer;
	private float timeCount;
	private PlayerInfo playerInfo;	
	private Camera zoomCam;
	// Use this for initialization
	void Start () {
		// The int overload gives a whole number of seconds from 10 to 19.
		timer = Random.Range(10, 20);
		playerInfo = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerInfo>();
		zoomCam = GameObject.FindGameObjectWithTag("ZoomCamera").GetComponent<Camera>();
	}
	
	// Update is called once per frame
	void Update () {
		if(!bombPanel.activeInHierarchy && playerInfo.DisableBom == 0){
			timeCount += Time.deltaTime;
		}
		if(timeCount >= timer){
			bombPanel.SetActive(true);
			gameControlPanel.SetActive(false);
			
			timeCount = 0;
			zoomCam.enabled = false;	
		}
		
		if(Bomb.enter){
			playerInfo.DisableBom ++;
			zoomCam.enabled = true;
			Bomb.randomString = string.Empty;
			Bomb.enter = false;
			Bomb.dead = false;
			Destroy(gameObject);
		}
		if(Bomb.dead){
			Bomb.randomString = string.Empty;
			Bomb.enter = false;
			Bomb.dead = false;
			zoomCam.enabled = false;
			bombPanel.SetActive(false);
			playerInfo.HP = 0;
			atomic.SetActive(true);
			Destroy(gameObject);
		}
	}
}
