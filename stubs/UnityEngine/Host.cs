// Stand-in for the Unity engine's player loop, not Unity's API: it holds the scene, loads scenes
// through the builder that the start registers, and runs a frame as Unity would: Awake, Start,
// collisions, Update, coroutines, then a scene load asked for during the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public static class Host {
		public static List<GameObject> scene = new List<GameObject>();
		public static Action<int> BuildScene;
		static List<(MonoBehaviour owner, IEnumerator routine, float wake)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		/// <summary>Empties the scene, builds scene level and wakes its active objects.</summary>
		public static void Load(int level) {
			scene.Clear();
			routines.Clear();
			touching.Clear();
			Application.loadedLevel = level;
			Console.WriteLine("scene " + level + " loaded");
			BuildScene(level);
			Awaken();
		}

		public static void Frame(float seconds) {
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Awaken();
			foreach (MonoBehaviour b in Behaviours().Where(b => !b.started)) {
				b.started = true;
				b.Call("Start", null);
			}
			Collide();
			foreach (MonoBehaviour b in Behaviours()) {
				if (b && b.gameObject.activeInHierarchy) b.Call("Update", null);
			}
			foreach (var r in routines.ToArray()) {
				if (Time.time < r.wake) continue;
				routines.Remove(r);
				if (r.owner && r.owner.gameObject.activeInHierarchy) Resume(r.owner, r.routine);
			}
			if (Application.levelToLoad is int level) {
				Application.levelToLoad = null;
				Load(level);
			}
		}

		/// <summary>Runs routine to its next yield; WaitForSeconds counts in scaled time.</summary>
		internal static void Resume(MonoBehaviour owner, IEnumerator routine) {
			if (routine.MoveNext()) routines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}

		static List<MonoBehaviour> Behaviours() =>
			scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

		static void Awaken() {
			foreach (MonoBehaviour b in Behaviours().Where(b => !b.awoken)) {
				b.awoken = true;
				b.Call("Awake", null);
			}
		}

		/// <summary>OnCollisionEnter, once, when two enabled spheres begin to touch and one has a Rigidbody.</summary>
		static void Collide() {
			List<Collider> colliders = scene.Where(g => g.activeInHierarchy && g.collider).Select(g => g.collider).ToList();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider a = colliders[i], b = colliders[j];
					if (!a.enabled || !b.enabled || !(a.gameObject.GetComponent<Rigidbody>() || b.gameObject.GetComponent<Rigidbody>())) continue;
					if (Vector3.Distance(a.transform.position, b.transform.position) > a.radius + b.radius) continue;
					now.Add((a, b));
					if (touching.Contains((a, b))) continue;
					foreach (MonoBehaviour m in a.gameObject.GetComponents<MonoBehaviour>()) m.Call("OnCollisionEnter", new Collision { gameObject = b.gameObject });
					foreach (MonoBehaviour m in b.gameObject.GetComponents<MonoBehaviour>()) m.Call("OnCollisionEnter", new Collision { gameObject = a.gameObject });
				}
			}
			touching = now;
		}
	}
}
