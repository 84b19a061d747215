/*
 * Once detached from its parent, fades the material colour toward transparent and destroys the
 * object when alpha reaches 0.05 or less.
 */
using UnityEngine;

public class FollowDu : MonoBehaviour
{
	private void Update()
	{
		if (transform.parent == null)
		{
			GetComponent<Renderer>().material.color = Color.Lerp(GetComponent<Renderer>().material.GetColor("_Color"), Color.clear, 2f * Time.smoothDeltaTime);
			if (GetComponent<Renderer>().material.color.a <= 0.05f)
			{
				Destroy(gameObject);
			}
		}
	}
}
