// Stand-in for the Unity engine: plain 2D physics of boxes (a circle counts as its square).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Each step adds gravity to every body and damps it by drag, then moves it. Dynamic,
	/// non-trigger colliders are pushed out of solid ones along the axis that overlaps least. Pairs
	/// whose boxes come within the skin distance are kept in touching, which drives the enter and
	/// exit messages.
	/// </summary>
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float mass = 1;
		public float gravityScale = 1;
		public float drag;
		public bool isKinematic;

		/// <summary>Force times the step time over the mass; a kinematic body takes none.</summary>
		public void AddForce(Vector2 force)
		{
			if (!isKinematic) velocity += force * (Engine.step / mass);
		}
	}

	public abstract class Collider2D : Behaviour
	{
		public bool isTrigger;
		internal abstract Vector2 LocalSize { get; }
		internal abstract Vector2 Offset { get; }

		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale, p = transform.position;
				Vector2 o = Offset, z = LocalSize;
				return new Bounds(new Vector3(p.x + o.x * s.x, p.y + o.y * s.y, p.z), new Vector3(Math.Abs(z.x * s.x), Math.Abs(z.y * s.y), 0));
			}
		}

		public Rigidbody2D attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					var body = t.GetComponent<Rigidbody2D>();
					if (body) return body;
				}
				return null;
			}
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 center;
		public Vector2 size = new Vector2(1, 1);
		internal override Vector2 LocalSize { get { return size; } }
		internal override Vector2 Offset { get { return center; } }
	}

	public class CircleCollider2D : Collider2D
	{
		public Vector2 center;
		public float radius = 0.5f;
		internal override Vector2 LocalSize { get { return new Vector2(2 * radius, 2 * radius); } }
		internal override Vector2 Offset { get { return center; } }
	}

	public class Collision2D
	{
		public Collider2D collider;
		public Rigidbody2D rigidbody;
		public GameObject gameObject;
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider; }
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0, -9.81f);
		/// <summary>Boxes closer than this touch.</summary>
		const float skin = 0.02f;
		internal static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		static Collider2D[] Colliders()
		{
			return Engine.Objects.SelectMany(o => o.GetComponents<Collider2D>()).Where(c => c.enabled).ToArray();
		}

		static bool Dynamic(Rigidbody2D body) { return body && !body.isKinematic; }

		/// <summary>How far two boxes overlap on each axis; negative is a gap.</summary>
		static Vector2 Overlap(Bounds a, Bounds b)
		{
			return new Vector2(Math.Min(a.max.x, b.max.x) - Math.Max(a.min.x, b.min.x), Math.Min(a.max.y, b.max.y) - Math.Max(a.min.y, b.min.y));
		}

		/// <summary>Moves the bodies, stops them on solid colliders and sends the enter and exit messages.</summary>
		internal static void Step()
		{
			float dt = Engine.step;
			Rigidbody2D[] bodies = Engine.Objects.Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b).ToArray();
			foreach (Rigidbody2D body in bodies)
			{
				if (!body.isKinematic) body.velocity = (body.velocity + gravity * (body.gravityScale * dt)) * (1 / (1 + dt * body.drag));
				body.transform.position += (Vector3)(body.velocity * dt);
			}
			Collider2D[] all = Colliders();
			Rigidbody2D[] bodyOf = all.Select(c => c.attachedRigidbody).ToArray();
			for (int i = 0; i < all.Length; i++)
			{
				Rigidbody2D body = bodyOf[i];
				if (all[i].isTrigger || !Dynamic(body)) continue;
				for (int j = 0; j < all.Length; j++)
				{
					if (all[j].isTrigger || bodyOf[j] == body) continue;
					Bounds a = all[i].bounds, b = all[j].bounds;
					Vector2 o = Overlap(a, b);
					if (o.x <= 0 || o.y <= 0) continue;
					Vector3 p = body.transform.position;
					Vector2 v = body.velocity;
					if (o.x < o.y)
					{
						float dir = a.center.x < b.center.x ? -1 : 1;
						p.x += dir * o.x;
						if (v.x * dir < 0) v.x = 0;
					}
					else
					{
						float dir = a.center.y < b.center.y ? -1 : 1;
						p.y += dir * o.y;
						if (v.y * dir < 0) v.y = 0;
					}
					body.transform.position = p;
					body.velocity = v;
				}
			}
			touching.RemoveWhere(p => !all.Contains(p.Item1) || !all.Contains(p.Item2));
			for (int i = 0; i < all.Length; i++)
				for (int j = i + 1; j < all.Length; j++)
				{
					Collider2D a = all[i], b = all[j];
					Rigidbody2D ra = bodyOf[i], rb = bodyOf[j];
					bool trigger = a.isTrigger || b.isTrigger;
					if (ra == rb || (trigger ? !ra && !rb : !Dynamic(ra) && !Dynamic(rb))) continue;
					Vector2 o = Overlap(a.bounds, b.bounds);
					bool now = o.x > -skin && o.y > -skin;
					// A collision pair that parts sends no OnCollisionExit2D in this stub, unlike
					// Unity, which sends it; only trigger pairs get an exit message.
					if (now && touching.Add((a, b))) Enter(a, ra, b, rb, trigger);
					else if (!now && touching.Remove((a, b)) && trigger)
					{
						Tell(a, ra, "OnTriggerExit2D", b);
						Tell(b, rb, "OnTriggerExit2D", a);
					}
				}
		}

		static void Enter(Collider2D a, Rigidbody2D ra, Collider2D b, Rigidbody2D rb, bool trigger)
		{
			if (trigger)
			{
				Tell(a, ra, "OnTriggerEnter2D", b);
				Tell(b, rb, "OnTriggerEnter2D", a);
				return;
			}
			Tell(a, ra, "OnCollisionEnter2D", new Collision2D { collider = b, rigidbody = rb, gameObject = rb ? rb.gameObject : b.gameObject });
			Tell(b, rb, "OnCollisionEnter2D", new Collision2D { collider = a, rigidbody = ra, gameObject = ra ? ra.gameObject : a.gameObject });
		}

		/// <summary>The message goes to the collider's object and to the object of the rigidbody above it.</summary>
		static void Tell(Collider2D c, Rigidbody2D body, string message, object arg)
		{
			Engine.SendTo(c.gameObject, message, arg);
			if (body && body.gameObject != c.gameObject) Engine.SendTo(body.gameObject, message, arg);
		}

		/// <summary>With a zero direction: the collider under the point, the smallest where several are.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			// The direction is ignored here: the stub only tests whether the origin lies inside a
			// collider's box, where Unity casts a ray along the direction.
			Collider2D hit = Colliders().Where(c => { Bounds b = c.bounds; return origin.x >= b.min.x && origin.x <= b.max.x && origin.y >= b.min.y && origin.y <= b.max.y; })
				.OrderBy(c => c.bounds.size.x * c.bounds.size.y).FirstOrDefault();
			return new RaycastHit2D { collider = hit };
		}
	}
}
