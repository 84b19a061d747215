using UnityEngine;

/// <summary>
/// Attached to scene objects, but both of its lifecycle methods are empty.
/// </summary>
public class ShowAdmob : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
		 
	}
}
