/*
 * Spawns the bia prefab at this object's position every timeCreate seconds; the timer pauses while
 * more than five Bia-tagged objects exist, the previous spawn still exists, or PlayerInfo.isWon is
 * set.
 */
using UnityEngine;

public class CreateBia : MonoBehaviour
{

    public GameObject bia;
    public float timeCreate;
    private float timer;
    GameObject biaTmp;

    void Update()
    {
        if (GameObject.FindGameObjectsWithTag("Bia").Length > 5 || biaTmp != null || PlayerInfo.isWon)
            return;
        timer += Time.deltaTime;

        if (timer >= timeCreate)
        {
            biaTmp = (GameObject)Instantiate(bia, transform.position, transform.rotation);
            timer = 0f;
        }

    }
}
