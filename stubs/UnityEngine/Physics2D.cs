// Stand-in for the Unity engine: plain 2D physics with axis-aligned boxes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public enum ForceMode2D { Impulse }

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float gravityScale = 1;
		bool kinematic;

		// A body made kinematic stops where it is.
		public bool isKinematic {
			get { return kinematic; }
			set {
				if (value) velocity = Vector2.zero;
				kinematic = value;
			}
		}

		/// <summary>
		/// The force is added straight to velocity, as if the mass were 1, while Unity divides an
		/// impulse by the body's mass.
		/// </summary>
		public void AddForce(Vector2 force, ForceMode2D mode) {
			if (!kinematic) velocity = new Vector2(velocity.x + force.x, velocity.y + force.y);
		}
	}

	/// <summary>
	/// Every collider here is an axis-aligned box sized by its transform's scale, unlike Unity,
	/// where Collider2D is the abstract base of shapes that have their own size.
	/// </summary>
	public class Collider2D : Component {
		public bool isTrigger;

		internal Vector2 Corner(float side) {
			Vector3 p = transform.position, s = transform.localScale;
			return new Vector2(p.x + side * Math.Abs(s.x) / 2, p.y + side * Math.Abs(s.y) / 2);
		}
	}

	public class Collision2D {
		public Collider2D collider;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public struct RaycastHit2D {
		public Collider2D collider;
		public Transform transform { get { return collider?.transform; } }
	}

	public static class Physics2D {
		static HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();
		static Dictionary<(Collider2D, Collider2D), bool> contacts = new Dictionary<(Collider2D, Collider2D), bool>();

		public static RaycastHit2D Linecast(Vector2 start, Vector2 end) { return LinecastAll(start, end).FirstOrDefault(); }

		public static RaycastHit2D[] LinecastAll(Vector2 start, Vector2 end) {
			return Colliders().Select(c => (c, at: Entry(c, start, end))).Where(h => h.at >= 0).OrderBy(h => h.at)
				.Select(h => new RaycastHit2D { collider = h.c }).ToArray();
		}

		public static void IgnoreCollision(Collider2D collider1, Collider2D collider2, bool ignore = true) {
			if (ignore) {
				ignored.Add((collider1, collider2));
				ignored.Add((collider2, collider1));
			}
			else {
				ignored.Remove((collider1, collider2));
				ignored.Remove((collider2, collider1));
			}
		}

		internal static void Simulate(float dt) {
			List<Collider2D> all = Colliders().ToList();
			// Bodies with a parent are not moved here, while Unity simulates a Rigidbody2D
			// wherever it sits in the hierarchy.
			foreach (Rigidbody2D body in Application.scene.Select(g => g.GetComponent<Rigidbody2D>()).Where(b => b != null && b.transform.parent == null)) {
				if (!body.isKinematic) body.velocity.y -= 9.81f * body.gravityScale * dt;
				Vector3 p = body.transform.position;
				body.transform.position = new Vector3(p.x + body.velocity.x * dt, p.y + body.velocity.y * dt, p.z);
				Collider2D own = body.GetComponent<Collider2D>();
				if (body.isKinematic || own == null || own.isTrigger) continue;
				foreach (Collider2D c in all) {
					if (!c.isTrigger && (c.GetComponent<Rigidbody2D>()?.isKinematic ?? true) && !ignored.Contains((own, c))) PushOut(body, own, c, dt);
				}
			}
			Dictionary<(Collider2D, Collider2D), bool> now = new Dictionary<(Collider2D, Collider2D), bool>();
			for (int i = 0; i < all.Count; i++) {
				for (int j = i + 1; j < all.Count; j++) {
					Collider2D a = all[i], b = all[j];
					bool bodies = a.GetComponent<Rigidbody2D>() != null || b.GetComponent<Rigidbody2D>() != null;
					if (bodies && Overlap(a, b, 0) >= -0.001f && Overlap(a, b, 1) >= -0.001f && !ignored.Contains((a, b))) now[(a, b)] = a.isTrigger || b.isTrigger;
				}
			}
			foreach (var pair in contacts) {
				if (!now.TryGetValue(pair.Key, out bool trigger) || trigger != pair.Value) Send(pair.Key, pair.Value, "Exit");
			}
			foreach (var pair in now) {
				Send(pair.Key, pair.Value, contacts.TryGetValue(pair.Key, out bool trigger) && trigger == pair.Value ? "Stay" : "Enter");
			}
			contacts = now;
		}

		static IEnumerable<Collider2D> Colliders() {
			return Application.scene.SelectMany(g => g.components.OfType<Collider2D>());
		}

		// How far two boxes overlap along x (axis 0) or y (axis 1); below 0 they are apart.
		static float Overlap(Collider2D a, Collider2D b, int axis) {
			Vector2 a0 = a.Corner(-1), a1 = a.Corner(1), b0 = b.Corner(-1), b1 = b.Corner(1);
			return axis == 0 ? Math.Min(a1.x, b1.x) - Math.Max(a0.x, b0.x) : Math.Min(a1.y, b1.y) - Math.Max(a0.y, b0.y);
		}

		static void PushOut(Rigidbody2D body, Collider2D own, Collider2D solid, float dt) {
			float dx = Overlap(own, solid, 0), dy = Overlap(own, solid, 1);
			if (dx <= 0 || dy <= 0) return;
			Vector3 p = body.transform.position, q = solid.transform.position;
			if (dx < dy) {
				p.x += p.x < q.x ? -dx : dx;
				body.velocity.x = 0;
			}
			else if (p.y < q.y) {
				p.y -= dy;
				body.velocity.y = 0;
			}
			else {
				p.y += dy;
				body.velocity.y = 0;
				float slow = 0.4f * 9.81f * dt, vx = body.velocity.x;
				body.velocity.x = Math.Abs(vx) <= slow ? 0 : vx - Math.Sign(vx) * slow;
			}
			body.transform.position = p;
		}

		static void Send((Collider2D a, Collider2D b) pair, bool trigger, string kind) {
			if (!Application.scene.Contains(pair.a.gameObject) || !Application.scene.Contains(pair.b.gameObject)) return;
			string message = "On" + (trigger ? "Trigger" : "Collision") + kind + "2D";
			pair.a.gameObject.Send(message, trigger ? pair.b : new Collision2D { collider = pair.b });
			pair.b.gameObject.Send(message, trigger ? pair.a : new Collision2D { collider = pair.a });
		}

		// Where along the segment it first meets the box (0 to 1), or -1 when it misses.
		static float Entry(Collider2D c, Vector2 start, Vector2 end) {
			float from = 0, to = 1;
			Vector2 min = c.Corner(-1), max = c.Corner(1);
			bool hit = Slab(start.x, end.x - start.x, min.x, max.x, ref from, ref to) && Slab(start.y, end.y - start.y, min.y, max.y, ref from, ref to);
			return hit ? from : -1;
		}

		static bool Slab(float start, float d, float min, float max, ref float from, ref float to) {
			if (d == 0) return start >= min && start <= max;
			float t0 = (min - start) / d, t1 = (max - start) / d;
			from = Math.Max(from, Math.Min(t0, t1));
			to = Math.Min(to, Math.Max(t0, t1));
			return from <= to;
		}
	}
}
