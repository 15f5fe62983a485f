// Stand-in for the Unity engine: an orthographic Camera that maps screen pixels to world units,
// centred on its own position. Nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public int cullingMask = -1;
		/// <summary>Half the visible height in world units.</summary>
		internal float orthographicSize = 5f;

		/// <summary>The enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (Camera c in allCameras)
				{
					if (c.tag == "MainCamera")
					{
						return c;
					}
				}
				return null;
			}
		}

		/// <summary>The enabled cameras of active objects.</summary>
		public static Camera[] allCameras
		{
			get
			{
				List<Camera> all = new List<Camera>();
				foreach (GameObject go in Host.live)
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled && go.activeInHierarchy)
					{
						all.Add(c);
					}
				}
				return all.ToArray();
			}
		}

		float UnitsPerPixel { get { return 2f * orthographicSize / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / UnitsPerPixel + Screen.width / 2f, (p.y - c.y) / UnitsPerPixel + Screen.height / 2f, p.z - c.z);
		}
	}
}
