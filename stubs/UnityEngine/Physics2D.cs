// Stand-in for the Unity engine: 2D physics.
namespace UnityEngine {
	public enum ForceMode2D { Impulse }

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public bool isKinematic;

		public void AddForce(Vector2 force, ForceMode2D mode) { }
	}

	public class Collider2D : Component {
		public bool isTrigger;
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
		public static RaycastHit2D Linecast(Vector2 start, Vector2 end) { return new RaycastHit2D(); }
		public static RaycastHit2D[] LinecastAll(Vector2 start, Vector2 end) { return new RaycastHit2D[0]; }
		public static void IgnoreCollision(Collider2D collider1, Collider2D collider2, bool ignore = true) { }
		internal static void Simulate(float dt) { }
	}
}
