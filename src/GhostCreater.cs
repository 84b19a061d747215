/*
 * Shows the Spirit child once the body's animator is missing or disabled and three seconds have
 * built up in that state.
 */
using UnityEngine;

public class GhostCreater : MonoBehaviour {

	private GameObject ghost;

    private GameObject voiceFun;

    private Animator anim;
    private float timer;

	// Use this for initialization
	void Start () {
        anim = GetComponent<Animator>();
		ghost = transform.Find("Ctrl Center/Ctrl Xg Bung Center/Ctrl Xg Bung/Ctrl Xg Nguc/Spirit").gameObject;
	}
	
	// Update is called once per frame
	void Update () {
		// The timer only runs while the animator is off, and nothing here resets it.
		if (anim == null ||!anim.enabled) {
            timer += Time.deltaTime;
            if (timer >= 3f)
            {
                if (ghost)
                    ghost.SetActive(true);
            }
        }
	}

}
