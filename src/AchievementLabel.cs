/*
 * Fills an achievement screen each time it is enabled, and saves the player profile when it is
 * disabled. OnEnable first counts owned primary and secondary guns from UserProfile, stores the
 * total in UserProfile.buy_all_guns and may flag achievement slot 15. It then sets the tab
 * captions, twenty title and description pairs from Language, and twenty progress labels and bars
 * from UserProfile counters. The gun count must run before the progress section because the NA
 * entry reads buy_all_guns. Each label, button and bar field is written without a null check, so
 * all of them must be assigned in the scene.
 */
using UnityEngine;

public class AchievementLabel : MonoBehaviour
{
	/// <summary>
	/// Title and description labels come in pairs, one pair per achievement; OnEnable sets each
	/// pair's text from Language and tints every title with the same gold Color32 (255, 232, 73).
	/// </summary>
	public dfLabel lblBODYBAGGER_TITLE;
	public dfLabel lblBODYBAGGER_DES;
	
	public dfLabel lblCORPSEMAN_TITLE;
	public dfLabel lblCORPSEMAN_DES;
	
	public dfLabel lblWARRIOR_TITLE;
	public dfLabel lblWARRIOR_DES;
	
	public dfLabel lblGOW_TITLE;
	public dfLabel lblGOW_DES;
	
	public dfLabel lblHE_TITLE;
	public dfLabel lblHE_DES;
	
	public dfLabel lblGLOCK18_TITLE;
	public dfLabel lblGLOCK18_DES;
	
	public dfLabel lblDEMOLITION_TITLE;
	public dfLabel lblDEMONLITION_DES;
	
	public dfLabel lblPISTOL_TITLE;
	public dfLabel lblPISTOL_DES;
	
	public dfLabel lblM249_TITLE;
	public dfLabel lblM249_DES;
	
	public dfLabel lblAWP_TITLE;
	public dfLabel lblAWP_DES;
	
	public dfLabel lblM4A1_TITLE;
	public dfLabel lblM4A1_DES;
	
	public dfLabel lblBSZ_TITLE;
	public dfLabel lblBSZ_DES;
	
	public dfLabel lblAK47_TITLE;
	public dfLabel lblAK47_DES;
	
	public dfLabel lblTTHW_TITLE;
	public dfLabel lblTTHW_DES;
	
	public dfLabel lblBA_TITLE;
	public dfLabel lblBA_DES;
	
	public dfLabel lblNA_TITLE;
	public dfLabel lblNA_DES;
	
	public dfLabel lblPM_TITLE;
	public dfLabel lblPM_DES;
	
	public dfLabel lblCD_TITLE;
	public dfLabel lblCD_DES;
	
	public dfLabel lblTHB_TITLE;
	public dfLabel lblTHB_DES;
	
	public dfLabel lblFIVESEVEN_TITLE;
	public dfLabel lblFIVESEVEN_DES;
	
	/// <summary>
	/// Progress labels receive "count/target" text, and the count is replaced by the target once it
	/// is reached.
	/// </summary>
	public dfLabel lblNumberOfBODYBAGGER;
	public dfLabel lblNumberOfCORPSEMAN;
	public dfLabel lblNumberOfWARRIOR;
	public dfLabel lblNumberOfGOW;
	public dfLabel lblNumberOfHE;
	public dfLabel lblNumberOfGLOCK18;
	public dfLabel lblNumberOfDEMONLITION;
	public dfLabel lblNumberOfPISTOL;
	public dfLabel lblNumberOfM249;
	public dfLabel lblNumberOfAWP;
	public dfLabel lblNumberOfM4A1;
	public dfLabel lblNumberOfBSZ;
	public dfLabel lblNumberOfAK47;
	public dfLabel lblNumberOfTTHW;
	public dfLabel lblNumberOfBA;
	public dfLabel lblNumberOfNA;
	public dfLabel lblNumberOfPM;
	public dfLabel lblNumberOfCD;
	public dfLabel lblNumberOfTHB;
	public dfLabel lblNumberOfFIVESEVEN;
	
	/// <summary>
	/// Tab buttons; only their captions are set here, from Language.
	/// </summary>
	public dfButton btnMission;
	public dfButton btnWeapon;
	public dfButton btnAchievement;
	
	/// <summary>
	/// Progress bars receive the raw counter in both branches of each check, so, unlike the label
	/// text, the value is not capped at the target here.
	/// </summary>
	public dfProgressBar prgBODYBAGGER;
	public dfProgressBar prgCORPSEMAN;
	public dfProgressBar prgWARRIOR;
	public dfProgressBar prgGOW;
	public dfProgressBar prgHE;
	public dfProgressBar prgGLOCK18;
	public dfProgressBar prgDEMONLITION;
	public dfProgressBar prgPISTOL;
	public dfProgressBar prgM249;
	public dfProgressBar prgAWP;
	public dfProgressBar prgM4A1;
	public dfProgressBar prgBSZ;
	public dfProgressBar prgAK47;
	public dfProgressBar prgTTHW;
	public dfProgressBar prgBA;
	public dfProgressBar prgNA;
	public dfProgressBar prgPM;
	public dfProgressBar prgCD;
	public dfProgressBar prgTHB;
	public dfProgressBar prgFIVESEVEN;
	
	/// <summary>
	/// Running total of owned guns, reset to zero at the start of OnEnable so that re-enabling the
	/// screen recounts instead of adding onto the last total.
	/// </summary>
	private int ownedGunCount;
	/// <summary>
	/// Saves the profile whenever the screen is disabled, which persists the buy_all_guns total and
	/// the achievement flag that OnEnable writes.
	/// </summary>
	void OnDisable(){
		UserProfile.SaveAll();
	}
	void OnEnable ()
	{
		ownedGunCount = 0;
		// Counts every primary and secondary gun marked as owned (value 1); any other value is not
		// counted. Owning all 9 primaries and 6 secondaries gives 15.
		for (int i = 0; i < UserProfile.playerPrigun.Length; i++) {
			if(UserProfile.playerPrigun[i]==1){
				ownedGunCount++;
			}				
		}
		for (int i = 0; i < UserProfile.playerSubgun.Length; i++) {
			if(UserProfile.playerSubgun[i]==1){
				ownedGunCount++;
			}			
		}
		// Stored in the profile so the NA progress block below, which reads
		// UserProfile.buy_all_guns rather than the local count, shows this fresh total.
		UserProfile.buy_all_guns = ownedGunCount;
		// Owning 15 or more guns in all unlocks achievement slot 15, which AchievementReward pays
		// out as "Get Button NA". Only a value of 1 is written; dropping below 15 later does not
		// clear it.
		if(ownedGunCount>=15){
			UserProfile.playerAchievements[15]=1;
		}
		
		
		// Logs the screen view before any text is filled.
		GoogleAnalytics.LogScreen ("Achievement Screen");
		btnMission.Text = Language.MISSION;
		btnWeapon.Text = Language.WEAPONS;
		btnAchievement.Text = Language.ACHIEVEMENT;
		
		// Each title gets its Language string and a gold tint, and the matching _DES label gets
		// the Language entry with the _1 suffix.
		lblBODYBAGGER_TITLE.Text = Language.BODYBAGGER;
		lblBODYBAGGER_TITLE.Color = new Color32 (255, 232, 73, 255);
		lblBODYBAGGER_DES.Text = Language.BODYBAGGER_1;
		
		lblCORPSEMAN_TITLE.Text = Language.CORPSEMAN;
		lblCORPSEMAN_TITLE.Color = new Color32 (255, 232, 73, 255);
		lblCORPSEMAN_DES.Text = Language.CORPSEMAN_1;
		
		lblWARRIOR_TITLE.Text = Language.WARRIOR;
		lblWARRIOR_TITLE.Color = new Color32 (255, 232, 73, 255);
		lblWARRIOR_DES.Text = Language.WARRIOR_1;
		
		lblGOW_TITLE.Text = Language.GODOFWAR;
		lblGOW_TITLE.Color = new Color32 (255, 232, 73, 255);
		lblGOW_DES.Text = Language.GODOFWAR_1;
		
		lblHE_TITLE.Text = Language.HEGRENADEEXPERT;
		lblHE_TITLE.Color = new Color32 (255, 232, 73, 255);
		lblHE_DES.Text = Language.HEGRENADEEXPERT_1;
		
		lblGLOCK18_TITLE.Text = Language.GLOCK18EXPERT;
		lblGLOCK18_TITLE.Color = new Color32 (255, 232, 73, 255);
		lblGLOCK18_DES.Text = Language.GLOCK18EXPERT_1;
		
		lblDEMOLITION_TITLE.Text = Language.DEMOLITIONMAN;
		lblDEMOLITION_TITLE.Color = new Color32 (255, 232, 73, 255);
		lblDEMONLITION_DES.Text = Language.DEMOLITIONMAN_1;
		
		lblPISTOL_TITLE.Text = Language.PISTOLHEADSHOT;
		lblPISTOL_TITLE.Color = new Color32 (255, 232, 73, 255);
		lblPISTOL_DES.Text = Language.PISTOLHEADSHOT_1;
		
		lblM249_TITLE.Text = Language.M249EXPERT;
		lblM249_TITLE.Color = new Color32 (255, 232, 73, 255);
		lblM249_DES.Text = Language.M249EXPERT_1;
		
		lblAWP_TITLE.Text = Language.AWPEXPERT;
		lblAWP_TITLE.Color = new Color32 (255, 232, 73, 255);
		lblAWP_DES.Text = Language.AWPEXPERT_1;
		
		lblM4A1_TITLE.Text = Language.M4A1EXPERT;
		lblM4A1_TITLE.Color = new Color32 (255, 232, 73, 255);
		lblM4A1_DES.Text = Language.M4A1EXPERT_1;
		
		lblBSZ_TITLE.Text = Language.BATTLESIGHTZONE;
		lblBSZ_TITLE.Color = new Color32 (255, 232, 73, 255);
		lblBSZ_DES.Text = Language.BATTLESIGHTZONE_1;
		
		lblAK47_TITLE.Text = Language.AK47EXPERT;
		lblAK47_TITLE.Color = new Color32 (255, 232, 73, 255);
		lblAK47_DES.Text = Language.AK47EXPERT_1;
		
		lblTTHW_TITLE.Text = Language.THREETHEHADRWAY;
		lblTTHW_TITLE.Color = new Color32 (255, 232, 73, 255);
		lblTTHW_DES.Text = Language.THREETHEHADRWAY_1;
		
		lblBA_TITLE.Text = Language.BLINDAMBITION;
		lblBA_TITLE.Color = new Color32 (255, 232, 73, 255);
		lblBA_DES.Text = Language.BLINDAMBITION_1;
		
		lblNA_TITLE.Text = Language.NATIONALARMY;
		lblNA_TITLE.Color = new Color32 (255, 232, 73, 255);
		lblNA_DES.Text = Language.NATIONALARMY_1;
		
		lblPM_TITLE.Text = Language.PROMOTED;
		lblPM_TITLE.Color = new Color32 (255, 232, 73, 255);
		lblPM_DES.Text = Language.PROMOTED_1;
		
		lblCD_TITLE.Text = Language.COWBOYDIPLOMACY;
		lblCD_TITLE.Color = new Color32 (255, 232, 73, 255);
		lblCD_DES.Text = Language.COWBOYDIPLOMACY_1;
		
		lblTHB_TITLE.Text = Language.THEHURTBLOCKER;
		lblTHB_TITLE.Color = new Color32 (255, 232, 73, 255);
		lblTHB_DES.Text = Language.THEHURTBLOCKER_1;
		
		lblFIVESEVEN_TITLE.Text = Language.FIVESEVENEXPERT;
		lblFIVESEVEN_TITLE.Color = new Color32 (255, 232, 73, 255);
		lblFIVESEVEN_DES.Text = Language.FIVESEVENEXPERT_1;
		
		// Each progress block follows one pattern: below the target the label shows the live count
		// over the target, at or above it the label is fixed to target/target, and the bar takes
		// the raw count either way. kill_All drives this block and the next three, with targets
		// 25, 100, 500 and 10000; with kill_All = 120 the labels read 25/25, 100/100, 120/500 and
		// 120/10.000, and all four bars get 120.
		if(UserProfile.kill_All<25){
			lblNumberOfBODYBAGGER.Text = UserProfile.kill_All+"/25";
			prgBODYBAGGER.Value = UserProfile.kill_All;
		}else{
			lblNumberOfBODYBAGGER.Text = "25/25";
			prgBODYBAGGER.Value = UserProfile.kill_All;
		}
		
		if(UserProfile.kill_All<100){
			lblNumberOfCORPSEMAN.Text = UserProfile.kill_All+"/100";
			prgCORPSEMAN.Value = UserProfile.kill_All;
		}else{
			lblNumberOfCORPSEMAN.Text = "100/100";
			prgCORPSEMAN.Value = UserProfile.kill_All;
		}
		
		if(UserProfile.kill_All<500){
			lblNumberOfWARRIOR.Text = UserProfile.kill_All+"/500";
			prgWARRIOR.Value = UserProfile.kill_All;
		}else{
			lblNumberOfWARRIOR.Text = "500/500";
			prgWARRIOR.Value = UserProfile.kill_All;
		}
		
		if(UserProfile.kill_All<10000){
			// The text writes ten thousand with a dot as the thousands separator, and the M4A1 and
			// AK47 blocks write 1.000 the same way; the comparisons still use the plain integers.
			lblNumberOfGOW.Text = UserProfile.kill_All+"/10.000";
			prgGOW.Value = UserProfile.kill_All;
		}else{
			lblNumberOfGOW.Text = "10.000/10.000";
			prgGOW.Value = UserProfile.kill_All;
		}
		
		if(UserProfile.kill_HE<100){
			lblNumberOfHE.Text = UserProfile.kill_HE+"/100";
			prgHE.Value = UserProfile.kill_HE;
		}else{
			lblNumberOfHE.Text = "100/100";
			prgHE.Value = UserProfile.kill_HE;
		}
		
		if(UserProfile.kill_Glock<100){
			lblNumberOfGLOCK18.Text = UserProfile.kill_Glock+"/100";
			prgGLOCK18.Value = UserProfile.kill_Glock;
		}else{
			lblNumberOfGLOCK18.Text = "100/100";
			prgGLOCK18.Value = UserProfile.kill_Glock;
		}
		
		// kill_Bom_disable feeds two entries: this one with target 5 and the THB block further
		// down with target 100, so a count of 7 shows 5/5 here and 7/100 there.
		if(UserProfile.kill_Bom_disable<5){
			lblNumberOfDEMONLITION.Text = UserProfile.kill_Bom_disable+"/5";
			prgDEMONLITION.Value = UserProfile.kill_Bom_disable;
		}else{
			lblNumberOfDEMONLITION.Text = "5/5";
			prgDEMONLITION.Value = UserProfile.kill_Bom_disable;
		}
		
		if(UserProfile.kill_Pistol_All_Headshot<100){
			lblNumberOfPISTOL.Text = UserProfile.kill_Pistol_All_Headshot+"/100";
			prgPISTOL.Value = UserProfile.kill_Pistol_All_Headshot;
		}else{
			lblNumberOfPISTOL.Text = "100/100";
			prgPISTOL.Value = UserProfile.kill_Pistol_All_Headshot;
		}
		
		if(UserProfile.kill_M249<100){
			lblNumberOfM249.Text = UserProfile.kill_M249+"/100";
			prgM249.Value = UserProfile.kill_M249;
		}else{
			lblNumberOfM249.Text = "100/100";
			prgM249.Value = UserProfile.kill_M249;
		}
		
		if(UserProfile.kill_AWP<500){
			lblNumberOfAWP.Text = UserProfile.kill_AWP+"/500";
			prgAWP.Value = UserProfile.kill_AWP;
		}else{
			lblNumberOfAWP.Text = "500/500";
			prgAWP.Value = UserProfile.kill_AWP;
		}
		
		if(UserProfile.kill_M4A1<1000){
			lblNumberOfM4A1.Text = UserProfile.kill_M4A1+"/1.000";
			prgM4A1.Value = UserProfile.kill_M4A1;
		}else{
			lblNumberOfM4A1.Text = "1.000/1.000";
			prgM4A1.Value = UserProfile.kill_M4A1;
		}
		
		if(UserProfile.kill_All_Headshot<250){
			lblNumberOfBSZ.Text = UserProfile.kill_All_Headshot+"/250";
			prgBSZ.Value = UserProfile.kill_All_Headshot;
		}else{
			lblNumberOfBSZ.Text = "250/250";
			prgBSZ.Value = UserProfile.kill_All_Headshot;
		}
		
		if(UserProfile.kill_AK47<1000){
			lblNumberOfAK47.Text = UserProfile.kill_AK47+"/1.000";
			prgAK47.Value = UserProfile.kill_AK47;
		}else{
			lblNumberOfAK47.Text = "1.000/1.000";
			prgAK47.Value = UserProfile.kill_AK47;
		}
		
		// The target is 1, so any count of 1 or more shows 1/1 and zero shows 0/1.
		if(UserProfile.kill_3_ByOneHe<1){
			lblNumberOfTTHW.Text = UserProfile.kill_3_ByOneHe+"/1";
			prgTTHW.Value = UserProfile.kill_3_ByOneHe;
		}else{
			lblNumberOfTTHW.Text = "1/1";
			prgTTHW.Value = UserProfile.kill_3_ByOneHe;
		}
		
		if(UserProfile.kill_FL<25){
			lblNumberOfBA.Text = UserProfile.kill_FL+"/25";
			prgBA.Value = UserProfile.kill_FL;
		}else{
			lblNumberOfBA.Text = "25/25";
			prgBA.Value = UserProfile.kill_FL;
		}
		
		
		
		// Reads the total stored at the top of OnEnable; owning 15 guns shows 15/15, and owning 12
		// shows 12/15.
		if(UserProfile.buy_all_guns<15){
			lblNumberOfNA.Text = UserProfile.buy_all_guns+"/15";
			prgNA.Value = UserProfile.buy_all_guns;
		}else{
			lblNumberOfNA.Text = "15/15";
			prgNA.Value = UserProfile.buy_all_guns;
		}
		
		if(UserProfile.win_round<200){
			lblNumberOfPM.Text = UserProfile.win_round+"/200";
			prgPM.Value = UserProfile.win_round;
		}else{
			lblNumberOfPM.Text = "200/200";
			prgPM.Value = UserProfile.win_round;
		}
		
		if(UserProfile.saved_Hostage<100){
			lblNumberOfCD.Text = UserProfile.saved_Hostage+"/100";
			prgCD.Value = UserProfile.saved_Hostage;
		}else{
			lblNumberOfCD.Text = "100/100";
			prgCD.Value = UserProfile.saved_Hostage;
		}
		
		// Second use of kill_Bom_disable; see the DEMOLITION block for how the two targets differ.
		if(UserProfile.kill_Bom_disable<100){
			lblNumberOfTHB.Text = UserProfile.kill_Bom_disable+"/100";
			prgTHB.Value = UserProfile.kill_Bom_disable;
		}else{
			lblNumberOfTHB.Text = "100/100";
			prgTHB.Value = UserProfile.kill_Bom_disable;
		}
		
		// Last block; like the rest, it writes only to this screen, and the profile is saved later
		// by OnDisable rather than here.
		if(UserProfile.kill_FS<25){
			lblNumberOfFIVESEVEN.Text = UserProfile.kill_FS+"/25";
			prgFIVESEVEN.Value = UserProfile.kill_FS;
		}else{
			lblNumberOfFIVESEVEN.Text = "25/25";
			prgFIVESEVEN.Value = UserProfile.kill_FS;
		}

	}
}
