// Stand-in for the Unity engine (UnityEngine), not Unity itself: objects, components and messages,
// with only the members that src/, the other stand-ins and the start call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }
		internal bool destroyed;

		public static implicit operator bool(Object o) => o != null && !o.destroyed;

		public static Object Instantiate(Object original) => Instantiate(original, Vector3.zero, Quaternion.identity);

		/// <summary>Only placeholders from Resources are instantiated, so the copy is a bare object.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject clone = new GameObject(original.name + "(Clone)");
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			Console.WriteLine("instantiated " + clone.name + " at " + position);
			return clone;
		}

		public static void Destroy(Object o) {
			// Destroys at once, removing the object from the scene immediately, whereas Unity
			// delays destruction until after the current Update loop.
			o.destroyed = true;
			if (o is GameObject go) {
				Host.scene.Remove(go);
				foreach (Component c in go.components) c.destroyed = true;
				foreach (Transform child in go.transform.children) Destroy(child.gameObject);
			} else {
				((Component)o).gameObject.components.Remove((Component)o);
			}
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf = true;
		public readonly Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Host.scene.Add(this);
		}

		public GameObject gameObject => this;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public Animation animation => GetComponent<Animation>();
		public Collider collider => GetComponent<Collider>();
		public GUIText guiText => GetComponent<GUIText>();
		public GUITexture guiTexture => GetComponent<GUITexture>();

		public static GameObject Find(string name) => Host.scene.Find(g => g.name == name && g.activeInHierarchy);
		public static GameObject FindWithTag(string tag) => Host.scene.Find(g => g.tag == tag && g.activeInHierarchy);

		public void SetActive(bool value) {
			activeSelf = value;
		}

		public void SetActiveRecursively(bool state) {
			activeSelf = state;
			foreach (Transform child in transform.children) child.gameObject.SetActiveRecursively(state);
		}

		public T AddComponent<T>() where T : Component, new() {
			// Awake is not called here but by Host at the next frame, whereas Unity calls it
			// during AddComponent on an active object.
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();

		/// <summary>
		/// Searches inactive children too, unlike Unity's GetComponentInChildren, which skips
		/// inactive objects by default.
		/// </summary>
		public T GetComponentInChildren<T>() where T : Component {
			T found = GetComponent<T>();
			foreach (Transform child in transform.children) found = found ?? child.gameObject.GetComponentInChildren<T>();
			return found;
		}

		/// <summary>Calls the method of that name, private ones too, on each component; inactive objects get nothing.</summary>
		public void SendMessage(string methodName, object value = null) {
			bool received = false;
			if (activeInHierarchy) foreach (Component c in components.ToArray()) received |= c.Call(methodName, value);
			if (!received) Console.WriteLine("SendMessage " + methodName + " has no receiver on " + name);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Transform transform => gameObject.transform;
		public GUITexture guiTexture => gameObject.guiTexture;

		internal bool Call(string methodName, object value) {
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null) return false;
			object[] args = method.GetParameters().Length == 0 ? null : new[] { value };
			object result = method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
			if (result is IEnumerator routine) Host.Resume(this as MonoBehaviour, routine);
			return true;
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent {
			get => parentTransform;
			// Unlike Unity, children do not move with their parent, and assigning null throws
			// instead of unparenting.
			set { parentTransform = value; value.children.Add(this); }
		}
		public Vector3 forward => rotation * Vector3.forward;

		/// <summary>Moves in the object's own space, along its facing.</summary>
		public void Translate(float x, float y, float z) {
			position += rotation * new Vector3(x, y, z);
		}
	}

	public class MonoBehaviour : Component {
		internal bool awoken, started;

		public void StartCoroutine(string methodName) {
			Call(methodName, null);
		}

		public void StartCoroutine(IEnumerator routine) {
			Host.Resume(this, routine);
		}
	}
}
