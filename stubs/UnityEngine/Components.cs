// Stand-in for the Unity engine (UnityEngine), not Unity itself: the assets, GUI, animation and
// physics components that the game's scripts use. Nothing is drawn; what a player would see or
// hear is printed.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Texture2D : Object { }
	public class AudioClip : Object { }
	public class AnimationClip : Object { }

	public class GUIText : Component {
		public string text;
	}

	/// <summary>pixelInset is the button's rectangle on the screen.</summary>
	public class GUITexture : Component {
		public Texture2D texture;
		public Rect pixelInset;

		public bool HitTest(Vector3 screenPosition) => pixelInset.Contains(screenPosition);
	}

	public enum WrapMode { Default, Once, Loop }
	public enum PlayMode { StopSameLayer, StopAll }

	public class AnimationState {
		public float speed = 1;
		public WrapMode wrapMode;
	}

	public class Animation : Component {
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		/// <summary>Not Unity's: the clip last started, for the start's `show`.</summary>
		public string playing;

		public AnimationState this[string name] => states.GetValueOrDefault(name);

		public void AddClip(AnimationClip clip, string newName) {
			states[newName] = new AnimationState();
		}

		public bool Play(string animation) {
			if (this[animation] == null) {
				Console.WriteLine(name + " has no animation " + animation);
				return false;
			}
			playing = animation;
			Console.WriteLine(name + " plays " + animation);
			return true;
		}

		public void CrossFade(string animation, float fadeLength = 0.3f, PlayMode mode = PlayMode.StopSameLayer) {
			Play(animation);
		}
	}

	/// <summary>A sphere of radius around its object's position.</summary>
	public class Collider : Component {
		public bool enabled = true;
		public float radius = 0.5f;
	}

	public class Rigidbody : Component { }

	public class Collision {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
	}

	public struct RaycastHit {
		public Vector3 point;
		public Collider collider;
	}

	public static class Physics {
		/// <summary>The nearest enabled sphere collider of an active object along the ray.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) {
			hitInfo = new RaycastHit();
			float nearest = float.MaxValue;
			Vector3 ray = direction.normalized;
			foreach (GameObject g in Host.scene) {
				Collider c = g.collider;
				if (!g.activeInHierarchy || !c || !c.enabled) continue;
				Vector3 toCentre = g.transform.position - origin;
				float along = Vector3.Dot(toCentre, ray), miss = Vector3.Dot(toCentre, toCentre) - along * along;
				if (along < 0 || miss > c.radius * c.radius) continue;
				float distance = along - Mathf.Sqrt(c.radius * c.radius - miss);
				if (distance < nearest) {
					nearest = distance;
					hitInfo.point = origin + ray * distance;
					hitInfo.collider = c;
				}
			}
			return hitInfo.collider;
		}
	}
}
