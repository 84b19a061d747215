/*
 * Builds the end-of-mission results panel each time it is enabled, from the PlayerInfo on the
 * object tagged Player and the static PlayerInfo.isWon. A switch on UserProfile.currentMission
 * fills the three objective labels, decides which objectives were met, activates the matching s
 * and v objects, and adds star credit to UserProfile.mapStars. Each objective's credit is recorded
 * once in mapStars1, mapStars2 or mapStars3. The method then shows kills, headshots and accuracy,
 * and computes a coin bonus from run statistics, the s objects left active by the switch and a
 * fixed per-mission win payout. Finally it adds the run into UserProfile totals, sets achievement
 * flags and calls UserProfile.SaveAll, so the switch must run before the bonus and the save must
 * run last.
 */
using UnityEngine;

public class InGameOverScript : MonoBehaviour {
    /// <summary>
    /// Caption labels; OnEnable only sets their text from Language, so they follow the language in
    /// effect when the panel opens.
    /// </summary>
    public dfLabel lblKill;
    public dfLabel lblHeadshot;
    public dfLabel lblAccuracy;
    public dfLabel lblBonus;
    public dfLabel lblTotal;
    public dfLabel lblComplete;
    public dfLabel lblFail;
	/// <summary>
	/// Objective labels; multi-objective missions use all three, while missions 0, 1, 20, 26 and
	/// the default case hide the second and third.
	/// </summary>
	public dfLabel lblMission1;
	public dfLabel lblMission2;
	public dfLabel lblMission3;


    /// <summary>
    /// Value labels paired with the captions above; OnEnable writes numbers into them after the
    /// objective switch has run.
    /// </summary>
    public dfLabel LabelNumberOfKill, LabelNumberOfHeadshot, LabelNumberOfAccuracy, LabelNumberBonus, LabelNumberTotal;

    /// <summary>
    /// Only their captions are set in this class; nothing here reacts to a click.
    /// </summary>
    public dfButton btnNext, btnReplay;
	
	/// <summary>
	/// These objects are only activated inside the switch, except that the default case deactivates
	/// v2 and v3; the bonus step later reads whether s1 to s3 are active, so their scene state
	/// feeds the coin total.
	/// </summary>
	public GameObject v1,v2,v3,s1,s2,s3;
	/// <summary>
	/// Static copy of the final total, written at the end of OnEnable so it can be read without a
	/// reference to this panel.
	/// </summary>
	public static int scoreBunus=0;
	/// <summary>
	/// OnEnable only adds to this field and never resets it, so the total starts from whatever
	/// value it already holds, whether that is the inspector value or one left by an earlier
	/// enable.
	/// </summary>
	public int bonus;
	
	private PlayerInfo playerinfo;
	/// <summary>
	/// Colour applied to the label of each objective that counts as met; labels that are not met
	/// keep their scene colour.
	/// </summary>
	private Color32 yellow = new Color32(255,232,73,255);
	
    /// <summary>
    /// Runs on every enable of the component, so the objective checks, the coin award and the save
    /// run each time the panel is shown. It needs an active object tagged Player with a PlayerInfo
    /// component, otherwise the first line throws.
    /// </summary>
    void OnEnable() {
		

		playerinfo=GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerInfo>();
		
		
		lblKill.Text=Language.KILL;
		lblHeadshot.Text=Language.HEADSHOT;
		lblAccuracy.Text=Language.ACCURACY;
		lblBonus.Text=Language.CASHBONUS;
		lblTotal.Text=Language.TOTAL;
		btnNext.Text=Language.NEXT;
		btnReplay.Text=Language.RESTART;
		lblComplete.Text=Language.MISSIONCOMPLETE;
		lblFail.Text=Language.MISSIONFAIL;
		
		// Most cases follow one pattern. Objective 1 is the win itself, and on a loss the else
		// break skips objectives 2 and 3. Each met objective adds a star only while mapStars for
		// that mission is under 3 and its mapStarsN flag is 0, and the flag is then set to 1. For
		// example, a first win on mission 3 with 12 headshots but enemies left takes mapStars[3]
		// from 0 to 2. A later win with NotKillEnemy 0 takes it to 3, and replays add nothing
		// more.
		switch( UserProfile.currentMission )
		{
		// Single-objective mission: a win lights s1, s2, s3 and only v1, and gives all three stars
		// at once. No per-objective flags are used here.
		case 0:
			
			lblMission1.Text=Language.LV1_3;
			lblMission2.IsVisible=false;
			lblMission3.IsVisible=false;
			
			if(PlayerInfo.isWon){
				
				// The stars and the first tick are only switched on, never off, so they must start
				// inactive in the scene.
				s1.SetActive(true);
				s2.SetActive(true);
				s3.SetActive(true);
				v1.SetActive(true);
				
				lblMission1.Color=yellow;
				// The guard lets the three stars be added only while the count is below 3, so from
				// 0 a win gives 3.
				if(UserProfile.mapStars[0]<3)UserProfile.mapStars[0]+=3;
			}
			break;
		case 1:
			lblMission1.Text=Language.LV2_3;
			lblMission2.IsVisible=false;
			lblMission3.IsVisible=false;
			
			if(PlayerInfo.isWon){
				
				s1.SetActive(true);
				s2.SetActive(true);
				s3.SetActive(true);
				v1.SetActive(true);
				
				lblMission1.Color=yellow;
				if(UserProfile.mapStars[1]<3)UserProfile.mapStars[1]+=3;
				
			}
			break;
		case 2:
			
			lblMission1.Text=Language.LV3_1;
			lblMission2.Text=Language.LV3_2;
			lblMission3.Text=Language.LV3_3;
			
			
			
			// A loss breaks before the hostage checks, so objectives 2 and 3 are never judged or
			// shown on a failed run.
			if(PlayerInfo.isWon){
				s1.SetActive(true);
				v1.SetActive(true);
				lblMission1.Color=yellow;
				// The mapStars1 flag makes the win star count only on the first win of this
				// mission.
				if(UserProfile.mapStars[2]<3){
					if(UserProfile.mapStars1[2]==0){
						UserProfile.mapStars[2]++;
						UserProfile.mapStars1[2]=1;
					}
				}
			}
			else break;



			
			
			
			// 1 or 2 hostages saved gives only objective 2. 3 or more gives objectives 2 and 3.
			// The mapStars2 flag stops objective 2 from counting again on a later win.
			if(playerinfo.SaveHostage>0 && playerinfo.SaveHostage <=2){
				
				s2.SetActive(true);
				v2.SetActive(true);
				lblMission2.Color=yellow;
				if(UserProfile.mapStars[2]<3){
					if(UserProfile.mapStars2[2]==0){
						UserProfile.mapStars[2]+=1;
						UserProfile.mapStars2[2]=1;
					}
				}
				
			}
			
			
			
			// A count of 3 or more fails the first range test, so objective 2 is repeated here
			// together with objective 3. For example, 4 saved lights s2, v2, s3 and v3, adding at
			// most one star each.
			if(playerinfo.SaveHostage>=3){
				s2.SetActive(true);
				v2.SetActive(true);
				lblMission2.Color=yellow;
				if(UserProfile.mapStars[2]<3){
					if(UserProfile.mapStars2[2]==0){
						UserProfile.mapStars[2]+=1;
						UserProfile.mapStars2[2]=1;
					}
				}
				
				s3.SetActive(true);
				v3.SetActive(true);
				lblMission3.Color=yellow;
				if(UserProfile.mapStars[2]<3){
					if(UserProfile.mapStars3[2]==0){
						UserProfile.mapStars[2]++;
						UserProfile.mapStars3[2]=1;
					}
				}
			}
			
			
			break;
		case 3:
			
			lblMission1.Text=Language.LV4_1;
			lblMission2.Text=Language.LV4_2;
			lblMission3.Text=Language.LV4_3;
			
			if(PlayerInfo.isWon){
				s1.SetActive(true);
				v1.SetActive(true);
				lblMission1.Color=yellow;
				if(UserProfile.mapStars[3]<3){
					if(UserProfile.mapStars1[3]==0){
						UserProfile.mapStars[3]++;
						UserProfile.mapStars1[3]=1;
					}
				}
			}
			else break;
			
			
			
			// Objective 2 needs at least 10 headshots; it is judged on its own, independent of
			// objective 3.
			if(playerinfo.HeadShot>=10){
				s2.SetActive(true);
				v2.SetActive(true);
				lblMission2.Color=yellow;
				if(UserProfile.mapStars[3]<3){
					if(UserProfile.mapStars2[3]==0){ 
						UserProfile.mapStars[3]++;
						UserProfile.mapStars2[3]=1;
					}
				}
			}
			// Objective 3 is met only when PlayerInfo.NotKillEnemy is exactly 0 at the end of the
			// run.
			if(playerinfo.NotKillEnemy==0){
				s3.SetActive(true);
				v3.SetActive(true);
				lblMission3.Color=yellow;
				if(UserProfile.mapStars[3]<3){
					if(UserProfile.mapStars3[3]==0){
						UserProfile.mapStars[3]++;
						UserProfile.mapStars3[3]=1;
					}
				}
			}
			break;
		case 4:
			
			lblMission1.Text=Language.LV5_1;
			lblMission2.Text=Language.LV5_2;
			lblMission3.Text=Language.LV5_3;
			
			if(PlayerInfo.isWon){
				s1.SetActive(true);
				v1.SetActive(true);
				lblMission1.Color=yellow;
				if(UserProfile.mapStars[4]<3){
					if(UserProfile.mapStars1[4]==0){
						UserProfile.mapStars[4]++;
						UserProfile.mapStars1[4]=1;
					}
				}
			}
			else break;
			
			
			// Kill thresholds nest: 15 or more kills meets both objectives, while 12 kills meets
			// only objective 2, and under 10 meets neither.
			if(playerinfo.Killed>=10){
				s2.SetActive(true);
				v2.SetActive(true);
				lblMission2.Color=yellow;
				if(UserProfile.mapStars[4]<3){
					if(UserProfile.mapStars2[4]==0){
						UserProfile.mapStars[4]++;
						UserProfile.mapStars2[4]=1;
					}
				}
			}
			if(playerinfo.Killed>=15){
				s3.SetActive(true);
				v3.SetActive(true);
				lblMission3.Color=yellow;
				if(UserProfile.mapStars[4]<3){
					if(UserProfile.mapStars3[4]==0){
						UserProfile.mapStars[4]++;
						UserProfile.mapStars3[4]=1;
					}
				}
			}
			break;
		// Unlike most cases, this one checks neither isWon nor any statistic. Every objective is
		// lit and mapStars[5] gains 3 whenever it is under 3, even on a loss.
		case 5:
			lblMission1.Text=Language.LV6_1;
			lblMission2.Text=Language.LV6_2;
			lblMission3.Text=Language.LV6_3;
			
			s1.SetActive(true);
			v1.SetActive(true);
			s2.SetActive(true);
			v2.SetActive(true);
			s3.SetActive(true);
			v3.SetActive(true);
			
			lblMission1.Color=yellow;
			lblMission2.Color=yellow;
			lblMission3.Color=yellow;
			
			if(UserProfile.mapStars[5]<3){
				UserProfile.mapStars[5]+=3;
			}
			
			break;
		case 6:
			
			lblMission1.Text=Language.LV7_1;
			lblMission2.Text=Language.LV7_2;
			lblMission3.Text=Language.LV7_3;
			
			if(PlayerInfo.isWon){
				s1.SetActive(true);
				v1.SetActive(true);
				lblMission1.Color=yellow;
				if(UserProfile.mapStars[6]<3){
					if(UserProfile.mapStars1[6]==0){
						UserProfile.mapStars[6]++;
						UserProfile.mapStars1[6]=1;
					}
				}
			}
			else break;
		
			if(playerinfo.HeadShot>=10){
				s2.SetActive(true);
				v2.SetActive(true);
				lblMission2.Color=yellow;
				if(UserProfile.mapStars[6]<3){
					if(UserProfile.mapStars2[6]==0){
						UserProfile.mapStars[6]++;
						UserProfile.mapStars2[6]=1;
					}
				}
			}
			if(playerinfo.NotKillEnemy==0){
				s3.SetActive(true);
				v3.SetActive(true);
				lblMission3.Color=yellow;
				if(UserProfile.mapStars[6]<3){
					if(UserProfile.mapStars3[6]==0){
						UserProfile.mapStars[6]++;
						UserProfile.mapStars3[6]=1;
					}
				}
			}
			break;
		case 7:
			
			
			lblMission1.Text=Language.LV8_1;
			lblMission2.Text=Language.LV8_2;
			lblMission3.Text=Language.LV8_3;
			
			if(PlayerInfo.isWon){
				s1.SetActive(true);
				v1.SetActive(true);
				lblMission1.Color=yellow;
				if(UserProfile.mapStars[7]<3){
					if(UserProfile.mapStars1[7]==0){
						UserProfile.mapStars[7]++;
						UserProfile.mapStars1[7]=1;
					}
				}
			}else break;
			
			// getHP() is read at the moment the panel opens, so objective 2 needs 70 or more
			// health remaining at the end.
			if(playerinfo.getHP()>=70){
				s2.SetActive(true);
				v2.SetActive(true);
				lblMission2.Color=yellow;
				if(UserProfile.mapStars[7]<3){
					if(UserProfile.mapStars2[7]==0){
						UserProfile.mapStars[7]++;
						UserProfile.mapStars2[7]=1;
					}
				}
			}
			// Objective 3 needs at least one DisableBom; the same count also adds 100 coins per
			// unit in the bonus step.
			if(playerinfo.DisableBom>=1){
				s3.SetActive(true);
				v3.SetActive(true);
				lblMission3.Color=yellow;
				if(UserProfile.mapStars[7]<3){
					if(UserProfile.mapStars3[7]==0){
						UserProfile.mapStars[7]++;
						UserProfile.mapStars3[7]=1;
					}
				}
			}
			break;
		case 8:
			lblMission1.Text=Language.LV9_1;
			lblMission2.Text=Language.LV9_2;
			lblMission3.Text=Language.LV9_3;
			
			if(PlayerInfo.isWon){
				s1.SetActive(true);
				v1.SetActive(true);
				lblMission1.Color=yellow;
				if(UserProfile.mapStars[8]<3){
					if(UserProfile.mapStars1[8]==0){
						UserProfile.mapStars[8]++;
						UserProfile.mapStars1[8]=1;
					}
				}
			}
			else break;
			
			// Same nesting as mission 4 with higher thresholds: 13 kills meets objective 2, and 16
			// or more meets both.
			if(playerinfo.Killed>=13){
				s2.SetActive(true);
				v2.SetActive(true);
				lblMission2.Color=yellow;
				if(UserProfile.mapStars[8]<3){
					if(UserProfile.mapStars2[8]==0){
						UserProfile.mapStars[8]++;
						UserProfile.mapStars2[8]=1;
					}
				}
			}
			if(playerinfo.Killed>=16){
				s3.SetActive(true);
				v3.SetActive(true);
				lblMission3.Color=yellow;
				if(UserProfile.mapStars[8]<3){
					if(UserProfile.mapStars3[8]==0){
						UserProfile.mapStars[8]++;
						UserProfile.mapStars3[8]=1;
					}
				}
			}
			break;
		case 9:
			lblMission1.Text=Language.LV10_1;
			lblMission2.Text=Language.LV10_2;
			lblMission3.Text=Language.LV10_3;
			
			if(PlayerInfo.isWon){
				s1.SetActive(true);
				v1.SetActive(true);
				lblMission1.Color=yellow;
				if(UserProfile.mapStars[9]<3){
					if(UserProfile.mapStars1[9]==0){
						UserProfile.mapStars[9]++;
						UserProfile.mapStars1[9]=1;
					}
				}
			}
			else break;
			
			// Objective 2 needs 15 headshots and objective 3 needs 80 or more health remaining;
			// both are checked after the win gate.
			if(playerinfo.HeadShot>=15){
				s2.SetActive(true);
				v2.SetActive(true);
				lblMission2.Color=yellow;
				if(UserProfile.mapStars[9]<3){
					if(UserProfile.mapStars2[9]==0){
						UserProfile.mapStars[9]++;
						UserProfile.mapStars2[9]=1;
					}
				}
			}
			if(playerinfo.getHP()>=80){
				s3.SetActive(true);
				v3.SetActive(true);
				lblMission3.Color=yellow;
				if(UserProfile.mapStars[9]<3){
					if(UserProfile.mapStars3[9]==0){
						UserProfile.mapStars[9]++;
						UserProfile.mapStars3[9]=1;
					}
				}
			}
			break;
		case 10:
			lblMission1.Text=Language.LV11_1;
			lblMission2.Text=Language.LV11_2;
			lblMission3.Text=Language.LV11_3;
			
			if(PlayerInfo.isWon){
				s1.SetActive(true);
				v1.SetActive(true);
				lblMission1.Color=yellow;
				if(UserProfile.mapStars[10]<3){
					if(UserProfile.mapStars1[10]==0){
						UserProfile.mapStars[10]++;
						UserProfile.mapStars1[10]=1;
					}
				}
			}
			else break;
			
			if(playerinfo.HeadShot>=15){
				s2.SetActive(true);
				v2.SetActive(true);
				lblMission2.Color=yellow;
				if(UserProfile.mapStars[10]<3){
					if(UserProfile.mapStars2[10]==0){
						UserProfile.mapStars[10]++;
						UserProfile.mapStars2[10]=1;
					}
				}
			}
			if(playerinfo.getHP()>=80){
				s3.SetActive(true);
				v3.SetActive(true);
				lblMission3.Color=yellow;
				if(UserProfile.mapStars[10]<3){
					if(UserProfile.mapStars3[10]==0){
						UserProfile.mapStars[10]++;
						UserProfile.mapStars3[10]=1;
					}
				}
			}
			break;
		case 11:
			
			lblMission1.Text=Language.LV12_1;
			lblMission2.Text=Language.LV12_2;
			lblMission3.Text=Language.LV12_3;
			
			
			
			if(PlayerInfo.isWon){
				s1.SetActive(true);
				v1.SetActive(true);
				lblMission1.Color=yellow;
				if(UserProfile.mapStars[11]<3){
					if(UserProfile.mapStars1[11]==0){
						UserProfile.mapStars[11]++;
						UserProfile.mapStars1[11]=1;
					}
				}
			}
			else break;
			
			
			// Objective 2 alone for 2 to 4 hostages saved. More than 4 is handled below and meets
			// both objectives, while 0 or 1 meets neither.
			if(playerinfo.SaveHostage>=2 && playerinfo.SaveHostage <=4){
				
				s2.SetActive(true);
				v2.SetActive(true);
				lblMission2.Color=yellow;
				if(UserProfile.mapStars[11]<3){
					if(UserProfile.mapStars2[11]==0){
						UserProfile.mapStars[11]+=1;
						UserProfile.mapStars2[11]=1;
					}
				}
				
			}
			
			
			// The second objective's block is repeated here because the range above stops at 4.
			// The mapStars2 flag keeps it from being credited twice.
			if(playerinfo.SaveHostage>4){
				s2.SetActive(true);
				v2.SetActive(true);
				lblMission2.Color=yellow;
				if(UserProfile.mapStars[11]<3){
					if(UserProfile.mapStars2[11]==0){
						UserProfile.mapStars[11]+=1;
						UserProfile.mapStars2[11]=1;
					}
				}
				
				s3.SetActive(true);
				v3.SetActive(true);
				lblMission3.Color=yellow;
				if(UserProfile.mapStars[11]<3){
					if(UserProfile.mapStars3[11]==0){
						UserProfile.mapStars[11]++;
						UserProfile.mapStars3[11]=1;
					}
				}
			}
			
			
			break;
		case 12:
			
			lblMission1.Text=Language.LV13_1;
			lblMission2.Text=Language.LV13_2;
			lblMission3.Text=Language.LV13_3;
			
			
			
			if(PlayerInfo.isWon){
				s1.SetActive(true);
				v1.SetActive(true);
				lblMission1.Color=yellow;
				if(UserProfile.mapStars[12]<3){
					if(UserProfile.mapStars1[12]==0){
						UserProfile.mapStars[12]++;
						UserProfile.mapStars1[12]=1;
					}
				}
			}
			else break;
			
			
			
			
			
			
			// Here a lower NotKillEnemy is better. A value of 3 or 4 meets objective 2 only, 0 to
			// 2 meets both, and 5 or more meets neither.
			if(playerinfo.NotKillEnemy>2 && playerinfo.NotKillEnemy <=4){
				
				s2.SetActive(true);
				v2.SetActive(true);
				lblMission2.Color=yellow;
				if(UserProfile.mapStars[12]<3){
					if(UserProfile.mapStars2[12]==0){
						UserProfile.mapStars[12]+=1;
						UserProfile.mapStars2[12]=1;
					}
				}
				
			}
			
			
			// Zero is included in this range, so a run with every counted enemy handled gets both
			// objectives.
			if(playerinfo.NotKillEnemy<=2){
				s2.SetActive(true);
				v2.SetActive(true);
				lblMission2.Color=yellow;
				if(UserProfile.mapStars[12]<3){
					if(UserProfile.mapStars2[12]==0){
						UserProfile.mapStars[12]+=1;
						UserProfile.mapStars2[12]=1;
					}
				}
				
				s3.SetActive(true);
				v3.SetActive(true);
				lblMission3.Color=yellow;
				if(UserProfile.mapStars[12]<3){
					if(UserProfile.mapStars3[12]==0){
						UserProfile.mapStars[12]++;
						UserProfile.mapStars3[12]=1;
					}
				}
			}
			
			
			break;
		// Same as mission 5: all objectives are lit and three stars are awarded with no win or
		// statistic check.
		case 13:
			
			lblMission1.Text=Language.LV14_1;
			lblMission2.Text=Language.LV14_2;
			lblMission3.Text=Language.LV14_3;
			
			
			s1.SetActive(true);
			v1.SetActive(true);
			s2.SetActive(true);
			v2.SetActive(true);
			s3.SetActive(true);
			v3.SetActive(true);
			
			lblMission1.Color=yellow;
			lblMission2.Color=yellow;
			lblMission3.Color=yellow;
			if(UserProfile.mapStars[13]<3){
				UserProfile.mapStars[13]+=3;
			}
			
			break;
		case 14:
			lblMission1.Text=Language.LV15_1;
			lblMission2.Text=Language.LV15_2;
			lblMission3.Text=Language.LV15_3;
			
			if(PlayerInfo.isWon){
				s1.SetActive(true);
				v1.SetActive(true);
				lblMission1.Color=yellow;
				if(UserProfile.mapStars[14]<3){
					if(UserProfile.mapStars1[14]==0){
						UserProfile.mapStars[14]++;
						UserProfile.mapStars1[14]=1;
					}
				}
			}
			else break;
			
			// Objective 2 needs a PlayerInfo.Bomb count of at least 2, and objective 3 needs at
			// least one DisableBom.
			if(playerinfo.Bomb>=2){
				s2.SetActive(true);
				v2.SetActive(true);
				lblMission2.Color=yellow;
				if(UserProfile.mapStars[14]<3){
					if(UserProfile.mapStars2[14]==0){
						UserProfile.mapStars[14]++;
						UserProfile.mapStars2[14]=1;
					}
				}
			}
			
			if(playerinfo.DisableBom>=1){
				s3.SetActive(true);
				v3.SetActive(true);
				lblMission3.Color=yellow;
				if(UserProfile.mapStars[14]<3){
					if(UserProfile.mapStars3[14]==0){
						UserProfile.mapStars[14]++;
						UserProfile.mapStars3[14]=1;
					}
				}
			}
			break;
		case 15:
			lblMission1.Text=Language.LV16_1;
			lblMission2.Text=Language.LV16_2;
			lblMission3.Text=Language.LV16_3;
			
			if(PlayerInfo.isWon){
				s1.SetActive(true);
				v1.SetActive(true);
				lblMission1.Color=yellow;
				if(UserProfile.mapStars[15]<3){
					if(UserProfile.mapStars1[15]==0){
						UserProfile.mapStars[15]++;
						UserProfile.mapStars1[15]=1;
					}
				}
			}
			else break;
			
			if(playerinfo.HeadShot>=20){
				s2.SetActive(true);
				v2.SetActive(true);
				lblMission2.Color=yellow;
				if(UserProfile.mapStars[15]<3){
					if(UserProfile.mapStars2[15]==0){
						UserProfile.mapStars[15]++;
						UserProfile.mapStars2[15]=1;
					}
				}
			}
			if(playerinfo.getHP()>=85){
				s3.SetActive(true);
				v3.SetActive(true);
				lblMission3.Color=yellow;
				if(UserProfile.mapStars[15]<3){
					if(UserProfile.mapStars3[15]==0){
						UserProfile.mapStars[15]++;
						UserProfile.mapStars3[15]=1;
					}
				}
			}
			break;
		case 16:
			lblMission1.Text=Language.LV17_1;
			lblMission2.Text=Language.LV17_2;
			lblMission3.Text=Language.LV17_3;
			
			// Objectives 2 and 3 sit inside the win block rather than after an else break. The
			// effect is the same, but here health is objective 2 and headshots are objective 3,
			// the reverse of missions 15 and 18.
			if(PlayerInfo.isWon){
				s1.SetActive(true);
				v1.SetActive(true);
				lblMission1.Color=yellow;
				if(UserProfile.mapStars[16]<3){
					if(UserProfile.mapStars1[16]==0){
						UserProfile.mapStars[16]++;
						UserProfile.mapStars1[16]=1;
					}
				}
				
				
				
				if(playerinfo.getHP()>=85){
					s2.SetActive(true);
					v2.SetActive(true);
					lblMission2.Color=yellow;
					if(UserProfile.mapStars[16]<3){
						if(UserProfile.mapStars2[16]==0){
							UserProfile.mapStars[16]++;
							UserProfile.mapStars2[16]=1;
						}
					}
				}
				if(playerinfo.HeadShot>=20){
					s3.SetActive(true);
					v3.SetActive(true);
					lblMission3.Color=yellow;
					if(UserProfile.mapStars[16]<3){
						if(UserProfile.mapStars3[16]==0){
							UserProfile.mapStars[16]++;
							UserProfile.mapStars3[16]=1;
						}
					}
				}
			}
			break;
		case 17:
			lblMission1.Text=Language.LV18_1;
			lblMission2.Text=Language.LV18_2;
			lblMission3.Text=Language.LV18_3;
			
			if(PlayerInfo.isWon){
				s1.SetActive(true);
				v1.SetActive(true);
				lblMission1.Color=yellow;
				if(UserProfile.mapStars[17]<3){
					if(UserProfile.mapStars1[17]==0){
						UserProfile.mapStars[17]++;
						UserProfile.mapStars1[17]=1;
					}
				}
			}
			else break;
			
			if(playerinfo.DisableBom>=1){
				s2.SetActive(true);
				v2.SetActive(true);
				lblMission2.Color=yellow;
				if(UserProfile.mapStars[17]<3){
					if(UserProfile.mapStars2[17]==0){
						UserProfile.mapStars[17]++;
						UserProfile.mapStars2[17]=1;
					}
				}
			}
			
			// Objective 3 depends only on UserProfile.currentPrigun being 1 at the time the panel
			// opens, not on anything from the run.
			if(UserProfile.currentPrigun==1){
				s3.SetActive(true);
				v3.SetActive(true);
				lblMission3.Color=yellow;
				if(UserProfile.mapStars[17]<3){
					if(UserProfile.mapStars3[17]==0){
						UserProfile.mapStars[17]++;
						UserProfile.mapStars3[17]=1;
					}
				}
			}
			break;
		case 18:
			lblMission1.Text=Language.LV19_1;
			lblMission2.Text=Language.LV19_2;
			lblMission3.Text=Language.LV19_3;
			
			if(PlayerInfo.isWon){
				s1.SetActive(true);
				v1.SetActive(true);
				lblMission1.Color=yellow;
				if(UserProfile.mapStars[18]<3){
					if(UserProfile.mapStars1[18]==0){
						UserProfile.mapStars[18]++;
						UserProfile.mapStars1[18]=1;
					}
				}
			}
			else break;
			
			if(playerinfo.HeadShot>=20){
				s2.SetActive(true);
				v2.SetActive(true);
				lblMission2.Color=yellow;
				if(UserProfile.mapStars[18]<3){
					if(UserProfile.mapStars2[18]==0){
						UserProfile.mapStars[18]++;
						UserProfile.mapStars2[18]=1;
					}
				}
			}
			if(playerinfo.getHP()>=85){
				s3.SetActive(true);
				v3.SetActive(true);
				lblMission3.Color=yellow;
				if(UserProfile.mapStars[18]<3){
					if(UserProfile.mapStars3[18]==0){
						UserProfile.mapStars[18]++;
						UserProfile.mapStars3[18]=1;
					}
				}
			}
			break;
		case 19:
			lblMission1.Text=Language.LV20_1;
			lblMission2.Text=Language.LV20_2;
			lblMission3.Text=Language.LV20_3;
			
			// A win alone gives no star here. Objective 1 needs 5 or more hostages saved, and all
			// three checks run only inside the win block.
			if(PlayerInfo.isWon){
				
				if(playerinfo.SaveHostage>=5){
					s1.SetActive(true);
					v1.SetActive(true);
					lblMission1.Color=yellow;
					if(UserProfile.mapStars[19]<3){
						if(UserProfile.mapStars1[19]==0){
							UserProfile.mapStars[19]++;
							UserProfile.mapStars1[19]=1;
						}
					}
				}
				
				if(UserProfile.currentPrigun==3){
					s2.SetActive(true);
					v2.SetActive(true);
					lblMission2.Color=yellow;
					if(UserProfile.mapStars[19]<3){
						if(UserProfile.mapStars2[19]==0){
							UserProfile.mapStars[19]++;
							UserProfile.mapStars2[19]=1;
						}
					}
				}
				
				// Met whenever the two counts are equal, including a run with 0 kills and 0
				// headshots.
				if(playerinfo.HeadShot==playerinfo.Killed && PlayerInfo.isWon ){
					s3.SetActive(true);
					v3.SetActive(true);
					lblMission3.Color=yellow;
					if(UserProfile.mapStars[19]<3){
						if(UserProfile.mapStars3[19]==0){
							UserProfile.mapStars[19]++;
							UserProfile.mapStars3[19]=1;
						}
					}
				}
			}
			break;
		// Gated on kills, not on isWon: 20 or more kills gives all three stars, even on a loss.
		case 20:
			lblMission1.Text=Language.LV21_3;
			lblMission2.IsVisible=false;
			lblMission3.IsVisible=false;
			
			if(playerinfo.Killed>=20){
				s1.SetActive(true);
				s2.SetActive(true);
				s3.SetActive(true);
				v1.SetActive(true);
				lblMission1.Color=yellow;
				if(UserProfile.mapStars[20]<3)UserProfile.mapStars[20]+=3;
			}
			break;
		case 21:
			lblMission1.Text=Language.LV22_1;
			lblMission2.Text=Language.LV22_2;
			lblMission3.Text=Language.LV22_3;
			
			if(PlayerInfo.isWon){
				s1.SetActive(true);
				v1.SetActive(true);
				lblMission1.Color=yellow;
				if(UserProfile.mapStars[21]<3){
					if(UserProfile.mapStars1[21]==0){
						UserProfile.mapStars[21]++;
						UserProfile.mapStars1[21]=1;
					}
				}
			}
			else break;
			
			if(playerinfo.HeadShot>=20){
				s2.SetActive(true);
				v2.SetActive(true);
				lblMission2.Color=yellow;
				if(UserProfile.mapStars[21]<3){
					if(UserProfile.mapStars2[21]==0){
						UserProfile.mapStars[21]++;
						UserProfile.mapStars2[21]=1;
					}
				}
			}
			
			// Objective 3 depends only on UserProfile.currentPrigun being 2.
			if(UserProfile.currentPrigun==2){
				s3.SetActive(true);
				v3.SetActive(true);
				lblMission3.Color=yellow;
				if(UserProfile.mapStars[21]<3){
					if(UserProfile.mapStars3[21]==0){
						UserProfile.mapStars[21]++;
						UserProfile.mapStars3[21]=1;
					}
				}
			}
			break;
		case 22:
			lblMission1.Text=Language.LV23_1;
			lblMission2.Text=Language.LV23_2;
			lblMission3.Text=Language.LV23_3;
			
			if(PlayerInfo.isWon){
				
				// Objective 1 here is not the win itself; it also needs every kill to be a
				// headshot. Equal counts of zero also pass.
				if(PlayerInfo.isWon && playerinfo.HeadShot == playerinfo.Killed )
				{
					s1.SetActive(true);
					v1.SetActive(true);
					lblMission1.Color=yellow;
					if(UserProfile.mapStars[22]<3){
						if(UserProfile.mapStars1[22]==0){
							UserProfile.mapStars[22]++;
							UserProfile.mapStars1[22]=1;
						}
					}
				}
				
				if(playerinfo.DisableBom>=1){
					s2.SetActive(true);
					v2.SetActive(true);
					lblMission2.Color=yellow;
					if(UserProfile.mapStars[22]<3){
						if(UserProfile.mapStars2[22]==0){
							UserProfile.mapStars[22]++;
							UserProfile.mapStars2[22]=1;
						}
					}
				}
				
				
				if(playerinfo.getHP()>=85){
					s3.SetActive(true);
					v3.SetActive(true);
					lblMission3.Color=yellow;
					if(UserProfile.mapStars[22]<3){
						if(UserProfile.mapStars3[22]==0){
							UserProfile.mapStars[22]++;
							UserProfile.mapStars3[22]=1;
						}
					}
				}
			}
			break;
		case 23:
			lblMission1.Text=Language.LV24_1;
			lblMission2.Text=Language.LV24_2;
			lblMission3.Text=Language.LV24_3;
			
			if(PlayerInfo.isWon){
				s1.SetActive(true);
				v1.SetActive(true);
				lblMission1.Color=yellow;
				if(UserProfile.mapStars[23]<3){
					if(UserProfile.mapStars1[23]==0){
						UserProfile.mapStars[23]++;
						UserProfile.mapStars1[23]=1;
					}
				}
			}
			else break;
			
			if(playerinfo.HeadShot>=20){
				s2.SetActive(true);
				v2.SetActive(true);
				lblMission2.Color=yellow;
				if(UserProfile.mapStars[23]<3){
					if(UserProfile.mapStars2[23]==0){
						UserProfile.mapStars[23]++;
						UserProfile.mapStars2[23]=1;
					}
				}
			}
			// Objective 3 depends only on UserProfile.currentPrigun being 7.
			if(UserProfile.currentPrigun==7){
				s3.SetActive(true);
				v3.SetActive(true);
				lblMission3.Color=yellow;
				if(UserProfile.mapStars[23]<3){
					if(UserProfile.mapStars3[23]==0){
						UserProfile.mapStars[23]++;
						UserProfile.mapStars3[23]=1;
					}
				}
			}
			break;
		case 24:
			lblMission1.Text=Language.LV25_1;
			lblMission2.Text=Language.LV25_2;
			lblMission3.Text=Language.LV25_3;
			
			if(PlayerInfo.isWon){
				
				// As in mission 22, objective 1 needs headshots equal to kills. Objective 2 needs
				// 5 hostages and objective 3 needs 85 health, all inside the win block.
				if(PlayerInfo.isWon && playerinfo.HeadShot == playerinfo.Killed )
				{
					s1.SetActive(true);
					v1.SetActive(true);
					lblMission1.Color=yellow;
					if(UserProfile.mapStars[24]<3){
						if(UserProfile.mapStars1[24]==0){
							UserProfile.mapStars[24]++;
							UserProfile.mapStars1[24]=1;
						}
					}
				}
				
				if(playerinfo.SaveHostage>=5){
					s2.SetActive(true);
					v2.SetActive(true);
					lblMission2.Color=yellow;
					if(UserProfile.mapStars[24]<3){
						if(UserProfile.mapStars2[24]==0){
							UserProfile.mapStars[24]++;
							UserProfile.mapStars2[24]=1;
						}
					}
				}
				
				if(playerinfo.getHP()>=85){
					s3.SetActive(true);
					v3.SetActive(true);
					lblMission3.Color=yellow;
					if(UserProfile.mapStars[24]<3){
						if(UserProfile.mapStars3[24]==0){
							UserProfile.mapStars[24]++;
							UserProfile.mapStars3[24]=1;
						}
					}
				}
			}
			break;
		case 25:
			lblMission1.Text=Language.LV26_1;
			lblMission2.Text=Language.LV26_2;
			lblMission3.Text=Language.LV26_3;
			
			if(PlayerInfo.isWon){
				s1.SetActive(true);
				v1.SetActive(true);
				lblMission1.Color=yellow;
				if(UserProfile.mapStars[25]<3){
					if(UserProfile.mapStars1[25]==0){
						UserProfile.mapStars[25]++;
						UserProfile.mapStars1[25]=1;
					}
				}
			}else break;
			
			
			if(playerinfo.HeadShot>=20){
				s2.SetActive(true);
				v2.SetActive(true);
				lblMission2.Color=yellow;
				if(UserProfile.mapStars[25]<3){
					if(UserProfile.mapStars2[25]==0){
						UserProfile.mapStars[25]++;
						UserProfile.mapStars2[25]=1;
					}
				}
			}
			// Objective 3 depends only on UserProfile.currentPrigun being 4.
			if(UserProfile.currentPrigun==4){
				s3.SetActive(true);
				v3.SetActive(true);
				lblMission3.Color=yellow;
				if(UserProfile.mapStars[25]<3){
					if(UserProfile.mapStars3[25]==0){
						UserProfile.mapStars[25]++;
						UserProfile.mapStars3[25]=1;
					}
				}
			}
			break;
		case 26:
			lblMission1.Text=Language.LV27_3;
			lblMission2.IsVisible=false;
			lblMission3.IsVisible=false;
			
			// Like mission 20, gated only on kills: 23 or more lights everything and adds three
			// stars.
			if(playerinfo.Killed>=23){
				s1.SetActive(true);
				s2.SetActive(true);
				s3.SetActive(true);
				v1.SetActive(true);
				lblMission1.Color=yellow;
				if(UserProfile.mapStars[26]<3)UserProfile.mapStars[26]+=3;
			}
			break;
		case 27:
			lblMission1.Text=Language.LV28_1;
			lblMission2.Text=Language.LV28_2;
			lblMission3.Text=Language.LV28_3;
			
			if(PlayerInfo.isWon){
				s1.SetActive(true);
				v1.SetActive(true);
				lblMission1.Color=yellow;
				if(UserProfile.mapStars[27]<3){
					if(UserProfile.mapStars1[27]==0){
						UserProfile.mapStars[27]++;
						UserProfile.mapStars1[27]=1;
					}
				}
			}
			else break;
			
			// Objective 2 needs a Bomb count of 3 or more; objective 3 below repeats the
			// headshots-equal-kills rule.
			if(playerinfo.Bomb>=3){
				s2.SetActive(true);
				v2.SetActive(true);
				lblMission2.Color=yellow;
				if(UserProfile.mapStars[27]<3){
					if(UserProfile.mapStars2[27]==0){
						UserProfile.mapStars[27]++;
						UserProfile.mapStars2[27]=1;
					}
				}
			}
			
			if(PlayerInfo.isWon && playerinfo.HeadShot == playerinfo.Killed ){
				s3.SetActive(true);
				v3.SetActive(true);
				lblMission3.Color=yellow;
				if(UserProfile.mapStars[27]<3){
					if(UserProfile.mapStars3[27]==0){
						UserProfile.mapStars[27]++;
						UserProfile.mapStars3[27]=1;
					}
				}
			}
			break;
		// A mission index outside 0 to 27 shows one objective text, turns v2 and v3 off and awards
		// no stars.
		default:
			lblMission1.Text=Language.LV3_3;
			v2.SetActive(false);
			v3.SetActive(false);
			lblMission2.IsVisible=false;
			lblMission3.IsVisible=false;
			break;
		}
		
		
		
		// Only a win on the highest unlocked mission advances lockMission, and never past 28. For
		// example, with lockMission 5, winning mission 5 makes it 6, while replaying mission 3
		// leaves it at 5.
		if(PlayerInfo.isWon && UserProfile.lockMission < 28 && UserProfile.currentMission == UserProfile.lockMission){ 
			UserProfile.lockMission++;
		}


        // The listed missions show the bare kill count. All others show kills against
        // PlayerInfo.KillTime, such as "7/15".
        if (UserProfile.currentMission == 3 || UserProfile.currentMission == 4 || UserProfile.currentMission == 6
            || UserProfile.currentMission == 8 || UserProfile.currentMission == 12 || UserProfile.currentMission == 16
			|| UserProfile.currentMission == 21 || UserProfile.currentMission == 23 || UserProfile.currentMission == 25
			|| UserProfile.currentMission == 27)
            LabelNumberOfKill.Text=playerinfo.Killed.ToString();
        else
            LabelNumberOfKill.Text = playerinfo.Killed + "/" + playerinfo.KillTime;
		
		
		LabelNumberOfHeadshot.Text=playerinfo.HeadShot.ToString();
		
		// Both counts are converted to float before dividing so the ratio is not truncated. For
		// example, 18 of 24 shots gives 75, and with no shots the guard yields 0 instead of
		// dividing by zero.
		float Acc=playerinfo.ShootedAcc;
		float all =playerinfo.Shooted;
		int AccPercent= all > 0 ? Mathf.RoundToInt( (Acc/all)*100f ) : 0;
		LabelNumberOfAccuracy.Text=AccPercent+"%";
		
		// The coin total is built step by step: 2 per headshot, 100 per DisableBom, 10 per active
		// s object, 100 when headshots equal kills, 10 per kill, minus 50 per KillHostage, plus
		// the win payout. For example, a mission 3 win with 8 kills, all headshots, 1 DisableBom
		// and s1 and s2 active gives 16+100+20+100+80+1100 = 1416.
		bonus+=playerinfo.HeadShot*2;
		bonus+=playerinfo.DisableBom*100;
		
		// These checks read the state the switch just set, so they must stay after it.
		// activeInHierarchy is true only when each parent is active too.
		if(s1.activeInHierarchy)bonus+=10;
		if(s2.activeInHierarchy)bonus+=10;
		if(s3.activeInHierarchy)bonus+=10;
		
		// The check also passes with 0 kills and 0 headshots, so an empty run still earns these
		// 100.
		if(playerinfo.HeadShot==playerinfo.Killed)bonus+=100;
		
		bonus+=playerinfo.Killed*10;
		// The hostage penalty can take the total below zero. The value is then added to coin as it
		// stands, lowering the balance.
		bonus-=playerinfo.KillHostage*50;
		
		int bonusWin=0;
		
		// The payout applies only on a win. Missions 5, 13, 20 and 26, and any index outside the
		// table, pay 0.
		if(PlayerInfo.isWon){
		
			switch(UserProfile.currentMission){
				case 0: bonusWin=500;
					break;
				case 1: bonusWin=800;
					break;
				case 2: bonusWin=1300;
					break;
				case 3: bonusWin=1100;
					break;
				case 4: bonusWin=1500;
					break;
				case 5: bonusWin=0;
					break;
				case 6: bonusWin=1100;
					break;
				case 7: bonusWin=800;
					break;
				case 8: bonusWin=1200;
					break;
				case 9: bonusWin=1000;
					break;
				case 10: bonusWin=1000;
					break;
				case 11: bonusWin=1500;
					break;
				case 12: bonusWin=2000;
					break;
				case 13: bonusWin=0;
					break;
				case 14: bonusWin=500;
					break;
				case 15: bonusWin=800;
					break;
				case 16: bonusWin=1200;
					break;
				case 17: bonusWin=1500;
					break;
				case 18: bonusWin=800;
					break;
				case 19: bonusWin=1100;
					break;
				case 20: bonusWin=0;
					break;
				case 21: bonusWin=2100;
					break;
				case 22: bonusWin=500;
					break;
				case 23: bonusWin=1100;
					break;
				case 24: bonusWin=800;
					break;
				case 25: bonusWin=1100;
					break;
				case 26: bonusWin=0;
					break;
				case 27: bonusWin=1200;
					break;
				default: bonusWin=0;
					break;
			}
		}
		
		// The bonus label shows only the win payout. The full total, including the run statistics,
		// goes to the total label below.
		LabelNumberBonus.Text=bonusWin.ToString();
		
		bonus+=bonusWin;
		
		LabelNumberTotal.Text=bonus.ToString();
		
		scoreBunus=bonus;
		
		// Run figures are added to lifetime totals. win_round grows only on a win, while kills,
		// hostages and bomb counts are added on a loss as well.
		UserProfile.coin+=bonus;
		UserProfile.kill_All+=playerinfo.Killed;
		UserProfile.kill_HE+=playerinfo.KilledBom;
		UserProfile.kill_Bom_disable+=playerinfo.DisableBom;
		UserProfile.kill_All_Headshot+=playerinfo.HeadShot;
		if(PlayerInfo.isWon)UserProfile.win_round++;
		UserProfile.saved_Hostage+=playerinfo.SaveHostage;
		
		
		// Each achievement is set to 1 once its counter reaches the threshold and is never cleared
		// here. Slot 15 is not touched. Counters such as kill_Glock, kill_AWP and kill_FL are only
		// read in this method, not updated.
		if(UserProfile.kill_All>=25)UserProfile.playerAchievements[0]=1;
		if(UserProfile.kill_All>=100)UserProfile.playerAchievements[1]=1;
		if(UserProfile.kill_All>=500)UserProfile.playerAchievements[2]=1;
		if(UserProfile.kill_All>=10000)UserProfile.playerAchievements[3]=1;
		if(UserProfile.kill_HE>=100)UserProfile.playerAchievements[4]=1;
		if(UserProfile.kill_Glock>=100)UserProfile.playerAchievements[5]=1;
		if(UserProfile.kill_Bom_disable>=5)UserProfile.playerAchievements[6]=1;
		if(UserProfile.kill_Pistol_All_Headshot>=100)UserProfile.playerAchievements[7]=1;
		if(UserProfile.kill_M249>=100)UserProfile.playerAchievements[8]=1;
		if(UserProfile.kill_AWP>=500)UserProfile.playerAchievements[9]=1;
		if(UserProfile.kill_M4A1>=1000)UserProfile.playerAchievements[10]=1;
		if(UserProfile.kill_All_Headshot>=250)UserProfile.playerAchievements[11]=1;
		if(UserProfile.kill_AK47>=1000)UserProfile.playerAchievements[12]=1;
		if(UserProfile.kill_3_ByOneHe>=1)UserProfile.playerAchievements[13]=1;
		if(UserProfile.kill_FL>=25)UserProfile.playerAchievements[14]=1;
		if(UserProfile.win_round>=200)UserProfile.playerAchievements[16]=1;
		if(UserProfile.saved_Hostage>=100)UserProfile.playerAchievements[17]=1;
		if(UserProfile.kill_Bom_disable>=100)UserProfile.playerAchievements[18]=1;
		if(UserProfile.kill_FS>=25)UserProfile.playerAchievements[19]=1;
		
			
		// Runs after every change above, so the stars, unlock, coins, totals and achievements from
		// this enable are saved together.
		UserProfile.SaveAll();
    }
}
