/*
 * Moves the aiming crosshair from joystick input and places a stick-ball indicator to match. Each
 * frame, once the SDK has loaded, it reads both axes and treats exactly -1 or 1 as a push. It
 * moves CrosshairScript's touch and fire positions by a speed that grows while the stick is held.
 * It then points the zoom camera at the new screen point. Releasing the stick on both axes resets
 * the speed.
 */
using UnityEngine;
using UnityEngine.UI;
namespace IxdaLix
{
    public class SyriRaIndicator : MonoBehaviour
    {
		public GameObject m_stickBall;

		public bool m_isFlipScreen;
		public int m_stickBallMoving = 30;
		int screenwidth = Screen.width;
		int screenheight = Screen.height;
		public CrosshairScript chs;
		public float movespeed;
		private float increasespeed;
		private float maxspeed = 7;
		private float original_speed = 1;
		int check_x;
        // Start is called before the first frame update
        void Start()
        {
			movespeed = original_speed;
        }
		private void initspeed()
		{
			increasespeed = 0;
			movespeed = original_speed;
		}
        // Update is called once per frame
        void Update()
        {
			if (!MotionSdkLoader.IsScuccess())
				return;

			double axisX = MotionSdkLib.GetAxisX();
			double axisY = MotionSdkLib.GetAxisY();

			if (m_isFlipScreen)
			{
				axisX = -axisX;
				axisY = -axisY;
			}

			float setX = 0;
			float setY = 0;

			// The acceleration step scales with the sensitivity setting. With sens 10 it is 0.1.
			float accel = 0.01f*GameSetting.sens;
			// A neutral stick sets increasespeed back to 0 and movespeed back to 1, so each new
			// push starts slowly.
			if(axisX == 0 && axisY == 0)
			{
				initspeed();
			}
			// Each axis direction adds to the same two speed values. A diagonal push therefore
			// speeds up twice per frame.
			if (axisX == -1)//mouse left
			{
				if (increasespeed < maxspeed)
				{
					increasespeed += accel;
				}
				setX = -m_stickBallMoving;
				// The speed is raised before the edge test, so the step that passes the test is
				// the step taken.
				// The cap is checked before adding. Speed can therefore pass 7 by one step,
				// for example 6.5 + 1 = 7.5, and then stays there while the push is held.
				if(movespeed < maxspeed)
				{
					movespeed += increasespeed;
				}
				float nextX = chs.touchpos.x - movespeed;
				if (0 < nextX){
					chs.touchpos.x -= movespeed;
					chs.tempFirePos.x -= movespeed;
					chs.zoomPos = chs.mainCam.ScreenToWorldPoint(new Vector3(chs.touchpos.x,chs.touchpos.y,chs.mainCam.farClipPlane));
					chs.zoomCam.transform.LookAt(chs.zoomPos);
				}
			}
			if (axisX == 1)//mouse right
			{
				Debug.Log(GameSetting.sens);

				if (increasespeed < maxspeed)
				{
					increasespeed += accel;
				}

				setX = m_stickBallMoving;
				if(movespeed < maxspeed)
				{
					movespeed += increasespeed;
				}
				float nextX = chs.touchpos.x + movespeed;
				if (screenwidth > nextX)
				{
					chs.touchpos.x += movespeed;
					chs.tempFirePos.x += movespeed;
					chs.zoomPos = chs.mainCam.ScreenToWorldPoint(new Vector3(chs.touchpos.x,chs.touchpos.y,chs.mainCam.farClipPlane));
					chs.zoomCam.transform.LookAt(chs.zoomPos);
				}
			}
			if(axisY ==-1)//mouse down
			{
				if (increasespeed < maxspeed)
				{
					increasespeed += accel;
				}
				setY = -m_stickBallMoving;
				if(movespeed < maxspeed)
				{
					movespeed += increasespeed;
				}
				float nextY = chs.touchpos.y - movespeed;
				if (0 < nextY){
					chs.touchpos.y -= movespeed;
					chs.tempFirePos.y -= movespeed;
					chs.zoomPos = chs.mainCam.ScreenToWorldPoint(new Vector3(chs.touchpos.x,chs.touchpos.y,chs.mainCam.farClipPlane));
					chs.zoomCam.transform.LookAt(chs.zoomPos);
				}
			}
			if(axisY ==1)//mouse up
			{
				if (increasespeed < maxspeed)
				{
					increasespeed += accel;
				}
				setY = m_stickBallMoving;
				if(movespeed < maxspeed)
				{
					movespeed += increasespeed;
				}
				float nextY = chs.touchpos.y + movespeed;
				if (screenheight > nextY){
					chs.touchpos.y += movespeed;
					chs.tempFirePos.y += movespeed;
					chs.zoomPos = chs.mainCam.ScreenToWorldPoint(new Vector3(chs.touchpos.x,chs.touchpos.y,chs.mainCam.farClipPlane));
					chs.zoomCam.transform.LookAt(chs.zoomPos);
				}
			}

			// Places the stick ball m_stickBallMoving units from the center on each pushed axis,
			// and at the center when nothing is pushed.
			m_stickBall.transform.localPosition = new Vector3 (setX, setY, 0);
        }
    }
}
