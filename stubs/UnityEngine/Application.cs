// Stand-in for the Unity engine: the scene, its frame loop, level loading, time and input.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public static class Application {
		public static int loadedLevel;
		public static List<GameObject> scene = new List<GameObject>();
		internal static float now;
		internal static List<(GameObject obj, float due)> destroys = new List<(GameObject, float)>();
		static List<(MonoBehaviour owner, IEnumerator routine, float due)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
		static int next = -1;

		public static void LoadLevel(int index) { next = index; }

		// Advances one frame with these keys held; true when a level was loaded at its end.
		public static bool Frame(params KeyCode[] held) {
			now += Time.deltaTime;
			Input.Hold(held);
			Physics2D.Simulate(Time.deltaTime);
			foreach (MonoBehaviour b in scene.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>().ToList())) {
				if (!b.enabled) continue;
				if (!b.started) {
					b.started = true;
					b.Call("Start");
				}
				b.Call("Update");
			}
			foreach (var r in routines.ToList()) {
				if (!scene.Contains(r.owner.gameObject)) routines.Remove(r);
				else if (r.due <= now) {
					routines.Remove(r);
					Resume(r.owner, r.routine);
				}
			}
			foreach (var d in destroys.Where(d => d.due <= now).ToList()) {
				destroys.Remove(d);
				Remove(d.obj);
			}
			if (next < 0) return false;
			foreach (GameObject g in scene.ToList()) {
				if (!Kept(g.transform)) scene.Remove(g);
			}
			loadedLevel = next;
			next = -1;
			return true;
		}

		internal static void Resume(MonoBehaviour owner, IEnumerator routine) {
			if (routine.MoveNext()) routines.Add((owner, routine, now + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}

		static void Remove(GameObject obj) {
			scene.Remove(obj);
			foreach (Transform child in obj.transform.children) Remove(child.gameObject);
		}

		static bool Kept(Transform t) {
			return t != null && (t.gameObject.kept || Kept(t.parent));
		}
	}

	public static class Time {
		/// <summary>
		/// Every frame lasts a fixed 0.02 seconds in this stub, unlike Unity, where deltaTime is
		/// the measured length of the last frame.
		/// </summary>
		public static float deltaTime { get { return 0.02f; } }
	}

	/// <summary>
	/// Only four keys exist in this stub; Unity's KeyCode has many more.
	/// </summary>
	public enum KeyCode { A, D, W, Space }

	public static class Input {
		static HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();

		internal static void Hold(KeyCode[] keys) {
			before = held;
			held = new HashSet<KeyCode>(keys);
		}

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return held.Contains(key) && !before.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return before.Contains(key) && !held.Contains(key); }
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Random {
		static System.Random random = new System.Random();
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	public static class Mathf {
		public static float Abs(float f) { return System.Math.Abs(f); }
	}

	public static class Debug {
		/// <summary>
		/// Draws nothing in this stub, while Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public struct Color {
		public float r, g, b, a;
		public static readonly Color red = new Color { r = 1, a = 1 };
	}

	public struct Quaternion {
		public float x, y, z, w;
		public static readonly Quaternion identity = new Quaternion { w = 1 };
	}

	public struct LayerMask {
		public int value;
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
	}
}
