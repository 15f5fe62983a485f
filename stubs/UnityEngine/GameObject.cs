// Stand-in for the Unity engine: GameObject, its components, active state, tags and layers, the
// scene-wide look-ups and SendMessage.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool asset, kept;
		internal bool active = true;

		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			Add(new Transform());
			Host.live.Add(this);
		}

		internal GameObject(string name, bool live)
		{
			this.name = name;
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public void SetActive(bool value)
		{
			active = value;
			if (value)
			{
				Host.WakeTree(this);
			}
		}

		internal Component Add(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = (T)Add(new T());
			if (!asset && !Host.building && activeInHierarchy)
			{
				c.Wake();
			}
			return c;
		}

		public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }

		internal Component GetComponent(Type type)
		{
			foreach (Component c in components)
			{
				if (type.IsInstanceOfType(c) && !c.dead)
				{
					return c;
				}
			}
			return null;
		}

		/// <summary>The first T on this object or an active child, depth first.</summary>
		public T GetComponentInChildren<T>() where T : class
		{
			if (!activeInHierarchy)
			{
				return null;
			}
			T found = GetComponent<T>();
			foreach (Transform child in transform.children)
			{
				if (found != null)
				{
					break;
				}
				found = child.gameObject.GetComponentInChildren<T>();
			}
			return found;
		}

		/// <summary>An active object by its path from the root ("/UI Root/Panel/L1").</summary>
		public static GameObject Find(string name)
		{
			string[] parts = name.TrimStart('/').Split(new char[] { '/' }, 2);
			foreach (GameObject go in Host.live)
			{
				if (go.transform.parent == null && go.name == parts[0] && go.activeInHierarchy)
				{
					Transform t = parts.Length > 1 ? go.transform.FindChild(parts[1]) : go.transform;
					if (t != null && t.gameObject.activeInHierarchy)
					{
						return t.gameObject;
					}
				}
			}
			return null;
		}

		public static GameObject FindWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Host.live.FindAll(go => go.tag == tag && go.activeInHierarchy).ToArray();
		}

		/// <summary>Calls the method of that name on every script of this object; a text argument is converted to the parameter's type.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			int found = 0;
			foreach (Component c in components.ToArray())
			{
				MethodInfo m = c is MonoBehaviour ? Host.Method(c.GetType(), methodName) : null;
				if (m != null)
				{
					ParameterInfo[] ps = m.GetParameters();
					found++;
					Host.Call(c, m, ps.Length == 0 ? null : new object[] { value == null || ps[0].ParameterType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, ps[0].ParameterType) });
				}
			}
			if (found == 0)
			{
				throw new MissingMethodException("SendMessage " + methodName + " has no receiver on " + name);
			}
		}
	}
}
