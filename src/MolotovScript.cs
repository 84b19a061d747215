/*
 * Drives a fire bomb that bursts on its first collision and then burns whatever stays in its
 * trigger. On each one-second tick, an enemy found through a Zone root loses 2 HP. At 0 or below
 * the enemy is either destroyed and replaced by a dead body, or ragdolled by disabling its
 * Animator and dropping its gun, and the player's KilledBom count goes up. The bomb destroys
 * itself 10 seconds after it starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class MolotovScript : MonoBehaviour
{
    public GameObject deadBody;

    /// <summary>
    /// Becomes true on the first collision and gates all damage in OnTriggerStay.
    /// </summary>
    private bool isBumzzz;
    private float timerDestruct;
    private float timerHitDame; // a hit lands once this reaches 1
    private GameObject player;
    private EnemyInfo enemyInfo;
    // Use this for initialization
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        isBumzzz = false;
        timerDestruct = 0;
        timerHitDame = 0;
    }

    void OnCollisionEnter(Collision collision)
    {
        isBumzzz = true;
        // Child order matters: child 0 is hidden and children 1 and, if present, 2 are shown, so
        // the prefab needs at least two children.
        transform.GetChild(1).gameObject.SetActive(true);
        if (transform.childCount > 2)
        {
            transform.GetChild(2).gameObject.SetActive(true);
        }
        transform.GetChild(0).gameObject.SetActive(false);

    }
    // add func to hit dame
    void OnTriggerStay(Collider hit)
    {
        if (!isBumzzz)
        {
            return;
        }
        // Update runs the timer once per frame, however many colliders stay in the trigger. A tick
        // waits for the first enemy it reaches.
        if (timerHitDame >= 1)
        {
            GameObject theHit = hit.gameObject;
            if (theHit && theHit.GetComponent<Rigidbody>())
            {
                // spawnDog
                GameObject spawndog = null;
                // trigger
                if (theHit.transform.root.name.Contains("Zone"))
                {
                    // Only colliders whose root name contains Zone count, and the target is the
                    // first child of that root's Spawn object, so Spawn must exist and have a
                    // child.
                    spawndog = theHit.transform.root.Find("Spawn").GetChild(0).gameObject;
                }
                // check spawn dog
                if (spawndog != null && spawndog.GetComponent<Animator>().enabled)
                {
                    timerHitDame = 0;
                    // An enemy whose Animator is already off, as the death branch below leaves it,
                    // is skipped, so it cannot be killed twice.
                    enemyInfo = spawndog.GetComponent<EnemyInfo>();
                    if (enemyInfo)
                    {
                        enemyInfo.HP -= 2;
                    }
                    // check if dead
                    if (enemyInfo.HP > 0)
                        return;
                    // destroy spawn dog
                    if (spawndog.GetComponent<Animator>().GetInteger("MoveType") == 5 && !spawndog.GetComponent<Animator>().GetBool("ShootArea"))
                    {
                        // Detaches the child named Du(Clone) so that it outlives the destroyed
                        // enemy.
                        spawndog.transform.Find("Du(Clone)").parent = null;
                        if (deadBody)
                        {
                            Instantiate(deadBody, spawndog.transform.position, spawndog.transform.rotation);
                        }
                        Destroy(spawndog);
                    }
                    else
                    {
                        // disable nav och runpath
                        spawndog.GetComponent<Animator>().enabled = false;
                        if (spawndog.GetComponent<SeekSteer>() != null)
                        {
                            Transform[] waypointsArray = spawndog.GetComponent<SeekSteer>().waypoints;
                            // Calls ResetTime on the ShootArea of the enemy's last waypoint, which
                            // requires at least one waypoint with a ShootArea on it.
                            waypointsArray[waypointsArray.Length - 1].gameObject.GetComponent<ShootArea>().ResetTime();
                        }
                        // enabled gun destrutimer
                        if (spawndog.GetComponent<DestroyTimer>() != null)
                        {
                            spawndog.GetComponent<DestroyTimer>().enabled = true;
                        }
                        // destroy weapon gun
                        Transform tay = spawndog.transform.Find("Ctrl Center/Ctrl Xg Bung Center/Ctrl Xg Chau/Xg.Bung/Xg.Long Nguc/Xg.Ba Vai P/Xg.Canh Tay1 P/Xg.Canh Tay2 P/Xg.Co Tay P/Xg.Ngon Tay P");
                        if (tay.GetComponentsInChildren<Transform>().Length > 1)
                        {
                            Transform gun = tay.GetChild(0);
                            if (!gun.gameObject.GetComponent<Rigidbody>())
                            {
                                // The gun needs a Rigidbody so that it falls under physics once it
                                // is unparented.
                                gun.gameObject.AddComponent<Rigidbody>();
                            }
                            gun.parent = null;
                            // Hands the detached gun to DestroyTimer.
                            spawndog.GetComponent<DestroyTimer>().gun = gun;
                        }
                    }
                    // Counted in both death branches.
                    player.GetComponent<PlayerInfo>().KilledBom++;
                }
            }
        }


    }
    // Update is called once per frame
    void Update()
    {
        if (isBumzzz)
        {
            timerHitDame += Time.deltaTime;
        }
        timerDestruct += Time.deltaTime;
        // Counts scaled time from Start whether or not the bomb has burst, so time spent paused
        // does not count.
        if (timerDestruct >= 10)
        {
            Destroy(gameObject);
        }

    }
}
