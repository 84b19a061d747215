/*
 * Each frame, moves the object in the XY plane by MotionSdkLib's two axis values times speed.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IxdaLix
{
    public class PlayerMove : MonoBehaviour
    {
        private float speed = 1;
        void Start()
        {
           
        }

        void Update()
        {
            Vector3 dir = new Vector3(MotionSdkLib.GetAxisX(), MotionSdkLib.GetAxisY(), 0);
            // Time.deltaTime makes this units per second: an axis value of 1 moves one unit each
            // second.
            transform.position += dir * speed * Time.deltaTime;
        } 
    }
}
