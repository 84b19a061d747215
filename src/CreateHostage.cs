/*
 * Keeps at most one hostage under this spawner: while it has no child and the player's HP is not
 * zero, it waits timeCreate seconds, spawns the prefab as its child with this spawner's waypoints,
 * then picks a new wait.
 */
using UnityEngine;

public class CreateHostage : MonoBehaviour
{

    public GameObject hostage;
    public float timeCreate = 9f;
    private float timer;
    public Transform[] waypoints;
    PlayerInfo playerInfo;
    void Start()
    {
        playerInfo = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerInfo>();
    }
    void LateUpdate()
    {
        if (transform.childCount > 0 || playerInfo.HP == 0)
            return;
        timer += Time.deltaTime;
        if (timer >= timeCreate)
        {
            GameObject hostageTmp = (GameObject)Instantiate(hostage, transform.position, transform.rotation);
            hostageTmp.GetComponent<HostageSeekSteer>().waypoints = waypoints;
            hostageTmp.transform.parent = transform;
            timer = 0f;
            // Integer Random.Range excludes its maximum, so the next wait is a whole 8 to 19
            // seconds.
            timeCreate = Random.Range(8, 20);
        }

    }


}
