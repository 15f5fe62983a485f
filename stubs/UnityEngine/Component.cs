// Stand-in for the Unity engine: Component, Behaviour, MonoBehaviour (Invoke, InvokeRepeating) and
// Transform (a parent chain of local positions, rotations and scales).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		public GameObject gameObject;
		internal bool awoken, started;

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Rigidbody2D rigidbody2D { get { return gameObject.rigidbody2D; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : class { return gameObject.GetComponentInChildren<T>(); }

		/// <summary>Runs once, when the object is first active in a scene.</summary>
		internal virtual void Wake()
		{
			awoken = true;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal override void Wake()
		{
			base.Wake();
			Host.Message(this, "Awake");
		}

		/// <summary>Calls the named method after time seconds of game time.</summary>
		public void Invoke(string methodName, float time)
		{
			Host.invokes.Add(new Host.Invocation { target = this, method = methodName, due = Time.time + time, rate = -1f });
		}

		/// <summary>Calls the named method after time seconds, then every repeatRate seconds.</summary>
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Host.invokes.Add(new Host.Invocation { target = this, method = methodName, due = Time.time + time, rate = repeatRate });
		}
	}

	public class Transform : Component
	{
		internal Vector3 localPosition;
		internal Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();

		public Transform parent
		{
			get { return parentT; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentT != null)
				{
					parentT.children.Remove(this);
				}
				parentT = value;
				if (value != null)
				{
					value.children.Add(this);
				}
				position = p;
				rotation = r;
			}
		}

		internal Transform root { get { return parentT == null ? this : parentT.root; } }

		internal Vector3 lossyScale
		{
			get
			{
				Vector3 s = parentT == null ? new Vector3(1f, 1f, 1f) : parentT.lossyScale;
				return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
			}
		}

		public Vector3 position
		{
			get { return parentT == null ? localPosition : parentT.position + parentT.rotation * Scaled(localPosition, parentT.lossyScale, false); }
			set { localPosition = parentT == null ? value : Scaled(parentT.rotation.Inverse() * (value - parentT.position), parentT.lossyScale, true); }
		}

		static Vector3 Scaled(Vector3 v, Vector3 s, bool divide)
		{
			return divide ? new Vector3(v.x / s.x, v.y / s.y, v.z / s.z) : new Vector3(v.x * s.x, v.y * s.y, v.z * s.z);
		}

		public Quaternion rotation
		{
			get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
			set { localRotation = parentT == null ? value : parentT.rotation.Inverse() * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		public Vector3 up { get { return rotation * new Vector3(0f, 1f, 0f); } }
		public Vector3 right { get { return rotation * new Vector3(1f, 0f, 0f); } }

		/// <summary>Turns by Euler angles about the object's own axes.</summary>
		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
		}

		/// <summary>Moves along the object's own axes.</summary>
		public void Translate(float x, float y, float z)
		{
			position = position + rotation * new Vector3(x, y, z);
		}

		/// <summary>A descendant by its path ("Window/Dialog/T1"), active or not.</summary>
		public Transform FindChild(string name)
		{
			string[] parts = name.Split(new char[] { '/' }, 2);
			foreach (Transform c in children)
			{
				if (c.gameObject.name == parts[0])
				{
					return parts.Length > 1 ? c.FindChild(parts[1]) : c;
				}
			}
			return null;
		}
	}
}
