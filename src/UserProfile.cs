/*
 * Holds the player's progress as static fields and copies it to and from SecuredPlayerPrefs under
 * fixed string keys. Init writes a starting profile to storage and changes no static except
 * isFirstTime. Load reads every key into the statics. SaveAll writes the statics back and then
 * calls PlayerPrefs.Save. All three methods must agree on key strings and array lengths, because
 * indexed keys are built by appending the index to a prefix, so "playerPrigunAmmo" + 7 gives
 * "playerPrigunAmmo7".
 */
using UnityEngine;

public class UserProfile : MonoBehaviour {

	public static string beforescene;

	public static int isFirstTime = 1;

	/// <summary>
	/// Init stores these compiled starting values, such as coin 500000, for the counters. Load then
	/// replaces each one with its stored value, or with 0 when the key is missing.
	/// </summary>
	public static int coin = 500000;
	public static int isRemoveAds = 1;
	public static int balo = 0;
	public static int gangtay = 0;
	public static int giamthanh = 0;
	public static int stock = 0;
	public static int aogiap = 0;
	public static int xejeep = 0;
	public static int kill_All = 0;
	public static int kill_All_Headshot = 0;
	public static int kill_Pistol_All_Headshot = 0;
	public static int kill_AK47 = 0;
	public static int kill_AK47_headshot = 0;
	public static int kill_AWP = 0;
	public static int kill_FS = 0;
	public static int kill_FL = 0;
	public static int kill_Glock = 0;
	public static int kill_HE = 0;
	public static int kill_M4A1 = 0;
	public static int kill_M4A1_headshot = 0;
	public static int kill_M249 = 0;
	public static int kill_M249_headshot = 0;
	public static int win_round = 0;
	public static int saved_Hostage = 0;
	public static int kill_Bom_disable = 0;
	public static int kill_3_ByOneHe = 0;
	/// <summary>
	/// Init stores 2 for this key, while Load falls back to 0 when the key is missing.
	/// </summary>
	public static int buy_all_guns = 2;


	// achievements array
	public static int[] playerAchievements = new int[20];
	/// <summary>
	/// Twenty entries, matching playerAchievements. Init and SaveAll index this array with the
	/// achievements loop counter, so both arrays need the same length. Load replaces these entries
	/// with stored values.
	/// </summary>
	public static int[] achievementsRewards = new int[20]{100, 200, 1000, 20000, 200, 200, 100, 200, 200, 1000, 2000, 500, 200, 300, 300, 5000, 400, 200, 2000, 250};


	// characters
	public static int currentChar = 0;

	/// <summary>
	/// Slot 0 is the starting character. Init seeds it as owned (1), Load defaults it to 1, and
	/// SaveAll always writes 1 for it, whatever the array holds.
	/// </summary>
	public static int[] playerChar = new int[5];

	// prigun
	public static int[] playerPrigun = new int[9];
	/// <summary>
	/// Init, Load and SaveAll never read or write the star arrays, so they keep these compiled
	/// values.
	/// </summary>
	public static int[] playerPrigunStar = new int[9]{35, 18, 0, 20, 36, 12, 0, 0, 18};
	/// <summary>
	/// These ammo arrays are read and written in the same loops as playerPrigun, bounded by
	/// playerPrigun.Length, so they need at least its length of 9.
	/// </summary>
	public static int[] playerPrigunAmmo = new int[9];
	public static int[] playerPrigunAmmoSec = new int[9];

	// subgun
	public static int[] playerSubgun = new int[6];
	public static int[] playerSubgunStar = new int[6]{18, 12, 0, 18, 24, 10};
	/// <summary>
	/// Indexed in loops bounded by playerSubgun.Length, so the subgun ammo arrays must keep at
	/// least its length of 6.
	/// </summary>
	public static int[] playerSubgunAmmo = new int[6];
	public static int[] playerSubgunAmmoSec = new int[6];


	/// <summary>
	/// Three fixed slots, stored under keys playerSpecialWeapons0 to playerSpecialWeapons2 by
	/// explicit index, not in a loop.
	/// </summary>
	public static int[] playerSpecialWeapons = new int[3];
	/// <summary>
	/// The defaults 7 and 2 match the only prigun and subgun slots that Init seeds as owned.
	/// </summary>
	public static int currentPrigun = 7;
	public static int currentSubgun = 2;
	public static int currentSpecialWeapon = 0;


	public static int[] mapStars = new int[28];  // luu cac ngoi sao trong chap 0   28 tat ca map
	/// <summary>
	/// Key prefixes differ from the field names. mapStars uses "mapStars", while mapStars1 to
	/// mapStars3 use "mapStar1" to "mapStar3", so mapStars1[5] is stored as "mapStar15".
	/// </summary>
	public static int[] mapStars1 = new int[28];
	public static int[] mapStars2 = new int[28];
	public static int[] mapStars3 = new int[28];

	public static int currentMission = 0;  // chua dung de lock map cao nhat
	public static int lockMission = 0;


	/// <summary>
	/// Seeds storage only while the stored "isFirstTime" flag is missing or not 0. Because a missing
	/// key reads as 1 and the seed writes 1 back, every call reseeds until other code stores 0,
	/// which erases progress already saved.
	/// </summary>
	public static void Init(){


		// A missing key reads as 1 here, so a fresh store goes on to seed.
		isFirstTime = SecuredPlayerPrefs.GetInt ("isFirstTime", 1);

		if (isFirstTime == 0)
			return;


		SecuredPlayerPrefs.SetInt("isFirstTime", isFirstTime);


		// The counters are seeded from the current static values, not from literals, so any change
		// made to them before Init is what gets stored.
		SecuredPlayerPrefs.SetInt("coin", coin);

		// Stored as 0, even though the static starts at 1.
		SecuredPlayerPrefs.SetInt("isRemoveAds", 0);
		SecuredPlayerPrefs.SetInt("balo", balo);
		SecuredPlayerPrefs.SetInt("gangtay", gangtay);
		SecuredPlayerPrefs.SetInt("giamthanh", giamthanh);
		SecuredPlayerPrefs.SetInt("stock", stock);
		SecuredPlayerPrefs.SetInt("aogiap", aogiap);
		SecuredPlayerPrefs.SetInt("xejeep", xejeep);
		SecuredPlayerPrefs.SetInt("kill_All", kill_All);
		SecuredPlayerPrefs.SetInt("kill_All_Headshot", kill_All_Headshot);
		SecuredPlayerPrefs.SetInt("kill_Pistol_All_Headshot", kill_Pistol_All_Headshot);
		SecuredPlayerPrefs.SetInt("kill_AK47", kill_AK47);
		SecuredPlayerPrefs.SetInt("kill_AK47_headshot", kill_AK47_headshot);
		SecuredPlayerPrefs.SetInt("kill_AWP", kill_AWP);
		SecuredPlayerPrefs.SetInt("kill_FS", kill_FS);
		SecuredPlayerPrefs.SetInt("kill_FL", kill_FL);
		SecuredPlayerPrefs.SetInt("kill_Glock", kill_Glock);
		SecuredPlayerPrefs.SetInt("kill_HE", kill_HE);
		SecuredPlayerPrefs.SetInt("kill_M4A1", kill_M4A1);
		SecuredPlayerPrefs.SetInt("kill_M4A1_headshot", kill_M4A1_headshot);
		SecuredPlayerPrefs.SetInt("kill_M249", kill_M249);
		SecuredPlayerPrefs.SetInt("kill_M249_headshot", kill_M249_headshot);
		SecuredPlayerPrefs.SetInt("win_round", win_round);
		SecuredPlayerPrefs.SetInt("saved_Hostage", saved_Hostage);
		SecuredPlayerPrefs.SetInt("kill_Bom_disable", kill_Bom_disable);
		SecuredPlayerPrefs.SetInt("kill_3_ByOneHe", kill_3_ByOneHe);
		SecuredPlayerPrefs.SetInt("buy_all_guns", buy_all_guns);


		// Achievement progress is zeroed, and each reward is copied from the compiled table; for
		// example, key achievementsRewards3 gets 20000.
		for (int i = 0; i < playerAchievements.Length; i++) {
			SecuredPlayerPrefs.SetInt ("playerAchievements"+i, 0);
			SecuredPlayerPrefs.SetInt ("achievementsRewards"+i, achievementsRewards[i]);
		}


		SecuredPlayerPrefs.SetInt("currentChar", 0);
		// Only character 0 is stored as owned.
		for (int i = 0; i < playerChar.Length; i++) {
			if(i == 0){
				SecuredPlayerPrefs.SetInt ("playerChar"+i, 1);
			}else{
				SecuredPlayerPrefs.SetInt ("playerChar"+i, 0);
			}
		}


		// khoi tao prigun
		for (int i = 0; i < playerPrigun.Length; i++) {
			// Prigun 7 is the starting gun: it is owned, with 30 in its first ammo key and 120 in
			// its secondary one. Every other slot gets zeros.
			if(i == 7){
				SecuredPlayerPrefs.SetInt ("playerPrigun"+i, 1);
				SecuredPlayerPrefs.SetInt ("playerPrigunAmmo"+i, 30); // luu so vien dan hien tai
				SecuredPlayerPrefs.SetInt ("playerPrigunAmmoSec"+i, 120);
			}else{
				SecuredPlayerPrefs.SetInt ("playerPrigun"+i, 0);
				SecuredPlayerPrefs.SetInt ("playerPrigunAmmo"+i, 0);
				SecuredPlayerPrefs.SetInt ("playerPrigunAmmoSec"+i, 0);
			}
		}


		// khoi tao subgun
		for (int i = 0; i < playerSubgun.Length; i++) {
			// Subgun 2 starts owned, with 18 and 120, and the other slots are zeroed.
			if(i == 2){
				SecuredPlayerPrefs.SetInt ("playerSubgun"+i, 1);
				SecuredPlayerPrefs.SetInt ("playerSubgunAmmo"+i, 18);
				SecuredPlayerPrefs.SetInt ("playerSubgunAmmoSec"+i, 120);
			}else{
				SecuredPlayerPrefs.SetInt ("playerSubgun"+i, 0);
				SecuredPlayerPrefs.SetInt ("playerSubgunAmmo"+i, 0);
				SecuredPlayerPrefs.SetInt ("playerSubgunAmmoSec"+i, 0);
			}
		}


		// Each special weapon slot starts at 3.
		SecuredPlayerPrefs.SetInt ("playerSpecialWeapons0", 3);
		SecuredPlayerPrefs.SetInt ("playerSpecialWeapons1", 3);
		SecuredPlayerPrefs.SetInt ("playerSpecialWeapons2", 3);


		SecuredPlayerPrefs.SetInt("currentPrigun", 7);
		SecuredPlayerPrefs.SetInt("currentSubgun", 2);
		SecuredPlayerPrefs.SetInt("currentSpecialWeapon", 0);


		// Every star slot in all four tables starts at 0, under the same keys that Load and
		// SaveAll use.
		for (int i = 0; i < mapStars.Length; i++) {
			SecuredPlayerPrefs.SetInt("mapStars"+i, 0);
		}
		for (int i = 0; i < mapStars1.Length; i++) {
			SecuredPlayerPrefs.SetInt("mapStar1"+i, 0);
		}

		for (int i = 0; i < mapStars2.Length; i++) {
			SecuredPlayerPrefs.SetInt("mapStar2"+i, 0);
		}

		for (int i = 0; i < mapStars3.Length; i++) {
			SecuredPlayerPrefs.SetInt("mapStar3"+i, 0);
		}



		SecuredPlayerPrefs.SetInt("currentMission", currentMission);
		SecuredPlayerPrefs.SetInt("lockMission", lockMission);


	}


	public static void Load(){

		// A missing key reads as 0 here, unlike Init's default of 1.
		isFirstTime = SecuredPlayerPrefs.GetInt ("isFirstTime", 0);

		// A default below applies only when its key is absent, so on a seeded store the stored
		// value wins. Every field assigned in this method loses its compiled initial value.
		coin = SecuredPlayerPrefs.GetInt("coin", 0);
		// The stored purchase flag replaces the static's compiled 1; a missing key reads as 0.
		isRemoveAds = SecuredPlayerPrefs.GetInt ("isRemoveAds", 0);
		balo = SecuredPlayerPrefs.GetInt ("balo", 0);
		gangtay = SecuredPlayerPrefs.GetInt ("gangtay", 0);
		giamthanh = SecuredPlayerPrefs.GetInt ("giamthanh", 0);
		stock = SecuredPlayerPrefs.GetInt ("stock", 0);
		aogiap = SecuredPlayerPrefs.GetInt ("aogiap", 0);
		xejeep = SecuredPlayerPrefs.GetInt ("xejeep", 0);

		kill_All = SecuredPlayerPrefs.GetInt ("kill_All", 0);
		kill_All_Headshot = SecuredPlayerPrefs.GetInt ("kill_All_Headshot", 0);
		kill_Pistol_All_Headshot = SecuredPlayerPrefs.GetInt ("kill_Pistol_All_Headshot", 0);
		kill_AK47 = SecuredPlayerPrefs.GetInt ("kill_AK47", 0);
		kill_AK47_headshot = SecuredPlayerPrefs.GetInt ("kill_AK47_headshot", 0);
		kill_AWP = SecuredPlayerPrefs.GetInt ("kill_AWP", 0);
		kill_FS = SecuredPlayerPrefs.GetInt ("kill_FS", 0);
		kill_FL = SecuredPlayerPrefs.GetInt ("kill_FL", 0);
		kill_Glock = SecuredPlayerPrefs.GetInt ("kill_Glock", 0);
		kill_HE = SecuredPlayerPrefs.GetInt ("kill_HE", 0);
		kill_M4A1 = SecuredPlayerPrefs.GetInt ("kill_M4A1", 0);
		kill_M4A1_headshot = SecuredPlayerPrefs.GetInt ("kill_M4A1_headshot", 0);
		kill_M249 = SecuredPlayerPrefs.GetInt ("kill_M249", 0);
		kill_M249_headshot = SecuredPlayerPrefs.GetInt ("kill_M249_headshot", 0);

		win_round = SecuredPlayerPrefs.GetInt ("win_round", 0);
		saved_Hostage = SecuredPlayerPrefs.GetInt ("saved_Hostage", 0);
		kill_Bom_disable = SecuredPlayerPrefs.GetInt ("kill_Bom_disable", 0);
		kill_3_ByOneHe = SecuredPlayerPrefs.GetInt ("kill_3_ByOneHe", 0);
		buy_all_guns = SecuredPlayerPrefs.GetInt ("buy_all_guns", 0);



		// ---------------------       achievements
		for (int i = 0; i < playerAchievements.Length; i++) {
			// Both achievement arrays are overwritten; a missing reward key gives 0 rather than
			// the compiled table value.
			playerAchievements[i] = SecuredPlayerPrefs.GetInt ("playerAchievements"+i, 0);
			achievementsRewards[i] = SecuredPlayerPrefs.GetInt ("achievementsRewards"+i, 0);
		}


		currentChar = SecuredPlayerPrefs.GetInt ("currentChar", 0);
		for (int i = 0; i < playerChar.Length; i++) {
			if(i == 0){
				// The defaults for character 0, prigun 7 and subgun 2 repeat Init's seed, so a
				// store that was never seeded still gives the starting loadout.
				playerChar[i] = SecuredPlayerPrefs.GetInt ("playerChar"+i, 1);
			}else{
				playerChar[i] = SecuredPlayerPrefs.GetInt ("playerChar"+i, 0);
			}
		}


		// load prigun da mua
		for (int i = 0; i < playerPrigun.Length; i++) {
			if(i == 7){
				playerPrigun[i] = SecuredPlayerPrefs.GetInt ("playerPrigun"+i, 1);
				playerPrigunAmmo[i] = SecuredPlayerPrefs.GetInt ("playerPrigunAmmo"+i, 30);
				playerPrigunAmmoSec[i] = SecuredPlayerPrefs.GetInt ("playerPrigunAmmoSec"+i, 120);
			}else{
				playerPrigun[i] = SecuredPlayerPrefs.GetInt ("playerPrigun"+i, 0);
				playerPrigunAmmo[i] = SecuredPlayerPrefs.GetInt ("playerPrigunAmmo"+i, 0);
				playerPrigunAmmoSec[i] = SecuredPlayerPrefs.GetInt ("playerPrigunAmmoSec"+i, 0);
			}
			
		}


		// load subgun 
		for (int i = 0; i < playerSubgun.Length; i++) {
			if(i == 2){
				playerSubgun[i] = SecuredPlayerPrefs.GetInt ("playerSubgun"+i, 1);
				playerSubgunAmmo[i] = SecuredPlayerPrefs.GetInt ("playerSubgunAmmo"+i, 18);
				playerSubgunAmmoSec[i] = SecuredPlayerPrefs.GetInt ("playerSubgunAmmoSec"+i, 120);
			}else{
				playerSubgun[i] = SecuredPlayerPrefs.GetInt ("playerSubgun"+i, 0);
				playerSubgunAmmo[i] = SecuredPlayerPrefs.GetInt ("playerSubgunAmmo"+i, 0);
				playerSubgunAmmoSec[i] = SecuredPlayerPrefs.GetInt ("playerSubgunAmmoSec"+i, 0);
			}

		}


		// load special weapon
		playerSpecialWeapons[0] = SecuredPlayerPrefs.GetInt ("playerSpecialWeapons0", 0);
		// A missing special weapon key gives 0 here, not Init's seeded 3.
		playerSpecialWeapons[1] = SecuredPlayerPrefs.GetInt ("playerSpecialWeapons1", 0);
		playerSpecialWeapons[2] = SecuredPlayerPrefs.GetInt ("playerSpecialWeapons2", 0);


		// The defaults 7 and 2 match the starting guns that Init seeds as owned.
		currentPrigun = SecuredPlayerPrefs.GetInt ("currentPrigun", 7);
		currentSubgun = SecuredPlayerPrefs.GetInt ("currentSubgun", 2);
		currentSpecialWeapon = SecuredPlayerPrefs.GetInt ("currentSpecialWeapon", 0);


		for (int i = 0; i < mapStars.Length; i++) {
			mapStars[i] = SecuredPlayerPrefs.GetInt("mapStars"+i, 0);
		}
		for (int i = 0; i < mapStars1.Length; i++) {
			mapStars1[i] = SecuredPlayerPrefs.GetInt("mapStar1"+i, 0);
		}
		for (int i = 0; i < mapStars2.Length; i++) {
			mapStars2[i] = SecuredPlayerPrefs.GetInt("mapStar2"+i, 0);
		}
		for (int i = 0; i < mapStars3.Length; i++) {
			mapStars3[i] = SecuredPlayerPrefs.GetInt("mapStar3"+i, 0);
		}


		currentMission = SecuredPlayerPrefs.GetInt ("currentMission", 0);
		lockMission = SecuredPlayerPrefs.GetInt ("lockMission", 0);
		

	}


	public static void SaveAll(){


		// Writes back the isFirstTime held in memory; while the stored value is 0, Init returns
		// early.
		SecuredPlayerPrefs.SetInt("isFirstTime", isFirstTime);


		// SaveAll stores the same fields Load reads, under the same keys, so a Load after SaveAll
		// restores them. The one exception is playerChar0, which is always written as 1.
		SecuredPlayerPrefs.SetInt("coin", coin);
		SecuredPlayerPrefs.SetInt("isRemoveAds", isRemoveAds);
		SecuredPlayerPrefs.SetInt("balo", balo);
		SecuredPlayerPrefs.SetInt("gangtay", gangtay);
		SecuredPlayerPrefs.SetInt("giamthanh", giamthanh);
		SecuredPlayerPrefs.SetInt("stock", stock);
		SecuredPlayerPrefs.SetInt("aogiap", aogiap);
		SecuredPlayerPrefs.SetInt("xejeep", xejeep);
		SecuredPlayerPrefs.SetInt("kill_All", kill_All);
		SecuredPlayerPrefs.SetInt("kill_All_Headshot", kill_All_Headshot);
		SecuredPlayerPrefs.SetInt("kill_Pistol_All_Headshot", kill_Pistol_All_Headshot);
		SecuredPlayerPrefs.SetInt("kill_AK47", kill_AK47);
		SecuredPlayerPrefs.SetInt("kill_AK47_headshot", kill_AK47_headshot);
		SecuredPlayerPrefs.SetInt("kill_AWP", kill_AWP);
		SecuredPlayerPrefs.SetInt("kill_FS", kill_FS);
		SecuredPlayerPrefs.SetInt("kill_FL", kill_FL);
		SecuredPlayerPrefs.SetInt("kill_Glock", kill_Glock);
		SecuredPlayerPrefs.SetInt("kill_HE", kill_HE);
		SecuredPlayerPrefs.SetInt("kill_M4A1", kill_M4A1);
		SecuredPlayerPrefs.SetInt("kill_M4A1_headshot", kill_M4A1_headshot);
		SecuredPlayerPrefs.SetInt("kill_M249", kill_M249);
		SecuredPlayerPrefs.SetInt("kill_M249_headshot", kill_M249_headshot);
		SecuredPlayerPrefs.SetInt("win_round", win_round);
		SecuredPlayerPrefs.SetInt("saved_Hostage", saved_Hostage);
		SecuredPlayerPrefs.SetInt("kill_Bom_disable", kill_Bom_disable);
		SecuredPlayerPrefs.SetInt("kill_3_ByOneHe", kill_3_ByOneHe);
		SecuredPlayerPrefs.SetInt("buy_all_guns", buy_all_guns);

		for (int i = 0; i < playerAchievements.Length; i++) {
			SecuredPlayerPrefs.SetInt ("playerAchievements"+i, playerAchievements[i]);
			SecuredPlayerPrefs.SetInt ("achievementsRewards"+i, achievementsRewards[i]);
		}

		SecuredPlayerPrefs.SetInt("currentChar", currentChar);
		for (int i = 0; i < playerChar.Length; i++) {
			if(i == 0){
				// Character 0 is always stored as owned, even if playerChar[0] was set to 0.
				SecuredPlayerPrefs.SetInt ("playerChar"+i, 1);
			}else{
				SecuredPlayerPrefs.SetInt ("playerChar"+i, playerChar[i]);
			}
		}


		// luu prigun
		for (int i = 0; i < playerPrigun.Length; i++) {
			// Unlike Init and Load, no slot is special-cased here; each array value is written as
			// it stands.
			SecuredPlayerPrefs.SetInt ("playerPrigun"+i, playerPrigun[i]);
			SecuredPlayerPrefs.SetInt ("playerPrigunAmmo"+i, playerPrigunAmmo[i]);
			SecuredPlayerPrefs.SetInt ("playerPrigunAmmoSec"+i, playerPrigunAmmoSec[i]);
		}


		// luu subgun
		for (int i = 0; i < playerSubgun.Length; i++) {
			SecuredPlayerPrefs.SetInt ("playerSubgun"+i, playerSubgun[i]);
			SecuredPlayerPrefs.SetInt ("playerSubgunAmmo"+i, playerSubgunAmmo[i]);
			SecuredPlayerPrefs.SetInt ("playerSubgunAmmoSec"+i, playerSubgunAmmoSec[i]);
		}


		// special weapon
		SecuredPlayerPrefs.SetInt ("playerSpecialWeapons0", playerSpecialWeapons[0]);
		SecuredPlayerPrefs.SetInt ("playerSpecialWeapons1", playerSpecialWeapons[1]);
		SecuredPlayerPrefs.SetInt ("playerSpecialWeapons2", playerSpecialWeapons[2]);


		SecuredPlayerPrefs.SetInt("currentPrigun", currentPrigun);
		SecuredPlayerPrefs.SetInt("currentSubgun", currentSubgun);
		SecuredPlayerPrefs.SetInt("currentSpecialWeapon", currentSpecialWeapon);


		// These loops use the same key prefixes as Init and Load, so a prefix renamed in only one
		// method would make saved and loaded stars stop matching.
		for (int i = 0; i < mapStars.Length; i++) {
			SecuredPlayerPrefs.SetInt("mapStars"+i, mapStars[i]);
		}
		for (int i = 0; i < mapStars1.Length; i++) {
			SecuredPlayerPrefs.SetInt("mapStar1"+i, mapStars1[i]);
		}
		for (int i = 0; i < mapStars2.Length; i++) {
			SecuredPlayerPrefs.SetInt("mapStar2"+i, mapStars2[i]);
		}
		for (int i = 0; i < mapStars3.Length; i++) {
			SecuredPlayerPrefs.SetInt("mapStar3"+i, mapStars3[i]);
		}

		SecuredPlayerPrefs.SetInt("currentMission", currentMission);
		SecuredPlayerPrefs.SetInt("lockMission", lockMission);


		// PlayerPrefs.Save flushes pending PlayerPrefs writes to disk; Init and Load do not call
		// it.
		PlayerPrefs.Save();


	}
}
