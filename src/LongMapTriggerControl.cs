/*
 * Trigger zones along the long map set the vehicle's shared speed and switch spawn groups. Start
 * resets the speed and the win flags. When the object named Movements enters, the vehicle slows
 * and both cameras are parented to it. The zone named Disable Zone endmap instead stops the
 * vehicle and marks the level as won.
 */
using UnityEngine;
using UnityEngine.UI;

public class LongMapTriggerControl : MonoBehaviour
{
    /// <summary>
    /// The flag is static, so all zones share it, and any zone's Start sets it back to false.
    /// </summary>
    private static bool isEndMap = false;
    public GameObject[] spawns;
    public GameObject[] enableSpawns;
    private GameObject mainCam, zoomCam;
    // Use this for initialization
    void Start()
    {
        mainCam = GameObject.FindGameObjectWithTag("MainCamera");
        zoomCam = GameObject.FindGameObjectWithTag("ZoomCamera");
        MovementLongMap.speed = 0.1f;
        isEndMap = false;
        PlayerInfo.isWon = false;
        PlayerInfo.callFromOut = false;
    }

    void OnTriggerEnter(Collider other)
    {
        if (this.gameObject.name == "Disable Zone endmap")
        {
            if (other.name == "Movements")
            {
                isEndMap = true;
            }
        }
        if (other.name == "Movements" && !isEndMap)
        {
            MovementLongMap.speed = 0.008f;
            mainCam.transform.parent = other.transform;
            zoomCam.transform.parent = other.transform;
        }
        // Spawns are toggled for any collider that enters, not only Movements.
        if (spawns.Length > 0)
        {
            foreach (GameObject item in spawns)
            {
                item.SetActive(false);
            }
        }
        if (enableSpawns.Length > 0)
        {
            foreach (GameObject item in enableSpawns)
            {
                item.SetActive(true);
            }
        }

        if (other.name == "Movements" && isEndMap)
        {
            MovementLongMap.speed = 0;
            PlayerInfo.isWon = true;
            PlayerInfo.callFromOut = true;
        }


    }
}
