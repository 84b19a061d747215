/*
 * Walks a hostage through its waypoints in order and credits the player when it reaches the last
 * one. FixedUpdate eases the heading toward the current waypoint. Update moves along that heading,
 * using rigidbody velocity when a Rigidbody exists and shifting the transform otherwise, and
 * advances the index once within waypointRadius.
 */
using UnityEngine;

public class HostageSeekSteer : MonoBehaviour
{
    public Transform[] waypoints;

    private Vector3 currentHeading;
    private Vector3 targetHeading;

    private int targetwaypoint;
    private Transform xform;
    private bool useRigidbody, faceHeading = true;
    private float waypointRadius = 0.5f, damping = 2.0f;
    private float speed = 2.0f;

    private Rigidbody rigidmember;
    private Animator anim;
	private PlayerInfo playerinfo;
    void Start()
    {
		playerinfo =GameObject.FindGameObjectWithTag ("Player").GetComponent<PlayerInfo>();
        anim = GetComponent<Animator>();
        xform = transform;
        currentHeading = xform.forward;
        // With no waypoints the script disables itself, because both update methods index
        // waypoints[targetwaypoint].
        if (waypoints.Length <= 0) 
        {
            Debug.Log("No waypoints on " + name);
            enabled = false;
        }

        targetwaypoint = 0;
        if (GetComponent<Rigidbody>() != null)
        {
            useRigidbody = true;
            rigidmember = GetComponent<Rigidbody>();
        }
        else
        {
            useRigidbody = false;
        }
    }

    void FixedUpdate()
    {
        targetHeading = waypoints[targetwaypoint].position - xform.position;
        // The heading is not normalized, so speed scales with distance: 4 units from the waypoint
        // with speed 2 gives about 8 units a second once settled, slowing on approach.
        currentHeading = Vector3.Lerp
                            (currentHeading, targetHeading, damping * Time.deltaTime);
    }

    void Update()
    {
		// Mirrors the Animator's enabled state, so turning the animator off also stops this
		// steering from the next frame.
		enabled = anim.enabled;
        if (useRigidbody)
        {
            rigidmember.velocity = currentHeading * speed;
        }
        else
        {
            xform.position += currentHeading * Time.deltaTime * speed;
        }

        if (faceHeading)
        {
            xform.LookAt(xform.position + currentHeading);
        }
        if (Vector3.Distance(xform.position, waypoints[targetwaypoint].position) <= waypointRadius)
        {
            targetwaypoint++;
            // Past the last index the hostage counts as saved: the index is clamped, SaveHostage
            // goes up by one and the object is destroyed.
            if (targetwaypoint >= waypoints.Length)
            {
                targetwaypoint = waypoints.Length - 1;
                playerinfo.SaveHostage++;
                Destroy(gameObject);
            }
            
        }
    }
    public void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        if (waypoints == null)
        {
            return;
        }
        for (int i = 0; i < waypoints.Length; i++)
        {
            Vector3 pos = waypoints[i].position;
            if (i > 0)
            {
                Vector3 prev = waypoints[i - 1].position;
                Gizmos.DrawLine(prev, pos);
            }
        }

    }
}
