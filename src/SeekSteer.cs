/*
 * Moves an enemy along a list of waypoint transforms and draws that path as red gizmo lines.
 * FixedUpdate eases a heading vector toward the current waypoint. Update turns that heading into
 * Rigidbody velocity or a direct position step. It then moves the waypoint index forward, or
 * backward while isTimeOut is set. Coming back to the first waypoint resets the last waypoint's
 * ShootArea and can remove the enemy.
 */
using UnityEngine;

public class SeekSteer : MonoBehaviour
{	
	public Transform[] waypoints;
	private Vector3 currentHeading;
	private Vector3 targetHeading;
	private int targetwaypoint;
	private Transform xform;
	private bool useRigidbody = false;
	private Rigidbody rigidmember;
	private Animator anim;
	private PlayerInfo playerinfo;
	public bool isTimeOut;
	
	// Choose if the enemies face the direction of travel.
	// The enemies don't face the direction of travel if they are strafing.
	public bool faceHeading = true;
	private float waypointRadius = 0.5f;
	private float damping = 3f;
	private float speed = 2f;
	

	protected void Start()
	{
		playerinfo = GameObject.FindGameObjectWithTag ("Player").GetComponent<PlayerInfo> ();
		anim = GetComponent<Animator>();
		xform = transform;

		currentHeading = xform.forward;

		if ( waypoints.Length <= 0 )
		{
			Debug.Log("No waypoints on " + name);
			enabled = false;
		}

		targetwaypoint = 0;
		
		if ( GetComponent<Rigidbody>() != null )
		{
			useRigidbody = true;
			rigidmember = GetComponent<Rigidbody>();
		}
		else
		{
			useRigidbody = false;
		}
		
		// Set the flag not to face direction of travel
		// for strafing enemies.
		if ( anim.GetInteger( "MoveType" ) == 5 )
		{			
			faceHeading = false;
		}
	}

	
	protected void FixedUpdate()
	{
		// The target heading is not normalized, so its length equals the distance to the waypoint.
		targetHeading = waypoints[ targetwaypoint ].position - xform.position;
		
		// Inside FixedUpdate, Time.deltaTime is the fixed step, so at 0.02 s the factor is 3 ×
		// 0.02 = 0.06. Each step therefore moves the heading 6% of the way to the target.
		currentHeading = Vector3.Lerp( currentHeading, targetHeading, damping*Time.deltaTime );
	}
	
	
	protected void Update()
	{
		// Once the Animator is disabled, this component disables itself and Update stops running.
		enabled = anim.enabled;
		if( anim.GetCurrentAnimatorStateInfo( 0 ).IsName( "Bi Mu" ) )
		{
			return;
		}

		if ( useRigidbody )
		{
			// Speed grows with the heading's length: 4 units from the waypoint, a settled heading
			// gives a velocity of 8.
			rigidmember.velocity = currentHeading * speed;
		}
		else
		{
			xform.position += currentHeading * Time.deltaTime * speed;
		}

		if ( faceHeading == true )
		{
			xform.LookAt( xform.position + currentHeading );
		}

		if( Vector3.Distance( xform.position, waypoints[ targetwaypoint ].position ) <= waypointRadius)
		{
			if(!isTimeOut){
				targetwaypoint++;
				
				if ( targetwaypoint >= waypoints.Length )
				{
					targetwaypoint = waypoints.Length - 1;
				}
			}else{
				targetwaypoint--;

				if(targetwaypoint < 0){
					targetwaypoint = 0;
					waypoints [waypoints.Length -1].gameObject.GetComponent<ShootArea> ().ResetTime ();
					if(anim.GetCurrentAnimatorStateInfo( 0 ).IsTag( "MovePhase1" )){
						playerinfo.NotKillEnemy ++;
						Destroy (this.gameObject);
					}
				}
			}
		}
	}

	//show the waypoint in the editor for this enemy
	public void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		if ( waypoints == null )
		{
			return;
		}
		
		for ( var i = 0; i < waypoints.Length; i++ )
		{
			Vector3 pos = waypoints[i].position;
			
			if ( i > 0 )
			{
				Vector3 prev = waypoints[i - 1].position;
				Gizmos.DrawLine( prev, pos );
			}
		}
	}
}
