/*
 * Sets the switch-gun button's sprite from the player's IsHighGun flag: shotgun1 when false and
 * gun1 when true, for every button state. It updates only while the player's base layer is in
 * Idle, so the icon holds during other states.
 */
using UnityEngine;

public class ToogleSwitchGun : MonoBehaviour 
{
	private GameObject player;
	private Animator anim;
	private dfButton btn;

	// Use this for initialization
	void Start () 
	{
		player = GameObject.FindGameObjectWithTag ("Player");
		anim = player.GetComponent<Animator>();
		btn = GetComponent<dfButton>();
	}
	
	// Update is called once per frame
	public void LateUpdate () 
	{
		if(!anim.GetCurrentAnimatorStateInfo(0).IsName ("Idle"))
		{
			return;
		}
		if(anim.GetBool("IsHighGun") == false)
		{
			btn.BackgroundSprite = "shotgun1";
			btn.FocusSprite = "shotgun1";
			btn.HoverSprite = "shotgun1";
			btn.PressedSprite = "shotgun1";
			btn.DisabledSprite = "shotgun1";
		}
		else
		{
			btn.BackgroundSprite = "gun1";
			btn.FocusSprite = "gun1";
			btn.HoverSprite = "gun1";
			btn.PressedSprite = "gun1";
			btn.DisabledSprite = "gun1";
		}
	}
}
