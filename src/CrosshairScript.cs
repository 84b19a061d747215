/*
 * Drives touch aiming and shooting for the player: finger drags move an aim point, touchpos,
 * inside an 800x480 reference area, and a touch on the Fire rectangle casts a ray from the main
 * camera through that point and applies the hit by the hit object's name, root name or tag. Start
 * keeps only the equipped gun under each hand bone and fills its magazine from reserve ammo in
 * UserProfile. Update handles input, fire cooldown, recoil recovery and the slow-time pickup.
 * LateUpdate then picks the active gun from the animator's "GunAndRose" float, finishes reloads
 * and places the four crosshair sprites. OnGUI draws the scope, and CreateBomb throws a grenade on
 * a ballistic arc, all sharing touchpos, isFired, customReload, playerGun, gunInfo and the static
 * counters.
 */
using UnityEngine;
using System.Collections;

public class CrosshairScript : MonoBehaviour {
	public GameObject pausePanel;
	public GameObject gameControlPanel;
	public GameObject gameOverPanel;
	public GameObject optionPanel;
	public GameObject bombPanel;
	public GameObject bulletImpact;
	public GameObject blood;
	public GameObject heGren;
	public GameObject flashbang;
	public GameObject motolov;
	public GameObject gunTrash;
	public GameObject bulletTrailPre;
	public GameObject deadBody;
	public GameObject reloadLabel;
	public RenderTexture MiniMapTexture;
	public Material MiniMapMaterial;
	public Camera zoomCam;
	public Camera mainCam;
	public Texture sniperScope;
	public dfSprite crossLeft;
	public dfSprite crossRight;
	public dfSprite crossUp;
	public dfSprite crossDown;
	public GameObject[] elements;
	
	/// <summary>
	/// Gap between the crosshair sprites; a shot sets it to gunInfo.recoil and Update eases it back
	/// to 4.
	/// </summary>
	private float crosshairSize = 4.0f;
	private Rect Fire, Bom, Switch, Reload, Call;
	private bool isSniper;
	private bool isFired;
	private bool customReload;
	private float timeRecoil;
	private Animator anim;
	private GameObject player;
	private GameObject playerGun;
	private PlayerInfo playerInfo;
	private GunInfo gunInfo;
	private Transform leftHand;
	private Transform rightHand;
	/// <summary>
	/// Shared between Update's shot raycast and the laser line drawn in the isFired block, which
	/// reads hit.point on later frames.
	/// </summary>
	private RaycastHit hit;
	private TeamManagerScript callTeam;
	/// <summary>
	/// Counts scaled seconds spent at timeScale 0.5 so the slow-time pickup can be ended.
	/// </summary>
	private float timerTimeScale;
	
	public Vector2 touchpos;
	public Vector2 tempFirePos;
	public Vector3 zoomPos;
	
	void Start() {
		if(GameObject.Find("TeamManager")) {
			callTeam = GameObject.Find("TeamManager").GetComponent<TeamManagerScript>();
		}
		reloadLabel.GetComponent<dfLabel>().Text = Language.RELOAD;
		player = GameObject.FindGameObjectWithTag("Player");
		playerInfo = player.GetComponent<PlayerInfo>();
		anim = player.GetComponent<Animator>();
		// The aim starts at the centre of the 800x480 reference area; tempFirePos is where recoil
		// recovery pulls the aim back to.
		touchpos = new Vector2(400f, 240f);
		tempFirePos = touchpos;
		// Primary 2 gets the zoom camera; primaries 2 and 3 both set the animator's IsAWP flag.
		if(UserProfile.currentPrigun == 2) {
			isSniper = true;
			anim.SetBool("IsAWP", true);
		} else if(UserProfile.currentPrigun == 3) {
			isSniper = false;
			anim.SetBool("IsAWP", true);
		} else {
			isSniper = false;
			anim.SetBool("IsAWP", false);
		}
		zoomCam.enabled = isSniper;
		leftHand = player.transform.Find("Ctrl Center/Ctrl Xg Bung Center/Ctrl Xg Chau/Xg.Bung/Xg.Long Nguc/Xg.Ba Vai T/Xg.Canh Tay1 T/Xg.Canh Tay2 T/Xg.Co Tay T/Xg.Ngon Tay T");
		rightHand = player.transform.Find("Ctrl Center/Ctrl Xg Bung Center/Ctrl Xg Chau/Xg.Bung/Xg.Long Nguc/Xg.Ba Vai P/Xg.Canh Tay1 P/Xg.Canh Tay2 P/Xg.Co Tay P/Xg.Ngon Tay P");

		//Enable Left Hand
		for(int i = 0; i < 9; i++) {
			if(i == UserProfile.currentPrigun) {
				playerGun = leftHand.GetChild(i).gameObject;
				playerGun.SetActive(true);
			}
			else {
				Destroy(leftHand.GetChild(i).gameObject);
			}
		}
		gunInfo = playerGun.GetComponent<GunInfo>();
		// Tops up the magazine from reserve; for example oneAmmo 30, 10 loaded and 50 in reserve
		// moves 20 and leaves 30/30, while only 5 in reserve gives 15 loaded and 0 reserve.
		if(gunInfo.oneAmmo - UserProfile.playerPrigunAmmo[UserProfile.currentPrigun] <= UserProfile.playerPrigunAmmoSec[UserProfile.currentPrigun]) {
			UserProfile.playerPrigunAmmoSec[UserProfile.currentPrigun] -= gunInfo.oneAmmo - UserProfile.playerPrigunAmmo[UserProfile.currentPrigun];
			UserProfile.playerPrigunAmmo[UserProfile.currentPrigun] = gunInfo.oneAmmo;
		}
		else {
			UserProfile.playerPrigunAmmo[UserProfile.currentPrigun] += UserProfile.playerPrigunAmmoSec[UserProfile.currentPrigun];
			UserProfile.playerPrigunAmmoSec[UserProfile.currentPrigun] = 0;
		}
		
		//Enable Right Hand
		for(int i = 0; i < 6; i++) {
			if(i == UserProfile.currentSubgun) {
				playerGun = rightHand.GetChild(i).gameObject;
			}
			else {
				Destroy(rightHand.GetChild(i).gameObject);
			}
		}
		gunInfo = playerGun.GetComponent<GunInfo>();
		if(gunInfo.oneAmmo - UserProfile.playerSubgunAmmo[UserProfile.currentSubgun] <= UserProfile.playerSubgunAmmoSec[UserProfile.currentSubgun]) {
			UserProfile.playerSubgunAmmoSec[UserProfile.currentSubgun] -= gunInfo.oneAmmo - UserProfile.playerSubgunAmmo[UserProfile.currentSubgun];
			UserProfile.playerSubgunAmmo[UserProfile.currentSubgun] = gunInfo.oneAmmo;
		}
		else {
			UserProfile.playerSubgunAmmo[UserProfile.currentSubgun] += UserProfile.playerSubgunAmmoSec[UserProfile.currentSubgun];
			UserProfile.playerSubgunAmmoSec[UserProfile.currentSubgun] = 0;
		}
		// Button rectangles tested against raw touch positions in Update.
		Fire = new Rect(670, 0f, 130f, 130f);
		Bom = new Rect(460f, 3f, 93f, 92f);
		Switch = new Rect(560f, 0f, 103f, 103f);
		Reload = new Rect(705f, 135f, 91f, 90f);
		Call = new Rect(716f, 229f, 80f, 80f);
	}
	
	void Update() {
		// The component removes itself once the player dies or the animator reaches the Win or
		// Lose state, which ends all input handling.
		if(playerInfo.getHP() <= 0) {
			Destroy(this.gameObject);
		}
		
		if(anim.GetCurrentAnimatorStateInfo(0).IsName("Win") || anim.GetCurrentAnimatorStateInfo(0).IsName("Lose")) {
			Destroy(this.gameObject);
		}
		
		// Escape toggles pause only when no loading object, game-over panel or bomb panel is
		// showing; with the option panel open it returns to the pause panel instead.
		if(Input.GetKeyUp(KeyCode.Escape) && GameObject.Find("Loading") == null && !gameOverPanel.activeInHierarchy && bombPanel && !bombPanel.activeInHierarchy) {
			System.GC.Collect();
			if(!optionPanel.activeInHierarchy) {
				pausePanel.SetActive(!pausePanel.activeInHierarchy);
				Time.timeScale = pausePanel.activeInHierarchy ? 0 : 1;
				gameControlPanel.SetActive(!gameControlPanel.activeInHierarchy);
			} else {
				optionPanel.SetActive(false);
				pausePanel.SetActive(true);
			}
		}
		
		// Shooting and aiming only run while the game is not won and not paused.
		if(!PlayerInfo.isWon && Bomb.randomString == string.Empty && Time.timeScale > 0) {
			foreach(Touch touch in Input.touches) {
				if(Fire.Contains(touch.position)) {
					// A Fire touch with the held gun's magazine at zero does nothing; IsHighGun
					// chooses between primary and secondary ammo.
					if(anim.GetBool("IsHighGun") && UserProfile.playerPrigunAmmo[UserProfile.currentPrigun] <= 0 || 
							!anim.GetBool("IsHighGun") && UserProfile.playerSubgunAmmo[UserProfile.currentSubgun] <= 0) {
						
					}
					else {
						// isFired limits the fire rate: it is cleared only after gunInfo.reAttack
						// seconds in the isFired block below, and no shot starts during the Start
						// Game, Switch gun, Reload or HE animator states.
						if(!isFired) {
							if(!anim.GetCurrentAnimatorStateInfo(0).IsName("Start Game")) {
								if(!anim.GetCurrentAnimatorStateInfo(0).IsName("Switch gun")) {
									if(!anim.GetCurrentAnimatorStateInfo(0).IsName("Reload")) {
										if(!anim.GetCurrentAnimatorStateInfo(0).IsName("HE")) {
											Vector3 firePos = playerGun.transform.Find("MuzzleFlash").position;
											if(anim.GetBool("IsHighGun")) {
												UserProfile.playerPrigunAmmo[UserProfile.currentPrigun]--;
												UserProfile.playerPrigunAmmo[UserProfile.currentPrigun] = UserProfile.playerPrigunAmmo[UserProfile.currentPrigun] < 0 ? 0 : UserProfile.playerPrigunAmmo[UserProfile.currentPrigun];
												Instantiate(gunTrash, playerGun.transform.position, player.transform.rotation);
												Instantiate(bulletTrailPre, firePos, zoomCam.transform.rotation);
											}
											else {
												UserProfile.playerSubgunAmmo[UserProfile.currentSubgun]--;
												UserProfile.playerSubgunAmmo[UserProfile.currentSubgun] = UserProfile.playerSubgunAmmo[UserProfile.currentSubgun] < 0 ? 0 : UserProfile.playerSubgunAmmo[UserProfile.currentSubgun];
												// Secondary 4 spawns no casing or trail; its beam is
												// drawn by the LineRenderer in the isFired block.
												if(UserProfile.currentSubgun != 4) {
													Instantiate(gunTrash, playerGun.transform.position, player.transform.rotation);
													Instantiate(bulletTrailPre, firePos, zoomCam.transform.rotation);
												}
											}
											playerInfo.Shooted++;
											AudioSource.PlayClipAtPoint(playerGun.GetComponent<AudioSource>().clip, player.transform.position, GameSetting.soundVol);
											anim.SetBool("Shoot", true);
											playerGun.transform.Find("MuzzleFlash").gameObject.SetActive(true);
											isFired = true;
											
											// The shot follows the aim point, not the finger on
											// the Fire button.
											Ray ray = mainCam.ScreenPointToRay(new Vector3(touchpos.x, touchpos.y, 0));
											if(Physics.Raycast(ray.origin, ray.direction, out hit, mainCam.farClipPlane)) {
												GameObject hitObject = hit.collider.gameObject;
												// Enemy roots have a "Zone" name; the enemy itself
												// is the first child of the root's "Spawn" object.
												if(hitObject.transform.root.name.Contains("Zone")) {
													if(hitObject.transform.root.Find("Spawn").childCount > 0) {
														if(hitObject.transform.root.Find("Spawn").GetChild(0).tag == "Enemy") {
															GameObject enemy = hitObject.transform.root.Find("Spawn").GetChild(0).gameObject;
															Instantiate(blood, hit.point, Quaternion.FromToRotation(Vector3.forward, hit.normal));
															// A disabled animator marks an enemy already killed,
															// so a corpse takes no more damage and no kill is
															// counted twice.
															if(enemy.GetComponent<Animator>().enabled) {
																EnemyInfo enemyScript = enemy.GetComponent<EnemyInfo>();
																// Hitting the "Xg.Co" collider deals headShotDame;
																// HeadShot and the pistol headshot counter only rise
																// when that shot kills.
																if(hitObject.name == "Xg.Co") {
																	enemyScript.HP -= gunInfo.headShotDame;
																	if(enemyScript.HP <= 0) {
																		playerInfo.HeadShot++;
																		if(gunInfo.name == "Glock" || gunInfo.name == "Desert Eagle" || 
    																	gunInfo.name == "Five Seven" || gunInfo.name == "Golt Anaconda" ||  
    																	gunInfo.name == "Laser Gun" || gunInfo.name == "M9A1") {
    																		UserProfile.kill_Pistol_All_Headshot++;
    																	}
																	}
																} else {
																	enemyScript.HP -= gunInfo.normalShotDame;
																}
																// Counts only hits on living enemies.
																playerInfo.ShootedAcc++;
																if(enemyScript.HP <= 0) {
																	if(enemy.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Bi Mu")) {
																		UserProfile.kill_FL++;
																	}
																	AudioClip[] deadSounds = enemyScript.deadSound;
																	AudioClip deadSFX = deadSounds[Random.Range(0, deadSounds.Length)];
																	if(deadSFX.isReadyToPlay) {
																		AudioSource.PlayClipAtPoint(deadSFX, mainCam.transform.position, GameSetting.soundVol);
																	}
																	// With MoveType 5 and ShootArea unset, the enemy is
																	// swapped for a deadBody prefab tagged Enemy after
																	// detaching its "Du(Clone)" child; otherwise it
																	// stays in place with the animator off, is pushed
																	// along the zoom camera's forward and drops its gun.
																	if(enemy.GetComponent<Animator>().GetInteger("MoveType") == 5 && !enemy.GetComponent<Animator>().GetBool("ShootArea")) {
																		enemy.transform.Find("Du(Clone)").parent = null;
																		if(deadBody) {
																			GameObject dead = Instantiate(deadBody, enemy.transform.position, enemy.transform.rotation) as GameObject;
																			dead.tag = "Enemy";
																		}
																		Destroy(enemy);
																	} else {
																		enemy.GetComponent<Animator>().enabled = false;
																		if(enemy.GetComponent<SeekSteer>() != null) {
																			// Calls ResetTime on the ShootArea of the enemy's
																			// last waypoint.
																			enemy.GetComponent<SeekSteer>().waypoints[enemy.GetComponent<SeekSteer>().waypoints.Length-1].gameObject.GetComponent<ShootArea>().ResetTime();
																		}
																		if(enemy.GetComponent<DestroyTimer>() != null) {
																			enemy.GetComponent<DestroyTimer>().enabled = true;
																		}
																		if(enemy.GetComponent<Rigidbody>()) {
																			enemy.GetComponent<Rigidbody>().AddForce(zoomCam.transform.forward*100);
																		}
																		Transform enemyGun = enemy.transform.Find("Ctrl Center/Ctrl Xg Bung Center/Ctrl Xg Chau/Xg.Bung/Xg.Long Nguc/Xg.Ba Vai P/Xg.Canh Tay1 P/Xg.Canh Tay2 P/Xg.Co Tay P/Xg.Ngon Tay P");
																		if(enemyGun.childCount > 0) {
																			Transform Du = enemyGun.GetChild(0);
																			if(!Du.gameObject.GetComponent<Rigidbody>()) {
																				Du.gameObject.AddComponent<Rigidbody>();
																			}
																			// DestroyTimer is handed the detached gun, which no
																			// longer sits under the enemy.
																			enemy.GetComponent<DestroyTimer>().gun = Du;
																			Du.parent = null;
																		}
																	}
																	// Per-gun kill counters are chosen by the GunInfo
																	// object's name; "Golt Anaconda" raises kill_FS.
																	playerInfo.KilledGun++;
																	if(gunInfo.name == "Glock") {
																		UserProfile.kill_Glock++;
																	}
																	else if(gunInfo.name == "M249") {
																		UserProfile.kill_M249++;
																	}
																	else if(gunInfo.name == "AWP") {
																		UserProfile.kill_AWP++;
																	}
																	else if(gunInfo.name == "M4A1") {
																		UserProfile.kill_M4A1++;
																	}
																	else if(gunInfo.name == "AK47") {
																		UserProfile.kill_AK47++;
																	}
																	else if(gunInfo.name == "Golt Anaconda") {
																		UserProfile.kill_FS++;
																	}
																}
															}
														}
													}	
												} else if(hitObject.tag == "HE") {
													hitObject.GetComponent<HegrenScript>().HEBumzzz();
												} else if(hitObject.transform.root.name == "Dead Body(Clone)") {
													Instantiate(blood, hit.point, Quaternion.FromToRotation(Vector3.forward, hit.normal));
												} else if(hitObject.transform.root.name == "Spawn Hostage") {
													if(hitObject.transform.root.Find("Spawn").GetChild(0).tag == "Hostage") {			
														Instantiate(blood, hit.point, Quaternion.FromToRotation(Vector3.forward, hit.normal));
														GameObject hostage = hitObject.transform.root.Find("Spawn").GetChild(0).gameObject;
														// The animator check lets each hostage count toward
														// KillHostage once.
														if(hostage.GetComponent<Animator>().enabled) {
															hostage.GetComponent<Animator>().enabled = false;
															hostage.GetComponent<DestroyTimer>().enabled = true;
															Transform hostageGun = hostage.transform.Find("Ctrl Center/Ctrl Xg Bung Center/Ctrl Xg Chau/Xg.Bung/Xg.Long Nguc/Xg.Ba Vai T/Xg.Canh Tay1 T/Xg.Canh Tay2 T/Xg.Co Tay T/Xg.Ngon Tay T");
															if(hostageGun.childCount > 0) {
																Transform Du = hostageGun.GetChild(0);
																if(!Du.gameObject.GetComponent<Rigidbody>()) {
																	Du.gameObject.AddComponent<Rigidbody>();
																}
																Du.parent = null;
																hostage.GetComponent<DestroyTimer>().gun = Du;
															}
															playerInfo.KillHostage++;
														}
													}
												} else if(hitObject.name == "CHIM(Clone)") {
													// Replaces the hit object with a random prefab from
													// elements at its position, using the prefab's own
													// rotation.
													int ranElem = Random.Range(0, elements.Length);
													GameObject newElem = elements[ranElem];
													Instantiate(newElem, hitObject.transform.position, newElem.transform.rotation);
													Destroy(hitObject);
												} else if(hitObject.name == "Heart(Clone)") {
													Destroy(hitObject);
													playerInfo.HP += 15;
												} else if(hitObject.name == "Ammo(Clone)") {
													Destroy(hitObject);
													UserProfile.playerPrigunAmmoSec[UserProfile.currentPrigun] += 30;
												} else if(hitObject.name == "SandClock(Clone)") {
													Destroy(hitObject);
													// Halves game speed; the block at the end of Update
													// restores it.
													Time.timeScale = 0.5f;
												} else if(hitObject.name == "Telephony(Clone)") {
													Destroy(hitObject);
													// Spawns a team only if none exists yet.
													if(callTeam && !callTeam.haveTeam) {
														callTeam.CreateTeam();
													}
												} else if(hitObject.tag == "Bia") {
													// Destroying a "Bia" target counts as a gun kill.
													playerInfo.KilledGun++;
													Destroy(hitObject);
												} else if(hitObject.tag != "Player") {
													// Any other surface except the player gets an impact
													// effect facing along the hit normal.
													Instantiate(bulletImpact, hit.point, Quaternion.FromToRotation(Vector3.forward, hit.normal));
												}
											} else {
												// A miss aims the laser beam at the far end of the ray.
												hit.point = ray.origin + ray.direction * mainCam.farClipPlane;
											}
											// Each shot widens the crosshair to the gun's recoil
											// value.
											crosshairSize = gunInfo.recoil;
										}
									}
								}
							}
						}
					}
				} else {
					// Grenade, call and switch buttons act only on a single tap starting in Idle;
					// continue then skips the aim-drag code for that touch, while a failed check
					// falls through to it.
					if(Bom.Contains(touch.position) && touch.phase == TouchPhase.Began) {
						if(anim.GetCurrentAnimatorStateInfo(0).IsName("Idle") && touch.tapCount == 1) {
							if(PlayerInfo.heInGame > 0) {
								StartCoroutine(CreateBomb(touchpos));
							}
							continue;
						}
					}
					if(Call.Contains(touch.position) && touch.phase == TouchPhase.Began) {
						if(anim.GetCurrentAnimatorStateInfo(0).IsName("Idle") && touch.tapCount == 1) {
							if(callTeam && !callTeam.haveTeam) {
								// Only players named Ghost or Police can call a team.
								if(player.name == "Ghost" || player.name == "Police") {
									callTeam.CreateTeam();
								}
							}
							continue;
						} 
					}
					if (Switch.Contains(touch.position) && touch.phase == TouchPhase.Began) {
					    if (anim.GetCurrentAnimatorStateInfo(0).IsName("Idle") && touch.tapCount == 1) {
					        customReload = false;
					        // Switching flips IsHighGun and GunAndRose together and activates
					        // child 0 of the other hand; for primary 2 the zoom camera and scope
					        // follow the held gun.
					        anim.SetBool("SwitchGun", true);
					        anim.SetBool("IsHighGun", !anim.GetBool("IsHighGun"));
					        
					        if(UserProfile.currentPrigun == 2) {
					        	zoomCam.enabled = anim.GetBool("IsHighGun");
					        	isSniper = anim.GetBool("IsHighGun");
					        }
					        
					        if (anim.GetFloat("GunAndRose") == 1) {
					            anim.SetFloat("GunAndRose", 0);
					            playerGun.SetActive(false);
					            playerGun = leftHand.GetChild(0).gameObject;
					            playerGun.SetActive(true);
					        }
					        else {
					            anim.SetFloat("GunAndRose", 1);
					            playerGun.SetActive(false);
					            playerGun = rightHand.GetChild(0).gameObject;
					            playerGun.SetActive(true);
					        }
					        gunInfo = playerGun.GetComponent<GunInfo>();
					        continue;
					    }
					}
					if(Reload.Contains(touch.position) && touch.phase == TouchPhase.Began) {
						// Only records the request; LateUpdate performs the reload once the
						// animator enters Reload.
						customReload = true;
					}
					else {
						// Any other touch is an aim drag and also clears the one-shot animator
						// flags.
						anim.SetBool("IsHE", false);
						anim.SetBool("SwitchGun", false);
						anim.SetBool("IsReload", false);
						if(Time.timeScale > 0) {
							// Drag scaled by sensitivity, then clamped; with sens 1, an aim at x
							// 790 dragged by 20 becomes 810 and is clamped to 800.
							touchpos += touch.deltaPosition * GameSetting.sens;
							SpotLightRandom.touchPos = touchpos;
						}
						if(touchpos.x > 800f) {
							touchpos.x = 800f;
						} else if(touchpos.x < 0f) {
							touchpos.x = 0f;
						}

						if(touchpos.y > 480) {
							touchpos.y = 480;
						} else if(touchpos.y < 0f) {
							touchpos.y = 0f;
						} 
						
						// Aims the zoom camera at the world point under the aim, at far-clip
						// depth.
						zoomPos = mainCam.ScreenToWorldPoint(new Vector3(touchpos.x, touchpos.y, mainCam.farClipPlane));
						zoomCam.transform.LookAt(zoomPos);
						// Recoil recovery returns the aim to this last dragged position.
						tempFirePos = touchpos;
					}
				}
			}	
		}
		
		if(isFired) {
			// Crosshair gap and aim ease back each frame; at 60 fps the factor 15 * deltaTime is
			// 0.25 of the remaining distance.
			crosshairSize = Mathf.Lerp(crosshairSize, 4f, 15f * Time.deltaTime);
			touchpos = Vector2.Lerp(touchpos, tempFirePos, 15f * Time.deltaTime);
			timeRecoil += Time.deltaTime;
			
			// Draws the secondary 4 beam from the muzzle to the last hit point, or to the far ray
			// end on a miss.
			if(UserProfile.currentSubgun == 4 && !anim.GetBool("IsHighGun")) {
				LineRenderer lazer = playerGun.transform.Find("MuzzleFlash").GetComponent<LineRenderer>();
				Vector3 startPos = playerGun.transform.Find("MuzzleFlash").position;
				lazer.SetPosition(0, startPos);
				lazer.SetPosition(1, hit.point);
			}
			
			// Muzzle flash shows for 0.1 s; firing is allowed again after reAttack seconds.
			if(timeRecoil >= 0.1f) {
				playerGun.transform.Find("MuzzleFlash").gameObject.SetActive(false);
			}
			if(timeRecoil >= gunInfo.reAttack) {
				timeRecoil = 0f;
				isFired = false;
				anim.SetBool("Shoot", false);
			}
		}
		
		if(Time.timeScale == 0.5f) {
			// deltaTime is scaled, so 3.5 at half speed takes about 7 real seconds.
			timerTimeScale += Time.deltaTime;
			if(timerTimeScale >= 3.5f) {
				Time.timeScale = 1f;
				timerTimeScale = 0f;
			}
		}
	}
	
	void LateUpdate() {
		
		// GunAndRose 0 shows the left-hand gun (primary), otherwise the right-hand gun
		// (secondary), and the reload below uses the matching ammo arrays.
		if(anim.GetFloat("GunAndRose") == 0f) {
			playerGun.SetActive(false);
			playerGun = leftHand.GetChild(0).gameObject;
			playerGun.SetActive(true);
			if(customReload && UserProfile.playerPrigunAmmo[UserProfile.currentPrigun] < gunInfo.oneAmmo && UserProfile.playerPrigunAmmoSec[UserProfile.currentPrigun] > 0) {
				// IsReload starts the animation; ammo is moved on the first frame the Reload state
				// is active, with the same top-up rule as Start, then the request is cleared.
				anim.SetBool("IsReload", true);
				if(anim.GetCurrentAnimatorStateInfo(0).IsName("Reload")) {
					if(UserProfile.playerPrigunAmmoSec[UserProfile.currentPrigun] >= gunInfo.oneAmmo - UserProfile.playerPrigunAmmo[UserProfile.currentPrigun]) {
						UserProfile.playerPrigunAmmoSec[UserProfile.currentPrigun] -= gunInfo.oneAmmo - UserProfile.playerPrigunAmmo[UserProfile.currentPrigun];
						UserProfile.playerPrigunAmmo[UserProfile.currentPrigun] = gunInfo.oneAmmo;
					}
					else {
						UserProfile.playerPrigunAmmo[UserProfile.currentPrigun] += UserProfile.playerPrigunAmmoSec[UserProfile.currentPrigun];
						UserProfile.playerPrigunAmmoSec[UserProfile.currentPrigun] = 0;
					}
					anim.SetBool("IsReload", false);
					customReload = false;
				}
			}
		}else {
			playerGun.SetActive(false);
			playerGun = rightHand.GetChild(0).gameObject;
			playerGun.SetActive(true);
			if(customReload && UserProfile.playerSubgunAmmo[UserProfile.currentSubgun] < gunInfo.oneAmmo && UserProfile.playerSubgunAmmoSec[UserProfile.currentSubgun] > 0) {
				anim.SetBool("IsReload", true);
				if(anim.GetCurrentAnimatorStateInfo(0).IsName("Reload")) {
					if(UserProfile.playerSubgunAmmoSec[UserProfile.currentSubgun] >= gunInfo.oneAmmo - UserProfile.playerSubgunAmmo[UserProfile.currentSubgun]) {
						UserProfile.playerSubgunAmmoSec[UserProfile.currentSubgun] -= gunInfo.oneAmmo - UserProfile.playerSubgunAmmo[UserProfile.currentSubgun];
						UserProfile.playerSubgunAmmo[UserProfile.currentSubgun] = gunInfo.oneAmmo;
					}
					else {
						UserProfile.playerSubgunAmmo[UserProfile.currentSubgun] += UserProfile.playerSubgunAmmoSec[UserProfile.currentSubgun];
						UserProfile.playerSubgunAmmoSec[UserProfile.currentSubgun] = 0;
					}
					anim.SetBool("IsReload", false);
					customReload = false;
				}
			}
		}
		
		// The reload label is shown for exactly as long as the Reload state lasts.
		if(anim.GetCurrentAnimatorStateInfo(0).IsName("Reload")) {
			reloadLabel.SetActive(true);
			customReload = false;
		}
		else {
			reloadLabel.SetActive(false);
		}
		
		// Refreshes gunInfo for the gun now held and publishes it through PlayerInfo.guninfo.
		gunInfo = playerGun.GetComponent<GunInfo>();
		PlayerInfo.guninfo = gunInfo;
		
		// With no fingers down, transient animator flags are cleared.
		if(Input.touchCount == 0) {
			anim.SetBool("IsHE", false);
			anim.SetBool("SwitchGun", false);
			anim.SetBool("IsReload", false);
		}
		
		// Touch y grows upward, so 480 - y turns it into a top-down GUI position; at touchpos
		// (400,240) with gap 4, crossLeft sits at x 404 and crossDown at y 244.
		crossLeft.RelativePosition = new Vector3(touchpos.x + crosshairSize, 480f - touchpos.y - (crossLeft.Height / 2));
		crossRight.RelativePosition = new Vector3(touchpos.x - crossRight.Width - crosshairSize, 480f - touchpos.y - (crossRight.Height / 2));
		crossUp.RelativePosition = new Vector3(touchpos.x + (crossUp.Height / 2), 480f - touchpos.y  - crossUp.Width - crosshairSize);
		crossDown.RelativePosition = new Vector3(touchpos.x + (crossDown.Height / 2), 480f - touchpos.y + crosshairSize);
	}

	void OnApplicationPause(bool pauseStatus) {
	    System.GC.Collect();
		// Mirrors the Escape handling when the app is sent to the background, except that a game
		// already paused stays paused. Resuming does not unpause, because only a true pauseStatus
		// is handled.
		if(pauseStatus && GameObject.Find("Loading") == null && !gameOverPanel.activeInHierarchy && bombPanel && !bombPanel.activeInHierarchy && !pausePanel.activeInHierarchy) {
			if(!optionPanel.activeInHierarchy) {
				pausePanel.SetActive(!pausePanel.activeInHierarchy);
				Time.timeScale = pausePanel.activeInHierarchy ? 0 : 1;
				gameControlPanel.SetActive(!gameControlPanel.activeInHierarchy);
			} else {
				optionPanel.SetActive(false);
				pausePanel.SetActive(true);
			}
		}
	}
	
	void OnGUI() {
		if(playerInfo.getHP() > 0 
			&& playerInfo.Killed < playerInfo.KillTime && !PlayerInfo.isWon && !bombPanel.activeInHierarchy && Time.timeScale > 0) {
			// Scales GUI drawing so 800x480 coordinates fill the actual screen.
			GUI.matrix = Matrix4x4.TRS( Vector3.zero, Quaternion.identity, new Vector3(Screen.width/800f, Screen.height/480f, 1f));
			// The scope is drawn only on Repaint, with a sniper primary held: a 165-unit square
			// centred on the aim, texture first and scope image over it.
			if(Event.current.type == EventType.Repaint && isSniper && anim.GetBool("IsHighGun")) {
				Graphics.DrawTexture(new Rect(touchpos.x - 82.5f, 480 - touchpos.y - 82.5f, 165f, 165f), MiniMapTexture, MiniMapMaterial);
				GUI.DrawTexture(new Rect(touchpos.x - 82.5f, 480 - touchpos.y - 82.5f, 165f, 165f), sniperScope);
			}

		}
	}
	
	void OnDestroy() {
	    print("Script was destroyed");
	    System.GC.Collect();
	}
	
	/// <summary>
	/// Fires after a 0.4 s delay for the throw animation; if the ray through the aim hits nothing,
	/// no grenade is spawned and no counts change.
	/// </summary>
	IEnumerator CreateBomb(Vector2 target) {
		RaycastHit throwHit;
		anim.SetBool("Shoot", false);
		anim.SetBool("IsHE", true);
		yield return new WaitForSeconds(0.4f);
		
		// Spawn point is offset from the player by 0.6, 1.5 and 0.5 along x, y and z.
		Vector3 pos = player.transform.position;
		pos.x += 0.6f;
		pos.y += 1.5f;
		pos.z += 0.5f;
		
		if(Physics.Raycast(mainCam.ScreenPointToRay(target), out throwHit, mainCam.farClipPlane)) {
			Vector3 targetPos = throwHit.point; 
			// Forces the landing point at least 3.2 units ahead in z.
			if(targetPos.z < player.transform.position.z + 3.2f) {
				targetPos.z = player.transform.position.z + 3.2f;
			}	
			
			// Calculate the velocity needed to throw the object to the target at specified angle.
	        Vector3 displacement = targetPos - pos;
	        float targetY = displacement.y;
	        displacement.y = 0;
	        float targetDist = displacement.magnitude;
	        // Random.Range with int arguments gives 30 to 44 degrees.
	        float throwAngle = Random.Range(30, 45) * Mathf.Deg2Rad;
	        
	        // Tilts the horizontal direction up by the throw angle; the range formula speed =
	        // sqrt(d·g / sin 2θ) then gives, for d = 10, level target and 30 degrees, about
	        // sqrt(98.1 / 0.866) ≈ 10.6.
	        displacement.y = targetDist * Mathf.Tan(throwAngle);
	        targetDist += targetY / Mathf.Tan(throwAngle);
	        float throwSpeed = Mathf.Sqrt(targetDist * Physics.gravity.magnitude / Mathf.Sin(2 * throwAngle));
	        GameObject bom = null;
			// The prefab is chosen by currentSpecialWeapon: 0 and 1 each select one prefab, any
			// other value the third.
			if(UserProfile.currentSpecialWeapon == 0) {
				bom = Instantiate(heGren, pos, player.transform.rotation) as GameObject;
			}else if(UserProfile.currentSpecialWeapon == 1) {
				bom = Instantiate(flashbang, pos, player.transform.rotation) as GameObject;
			}else {
				bom = Instantiate(motolov, pos, player.transform.rotation) as GameObject;
			}
	        if(!bom.GetComponent<Rigidbody>()) {
	        	bom.AddComponent<Rigidbody>();
	        }
	        bom.GetComponent<Rigidbody>().velocity = throwSpeed * displacement.normalized;
			// Both grenade counts are decremented and clamped at zero.
			PlayerInfo.heInGame--;
			PlayerInfo.heInGame = PlayerInfo.heInGame < 0 ? 0 : PlayerInfo.heInGame;
			UserProfile.playerSpecialWeapons[UserProfile.currentSpecialWeapon]--;
			UserProfile.playerSpecialWeapons[UserProfile.currentSpecialWeapon] = UserProfile.playerSpecialWeapons[UserProfile.currentSpecialWeapon] < 0 ? 0 : UserProfile.playerSpecialWeapons[UserProfile.currentSpecialWeapon];
			playerInfo.Bomb ++;
		}
	}
}
