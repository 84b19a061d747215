/*
 * Runs a grenade's fuse and blast. Once the grenade has no parent, it spins and explodes after 2.5
 * seconds. The blast hurts the player, ragdolls or replaces enemies and hostages within 5 units,
 * and pushes every rigidbody in range. It updates PlayerInfo and the static UserProfile and
 * StoryScript fields, then destroys itself.
 */
using UnityEngine;

public class HegrenScript : MonoBehaviour {
    public GameObject effect;
    public GameObject player;
    public GameObject deadBody;

	private float timeToKill;
    private Collider[] colliders;
    private Transform cameraMain;
    private float radius = 5f;
    private float power = 100f;
    private int count;
	// Use this for initialization
    void Start()
    {
        cameraMain = GameObject.FindGameObjectWithTag("MainCamera").transform;
        colliders = Physics.OverlapSphere(transform.position, radius);
        player = GameObject.FindGameObjectWithTag("Player");
    }

	// Update is called once per frame
	void Update () 
	{
        // While the grenade has a parent the fuse is paused, and the 2.5 second countdown starts
        // once it is detached.
        if (transform.parent != null)
            return;

        timeToKill += Time.deltaTime;
        if (GetComponent<Rigidbody>())
            transform.GetComponent<Rigidbody>().AddTorque(20, 50, 15);
        if (timeToKill >= 2.5f)
        {
            HEBumzzz();
        }
	}
    public void HEBumzzz()
    {
        colliders = Physics.OverlapSphere(transform.position, radius);
        foreach (Collider col in colliders)
        {
            GameObject obj = col.gameObject;
            if (obj.tag == "Player")
            {
                ShakeCamera.shake = 0.4f;
                // Damage shrinks with UserProfile.aogiap: 0 gives 15, 1 gives 10 and 2 gives 5,
                // while 3 or more gives zero or a negative amount.
                player.GetComponent<PlayerInfo>().subHP(15 - UserProfile.aogiap * 5);
            }
            if (col && col.GetComponent<Rigidbody>())
            {
                GameObject character = null;
                // Only colliders whose root name contains Zone, or is Spawn Hostage, lead to a
                // character: the first child of that root's Spawn object.
                if (col.transform.root.name.Contains("Zone") || col.transform.root.name == "Spawn Hostage")
                {
                    character = obj.transform.root.Find("Spawn").GetChild(0).gameObject;
                }
                if (character != null && character.GetComponent<Animator>().enabled)
                {
                    // In this state the animated character is replaced by the deadBody prefab at
                    // its position and rotation; otherwise it becomes a ragdoll.
                    if (character.GetComponent<Animator>().GetInteger("MoveType") == 5 && !character.GetComponent<Animator>().GetBool("ShootArea"))
                    {
                        // Destroy waits for the end of the frame, so the animator is disabled as in
                        // the ragdoll branch below, and later colliders of this character are skipped.
                        character.GetComponent<Animator>().enabled = false;
                        character.transform.Find("Du(Clone)").parent = null;
                        if (deadBody)
                            Instantiate(deadBody, character.transform.position, character.transform.rotation);
                        Destroy(character);
                    }
                    else
                    {
                        // Disabling the animator makes later colliders of the same character fail
                        // the enabled check above, so each ragdolled character is counted only
                        // once.
                        character.GetComponent<Animator>().enabled = false;

                        if (character.GetComponent<SeekSteer>() != null)
                        {
                            Transform[] points = character.GetComponent<SeekSteer>().waypoints;
                            // Resets the ShootArea on the last waypoint of this character's path.
                            points[points.Length - 1].gameObject.GetComponent<ShootArea>().ResetTime();
                        }

                        if (character.GetComponent<HostageSeekSteer>() != null)
                        {
                            character.GetComponent<HostageSeekSteer>().enabled = false;
                        }

                        if (character.GetComponent<DestroyTimer>() != null)
                        {
                            character.GetComponent<DestroyTimer>().enabled = true;
                        }
                        // Hostages hold their item in the T-side hand chain, and other characters
                        // in the P-side chain.
                        Transform tay = null;
                        if (col.transform.root.name == "Spawn Hostage")
                        {
                            tay = character.transform.Find("Ctrl Center/Ctrl Xg Bung Center/Ctrl Xg Chau/Xg.Bung/Xg.Long Nguc/Xg.Ba Vai T/Xg.Canh Tay1 T/Xg.Canh Tay2 T/Xg.Co Tay T/Xg.Ngon Tay T");
                        }
                        else
                        {
                            tay = character.transform.Find("Ctrl Center/Ctrl Xg Bung Center/Ctrl Xg Chau/Xg.Bung/Xg.Long Nguc/Xg.Ba Vai P/Xg.Canh Tay1 P/Xg.Canh Tay2 P/Xg.Co Tay P/Xg.Ngon Tay P");
                        }
                        // A held gun gets a rigidbody if it lacks one and is detached so it falls
                        // free, and DestroyTimer is given a reference to it.
                        if (tay.childCount > 0)
                        {
                            Transform gun = tay.GetChild(0);
                            if (!gun.gameObject.GetComponent<Rigidbody>())
                            {
                                gun.gameObject.AddComponent<Rigidbody>();
                            }

                            gun.parent = null;
                            character.GetComponent<DestroyTimer>().gun = gun;
                        }
                    }
                        
                    // Hostages raise KillHostage; all other characters raise KilledBom and this
                    // grenade's count.
                    if (col.transform.root.name == "Spawn Hostage")
                    {
                        player.GetComponent<PlayerInfo>().KillHostage++;
                    }
                    else
                    {
                        player.GetComponent<PlayerInfo>().KilledBom++;
                        count++;
                    }
                }
                // Every rigidbody in range is pushed, handled characters included, with an upward
                // modifier of 6.
                col.GetComponent<Rigidbody>().AddExplosionForce(power, transform.position, radius, 6);
            }
        }
        Vector3 effectPos = transform.position;
        effectPos.y += 1.7f;
        Instantiate(effect, effectPos, cameraMain.rotation);
        // For example, three enemies caught in one blast give count 3 and one kill_3_ByOneHe
        // increment.
        if (count >= 3)
        {
            UserProfile.kill_3_ByOneHe++;
        }
        Destroy(gameObject);
        // Destroy takes effect at the end of the frame, so this line still runs; StoryScript.goTo
        // is set unless isFirstTime is 0.
        if (UserProfile.isFirstTime == 0)
            return;
        StoryScript.goTo = true;
    }
}
