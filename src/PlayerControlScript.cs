/*
 * Each frame copies the world rotation of the object tagged ZoomCamera; if none was found at
 * Start, this object keeps its own rotation.
 */
using UnityEngine;

public class PlayerControlScript : MonoBehaviour
{
    GameObject lookFollowTarget;

    // Use this for initialization
    void Start()
    {
        lookFollowTarget = GameObject.FindGameObjectWithTag("ZoomCamera");
    }

    void Update()
    {
        if (lookFollowTarget)
        {

            transform.eulerAngles = lookFollowTarget.transform.eulerAngles;
        }
    }
}
