/*
 * Plays a looping hint animation on a UI image that shows which way to tilt the joystick. It fades
 * the image in at a start point, slides it along one screen axis, then hides it. The axis and the
 * sign of the slide come from the chosen screen orientation.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace IxdaLix
{
	public class AnimateJoystick : MonoBehaviour {
		public ScreenOrientation direction;
		float time_interval = 0;
		int moving_step = 2;
		float start_pos = 2;

		// Use this for initialization
		void Start () {
			
		}

		/// <summary>
		/// Builds the position for a slide offset. Only the axis belonging to the orientation
		/// changes; the other coordinate keeps its current anchored value. start_pos is overwritten
		/// on every call, so its initial value never matters. Example: Portrait with moving 3 gives
		/// y = -2 + 3 = 1, and LandscapeLeft gives x = 2 - 3 = -1.
		/// </summary>
		Vector2 GetMovingVector(float moving)
		{
			if (direction == ScreenOrientation.Portrait) {
				start_pos = -2;
				return new Vector2 (GetComponent<RectTransform>().anchoredPosition.x,start_pos+moving);
			} else if (direction == ScreenOrientation.LandscapeLeft) {
				start_pos = 2;
				return new Vector2 (start_pos-moving,GetComponent<RectTransform>().anchoredPosition.y);
			} else if(direction == ScreenOrientation.LandscapeRight)
			{
				start_pos = -2;
				return new Vector2 (start_pos+moving,GetComponent<RectTransform>().anchoredPosition.y);
			}
			else
			{
				start_pos = 2;
				return new Vector2 (GetComponent<RectTransform>().anchoredPosition.x,start_pos-moving);
			}
			     
		}

		// Update is called once per frame
		void Update () {
			time_interval += Time.deltaTime;
			// Three steps repeat in order: 0 shows the image for 1 s, 1 slides it for 1 s, 2 keeps
			// it hidden for 2 s. moving_step starts at 2, so the first fade-in comes only after a
			// 2 s blank pause.
			if (moving_step == 0) {//where show ball hided
				GetComponent<RectTransform>().anchoredPosition = GetMovingVector(0);
				// Alpha grows by 1.5 per second, so the image is fully opaque after about 0.67 s
				// of the one-second wait.
				GetComponent<Image> ().color = new Color (1,1,1,1.5f*time_interval);
				if(time_interval>1)
				{     //wait 1 second
					time_interval = 0;
					moving_step = 1;
				}
			}
			else if(moving_step == 1)
			{//move ball to up or donw or left or right
				// The offset grows by 6 units per second. After the one-second step it is about 6
				// units from start_pos, for example y goes from -2 to about 4 in Portrait.
				GetComponent<RectTransform>().anchoredPosition = GetMovingVector(time_interval*6f);
				if(time_interval>1)
				{
					time_interval = 0;
					moving_step =2;
				}
			}
			else if (moving_step == 2)
			{//hide moving
				GetComponent<Image> ().color = new Color (0,0,0,0);
				if(time_interval>2)
				{     //wait 2 second
					time_interval = 0;
					moving_step = 0;
				}
			}
		}
	}
}
