/*
 * The player's state in a level: HP (set in the scene per character) and the mission counters
 * that InGameOverScript scores. Awake resets the shared statics for the new level. Update ends the
 * mission once: HP at 0 is a loss; Killed reaching KillTime, or a win declared from outside
 * (callFromOut), is a win. The Animator then plays "Win" or "Lose", the game control panel is
 * hidden and the game-over panel is shown.
 */
using UnityEngine;

public class PlayerInfo : MonoBehaviour {
	public GameObject gameControlPanel;
	public GameObject gameOverPanel;

	public int HP = 100;
	// Kills needed to win this level.
	public int KillTime;
	public int KilledGun;
	public int KilledBom;
	public int HeadShot;
	public int Shooted;
	public int ShootedAcc;
	public int KillHostage;
	public int SaveHostage;
	public int Bomb;
	public int DisableBom;
	public int NotKillEnemy;

	public static bool isWon = false;
	// Set with isWon by a level script that declares the win itself (LongMapTriggerControl).
	public static bool callFromOut = false;
	// Special weapons left to throw in this level.
	public static int heInGame = 0;
	public static GunInfo guninfo;

	private Animator anim;
	private bool isEnd;

	/// <summary>
	/// Kills by gun and by grenade together.
	/// </summary>
	public int Killed {
		get { return KilledGun + KilledBom; }
	}

	void Awake () {
		isWon = false;
		callFromOut = false;
		heInGame = UserProfile.playerSpecialWeapons[UserProfile.currentSpecialWeapon];
		anim = GetComponent<Animator>();
	}

	void Update () {
		if (isEnd)
			return;
		if (HP <= 0) {
			EndMission(false);
		} else if (Killed >= KillTime || callFromOut) {
			EndMission(true);
		}
	}

	// isWon is set before the panel is shown, because InGameOverScript scores in OnEnable.
	void EndMission (bool won) {
		isEnd = true;
		isWon = won;
		anim.Play(won ? "Win" : "Lose");
		gameControlPanel.SetActive(false);
		gameOverPanel.SetActive(true);
	}

	public int getHP () {
		return HP;
	}

	/// <summary>
	/// Lowers HP by the damage, not below 0, and vibrates when the vibrate setting is on.
	/// </summary>
	public void subHP (int dame) {
		HP -= dame;
		if (HP < 0)
			HP = 0;
		if (GameSetting.vibrate == 1)
			Handheld.Vibrate();
	}
}
