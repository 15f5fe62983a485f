// Stand-in for the Unity engine: 2D bodies moved under gravity with drag, circle colliders that
// report OnTriggerEnter2D when two begin to overlap, and a hinge that carries one body along with
// another.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// A hinged body is not moved by gravity or drag. It is set at the offset it had from the
	/// connected body when joined. Unity's hinge instead lets it swing about the anchor.
	/// </summary>
	public enum ForceMode2D
	{
		Force,
		Impulse
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float mass = 1f;
		public float drag;
		public float angularDrag = 0.05f;
		public float gravityScale = 1f;

		public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
		{
			velocity = velocity + force / mass * (mode == ForceMode2D.Impulse ? 1f : Host.Step);
		}
	}

	public class Collider2D : Behaviour
	{
		internal virtual float Radius { get { return 0f; } }
	}

	public class CircleCollider2D : Collider2D
	{
		internal float radius = 0.5f;

		internal override float Radius
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return radius * System.Math.Max(System.Math.Abs(s.x), System.Math.Abs(s.y));
			}
		}
	}

	public class HingeJoint2D : Component
	{
		Rigidbody2D body;
		internal Vector3 offset;

		/// <summary>The body this one is carried along with, keeping the distance it had when joined.</summary>
		public Rigidbody2D connectedBody
		{
			get { return body; }
			set
			{
				body = value;
				if (value != null)
				{
					offset = transform.position - value.transform.position;
				}
			}
		}
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0f, -9.81f);
		internal static HashSet<long> touching = new HashSet<long>();

		internal static void Reset()
		{
			gravity = new Vector2(0f, -9.81f);
			touching.Clear();
		}

		internal static void Simulate(float dt)
		{
			List<Rigidbody2D> bodies = new List<Rigidbody2D>();
			List<Collider2D> colliders = new List<Collider2D>();
			foreach (GameObject go in Host.Objects)
			{
				Rigidbody2D rb = go.GetComponent<Rigidbody2D>();
				if (rb != null)
				{
					bodies.Add(rb);
				}
				Collider2D col = go.GetComponent<Collider2D>();
				if (col != null && col.enabled)
				{
					colliders.Add(col);
				}
			}
			foreach (Rigidbody2D rb in bodies)
			{
				if (Hinge(rb) == null)
				{
					rb.velocity = (rb.velocity + gravity * rb.gravityScale * dt) * (1f / (1f + rb.drag * dt));
					rb.transform.position = rb.transform.position + (Vector3)(rb.velocity * dt);
				}
			}
			foreach (Rigidbody2D rb in bodies)
			{
				HingeJoint2D h = Hinge(rb);
				if (h != null)
				{
					rb.transform.position = h.connectedBody.transform.position + h.offset;
				}
			}
			HashSet<long> now = new HashSet<long>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					Vector2 d = a.transform.position - b.transform.position;
					long key = (long)a.GetHashCode() << 32 | (uint)b.GetHashCode();
					// Any two enabled colliders that start to overlap get OnTriggerEnter2D on both
					// objects. Neither isTrigger nor a Rigidbody2D is checked, though Unity needs
					// a trigger and a body for the message.
					if (d.x * d.x + d.y * d.y < (a.Radius + b.Radius) * (a.Radius + b.Radius) && now.Add(key) && !touching.Contains(key))
					{
						Enter(a, b);
						Enter(b, a);
					}
				}
			}
			touching = now;
		}

		static HingeJoint2D Hinge(Rigidbody2D rb)
		{
			HingeJoint2D h = rb.GetComponent<HingeJoint2D>();
			return h != null && h.connectedBody ? h : null;
		}

		static void Enter(Collider2D self, Collider2D other)
		{
			foreach (Component c in self.gameObject.components.ToArray())
			{
				if (c is MonoBehaviour && !c.dead)
				{
					Host.Message((MonoBehaviour)c, "OnTriggerEnter2D", other);
				}
			}
		}
	}
}
