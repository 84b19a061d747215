// Stand-in for Unity's Camera: a perspective projection over the whole screen (Screen.width x
// Screen.height pixels) from the camera's transform; no renderer.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000;

		/// <summary>The first enabled camera on an active object tagged MainCamera, or null.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.All)
					if (go.activeInHierarchy && go.tag == "MainCamera")
						foreach (Camera c in go.GetComponents<Camera>())
							if (c.enabled) return c;
				return null;
			}
		}

		// Half the view's height and width at distance 1 (fieldOfView is vertical).
		float HalfHeight { get { return (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }
		float HalfWidth { get { return HalfHeight * Screen.width / Screen.height; } }

		/// <summary>Screen pixels (x, y) at distance z in front of the camera, in world space.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float x = (position.x / Screen.width * 2 - 1) * HalfWidth * position.z;
			float y = (position.y / Screen.height * 2 - 1) * HalfHeight * position.z;
			return transform.position + transform.rotation * new Vector3(x, y, position.z);
		}

		/// <summary>World point to screen pixels; z is the depth along the camera's forward.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float x = (l.x / (l.z * HalfWidth) + 1) * 0.5f * Screen.width;
			float y = (l.y / (l.z * HalfHeight) + 1) * 0.5f * Screen.height;
			return new Vector3(x, y, l.z);
		}

		/// <summary>The ray from the near plane through the screen point, away from the camera.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			position.z = nearClipPlane;
			Vector3 origin = ScreenToWorldPoint(position);
			return new Ray(origin, origin - transform.position);
		}
	}
}
