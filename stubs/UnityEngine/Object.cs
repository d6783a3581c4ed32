// Stand-in for the Unity engine: objects, components, behaviours and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }

		/// <summary>
		/// Only a whole GameObject can be destroyed in this stub, because a component fails the
		/// cast, unlike Unity, where destroying a component removes just that component.
		/// </summary>
		public static void Destroy(Object obj, float t = 0) {
			Application.destroys.Add(((GameObject)obj, Application.now + t));
		}

		/// <summary>
		/// The rotation argument is ignored in this stub, while Unity applies it to the copy.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = ((GameObject)original).Copy();
			copy.transform.position = position;
			return copy;
		}

		public static T FindObjectOfType<T>() {
			return Application.scene.Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
		}

		public static void DontDestroyOnLoad(Object target) {
			((GameObject)target).kept = true;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		internal bool kept;
		internal List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			AddComponent<Transform>();
			Application.scene.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }

		public bool CompareTag(string tag) { return this.tag == tag; }

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public T GetComponentInChildren<T>() {
			T found = GetComponent<T>();
			foreach (Transform child in transform.children) {
				if (found == null) found = child.gameObject.GetComponentInChildren<T>();
			}
			return found;
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			(c as MonoBehaviour)?.Call("Awake");
			return c;
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			return Application.scene.FirstOrDefault(g => g.tag == tag);
		}

		internal void Send(string message, object arg) {
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) b.Call(message, arg);
		}

		internal GameObject Copy() {
			GameObject copy = new GameObject(name);
			copy.tag = tag;
			copy.transform.localScale = transform.localScale;
			foreach (Component c in components.Skip(1)) copy.components.Add(c.CopyTo(copy));
			foreach (Transform child in transform.children) {
				Transform t = child.gameObject.Copy().transform;
				t.SetParent(copy.transform);
				t.local = child.local;
			}
			copy.Send("Awake", null);
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public bool CompareTag(string tag) { return gameObject.CompareTag(tag); }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }

		internal Component CopyTo(GameObject owner) {
			Component c = (Component)MemberwiseClone();
			c.gameObject = owner;
			if (c is MonoBehaviour b) b.started = false;
			return c;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public void StartCoroutine(IEnumerator routine) { Application.Resume(this, routine); }

		public static void print(object message) { Console.Error.WriteLine(message); }

		internal void Call(string message, object arg = null) {
			MethodInfo m = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			m?.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { arg });
		}
	}

	public class Transform : Component {
		public Vector3 localScale = new Vector3(1, 1, 1);
		internal Vector3 local;
		internal Transform up;
		internal List<Transform> children = new List<Transform>();

		/// <summary>
		/// World position here uses only the parent's position and x and y scale, with no rotation,
		/// while Unity applies the parent's full transform.
		/// </summary>
		public Vector3 position {
			get {
				if (up == null) return local;
				Vector3 p = up.position, s = up.localScale;
				return new Vector3(p.x + local.x * s.x, p.y + local.y * s.y, p.z + local.z);
			}
			set {
				if (up == null) { local = value; return; }
				Vector3 p = up.position, s = up.localScale;
				local = new Vector3((value.x - p.x) / s.x, (value.y - p.y) / s.y, value.z - p.z);
			}
		}

		public Transform parent { get { return up; } set { SetParent(value); } }

		public void SetParent(Transform parent) {
			Vector3 at = position;
			up?.children.Remove(this);
			up = parent;
			parent?.children.Add(this);
			position = at;
		}

		public Transform GetChild(int index) { return children[index]; }
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60;
	}

	public class SpriteRenderer : Behaviour { }

	public class Canvas : Behaviour { }
}
