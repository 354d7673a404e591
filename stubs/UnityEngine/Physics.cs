// Stand-in for the Unity engine: the small 2D physics step. Bodies move by velocity, gravity and drag;
// box overlaps are reported as trigger and collision messages; there is no contact response.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode2D { Force, Impulse }

	public class PhysicsMaterial2D : Object { }

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity, drag, mass = 1, gravityScale = 1;
		public bool isKinematic;

		public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
		{
			if (!isKinematic) velocity += mode == ForceMode2D.Impulse ? force / mass : force * Time.fixedDeltaTime / mass;
		}

		public void AddTorque(float torque) { if (!isKinematic) angularVelocity += torque * Time.fixedDeltaTime / mass; }
	}

	public class Collider2D : Behaviour
	{
		static int count;
		internal int id = count++;
		public bool isTrigger;
		public Vector2 offset;
		public PhysicsMaterial2D sharedMaterial;

		internal virtual Vector2[] corners { get { return new Vector2[] { Vector2.zero }; } }

		internal Rigidbody2D body
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody2D b = t.GetComponent<Rigidbody2D>();
					if (b != null) return b;
				}
				return null;
			}
		}

		internal void box(out Vector2 min, out Vector2 max)
		{
			Vector2[] world = corners.Select(c => (Vector2)transform.TransformPoint(c + offset)).ToArray();
			min = new Vector2(world.Min(p => p.x), world.Min(p => p.y));
			max = new Vector2(world.Max(p => p.x), world.Max(p => p.y));
		}

		internal bool contains(Vector2 p)
		{
			Vector2 min, max;
			box(out min, out max);
			return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y;
		}

		internal bool overlaps(Collider2D other)
		{
			Vector2 a0, a1, b0, b1;
			box(out a0, out a1);
			other.box(out b0, out b1);
			return a0.x < b1.x && b0.x < a1.x && a0.y < b1.y && b0.y < a1.y;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		internal override Vector2[] corners
		{
			get { return new Vector2[] { size * -0.5f, size * 0.5f, new Vector2(size.x, -size.y) * 0.5f, new Vector2(-size.x, size.y) * 0.5f }; }
		}
	}

	public class EdgeCollider2D : Collider2D
	{
		public Vector2[] points = new Vector2[] { Vector2.zero };
		internal override Vector2[] corners { get { return points; } }
	}

	/// <summary>Pushes bodies inside its trigger collider away from its centre (a negative magnitude pulls them in).</summary>
	public class PointEffector2D : Behaviour
	{
		public float forceMagnitude;
	}

	public class Collision2D
	{
		public Collider2D collider;
		public GameObject gameObject;
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0, -9.81f);
		static HashSet<Tuple<Collider2D, Collider2D>> touching = new HashSet<Tuple<Collider2D, Collider2D>>();

		static List<T> live<T>() where T : Component
		{
			return Host.allObjects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<T>()).ToList();
		}

		static List<Collider2D> colliders() { return live<Collider2D>().Where(c => c.enabled).ToList(); }

		/// <summary>The collider at the point; the lowest z wins where colliders overlap.</summary>
		public static Collider2D OverlapPoint(Vector2 point)
		{
			return colliders().Where(c => c.contains(point)).OrderBy(c => c.transform.position.z).FirstOrDefault();
		}

		internal static void reset() { touching.Clear(); }

		internal static void step(float dt)
		{
			foreach (Rigidbody2D b in live<Rigidbody2D>())
			{
				if (!b.isKinematic)
				{
					b.velocity += gravity * b.gravityScale * dt;
					b.velocity *= 1f / (1f + dt * b.drag);
					b.transform.Rotate(0, 0, b.angularVelocity * dt);
				}
				b.transform.position += (Vector3)(b.velocity * dt);
			}
			List<Collider2D> all = colliders();
			foreach (PointEffector2D e in live<PointEffector2D>().Where(e => e.enabled))
			{
				Collider2D zone = e.GetComponent<Collider2D>();
				if (zone == null || !zone.enabled) continue;
				foreach (Rigidbody2D b in all.Where(c => c.body != null && c.body.gameObject != e.gameObject && c.overlaps(zone)).Select(c => c.body).Distinct())
				{
					Vector3 away = (b.transform.position - e.transform.position).normalized;
					b.AddForce((Vector2)away * e.forceMagnitude);
				}
			}
			HashSet<Tuple<Collider2D, Collider2D>> now = new HashSet<Tuple<Collider2D, Collider2D>>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider2D a = all[i], c = all[j];
					Rigidbody2D ba = a.body, bc = c.body;
					if ((ba == null && bc == null) || ba == bc || !a.overlaps(c)) continue;
					now.Add(a.id < c.id ? Tuple.Create(a, c) : Tuple.Create(c, a));
				}
			foreach (var p in now.Where(p => !touching.Contains(p)).ToList()) report(p.Item1, p.Item2, "Enter");
			foreach (var p in touching.Where(p => !now.Contains(p) && all.Contains(p.Item1) && all.Contains(p.Item2)).ToList()) report(p.Item1, p.Item2, "Exit");
			touching = now;
		}

		static void report(Collider2D a, Collider2D b, string phase)
		{
			bool trigger = a.isTrigger || b.isTrigger;
			send(a, b, trigger, phase);
			send(b, a, trigger, phase);
		}

		static void send(Collider2D to, Collider2D other, bool trigger, string phase)
		{
			object message = other;
			if (!trigger)
			{
				Rigidbody2D ob = other.body;
				message = new Collision2D { collider = other, gameObject = ob != null ? ob.gameObject : other.gameObject };
			}
			string name = (trigger ? "OnTrigger" : "OnCollision") + phase + "2D";
			to.gameObject.SendMessage(name, message);
			Rigidbody2D body = to.body;
			if (body != null && body.gameObject != to.gameObject) body.gameObject.SendMessage(name, message);
		}
	}
}
