// Stand-in for the Unity engine (UnityEngine), not Unity itself: time, input, saved settings,
// scenes, resources and sound. Sounds are printed, not played.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public static class Time {
		/// <summary>deltaTime and time are scaled by timeScale.</summary>
		public static float deltaTime, time, timeScale = 1;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { None, Escape }

	public struct Touch {
		public TouchPhase phase;
		public Vector3 position;
	}

	/// <summary>The start sets touches and keyDown for the frames it runs.</summary>
	public static class Input {
		public static Touch[] touches = new Touch[0];
		public static KeyCode keyDown;
		public static int touchCount => touches.Length;

		public static bool GetKeyDown(KeyCode key) => key == keyDown;
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs {
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key) => values.GetValueOrDefault(key);

		public static void SetInt(string key, int value) {
			values[key] = value;
		}

		public static void DeleteAll() {
			values.Clear();
		}
	}

	public static class Application {
		public static int loadedLevel;
		/// <summary>Not Unity's: set by Quit, so the start can end.</summary>
		public static bool quit;
		internal static int? levelToLoad;

		/// <summary>Takes effect after the frame.</summary>
		public static void LoadLevel(int index) {
			levelToLoad = index;
		}

		public static void Quit() {
			quit = true;
			Console.WriteLine("the game quits");
		}
	}

	public static class Resources {
		/// <summary>The placeholders shipped in Resources/ beside the program; null for any other name.</summary>
		public static Object Load(string path) =>
			File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path)) ? new Object { name = path } : null;
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public static class AudioSource {
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) {
			Console.WriteLine("sound " + clip.name + " at " + position);
		}
	}

	public static class Screen {
		public static int sleepTimeout;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}
}
