// Stand-in for the Unity engine: Object, with Instantiate (a deep copy), Destroy and
// DontDestroyOnLoad, and Unity's null test that treats a destroyed object as null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool dead;
		string objName;

		public virtual string name { get { return objName; } set { objName = value; } }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.dead; }

		public static bool operator ==(Object a, Object b)
		{
			bool an = !a, bn = !b;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Host.Copy((GameObject)original, position, rotation);
		}

		/// <summary>Destroys a GameObject at the end of the frame, or after delay seconds.</summary>
		public static void Destroy(Object obj, float delay = 0f)
		{
			if (obj)
			{
				Host.destroyAt.Add(new KeyValuePair<Object, float>(obj, delay > 0f ? Time.time + delay : -1f));
			}
		}

		public static void DontDestroyOnLoad(Object target)
		{
			((GameObject)target).transform.root.gameObject.kept = true;
		}

		/// <summary>
		/// Copies an object's fields into another of the same type: references to objects of the
		/// copied tree point at their copies; lists and arrays are copied.
		/// </summary>
		internal static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
			}
		}

		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object;
			if (!ReferenceEquals(o, null))
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			if (v is Array)
			{
				Array a = (Array)((Array)v).Clone();
				for (int i = 0; i < a.Length; i++)
				{
					a.SetValue(CopyValue(a.GetValue(i), map), i);
				}
				return a;
			}
			if (v is IList && !(v is string))
			{
				IList l = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in (IList)v)
				{
					l.Add(CopyValue(e, map));
				}
				return l;
			}
			return v;
		}
	}
}
