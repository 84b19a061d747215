/*
 * Each LateUpdate turns on the first mapStars[selectedIndex] of three star objects and turns the
 * rest off; a value of 2 shows stars 0 and 1 only.
 */
using UnityEngine;

public class LevelStar : MonoBehaviour
{

    public GameObject[] stars;
    public dfCoverflow slide;
    void LateUpdate()
    {
        for (int i = 0; i < 3; i++)
        {
            if (i < UserProfile.mapStars[slide.selectedIndex])
            {
                stars[i].SetActive(true);
            }
            else
            {
                stars[i].SetActive(false);
            }
        }
    }
}
