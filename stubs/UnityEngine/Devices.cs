// Stand-in for the Unity engine, not the engine: the keyboard and mouse, sound, particles, cameras, the
// UI, saved settings and level loading, each plain, reading and keeping state that a program sets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {

	public enum KeyCode { None, W, S, A, D, M, LeftShift, RightShift, LeftControl, RightControl }

	/// <summary>
	/// The keyboard and mouse as a program sets them: axes by name, and what is held, KeyCodes, button
	/// names and mouse button numbers alike.
	/// </summary>
	public static class Input {

		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static readonly HashSet<object> held = new HashSet<object>();
		// What was held at the end of the last frame.
		internal static HashSet<object> before = new HashSet<object>();

		public static float GetAxis (string axisName) => axes.GetValueOrDefault(axisName);
		public static bool GetKey (KeyCode key) => held.Contains(key);
		public static bool GetKeyDown (KeyCode key) => held.Contains(key) && !before.Contains(key);
		public static bool GetButton (string buttonName) => held.Contains(buttonName);
		public static bool GetMouseButton (int button) => held.Contains(button);
	}

	public class AudioSource : Component {

		public float volume = 1, pitch = 1;
		public bool isPlaying;

		public void Play () {
			isPlaying = true;
		}
	}

	public class ParticleSystem : Component {

		public bool isPlaying = true;

		public void Stop () {
			isPlaying = false;
		}
	}

	public class Camera : Behaviour {
		public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled);
	}

	public class CanvasGroup : Component {
		public float alpha = 1;
		public bool blocksRaycasts = true, interactable = true;
	}

	/// <summary>Settings kept as key=value lines in a file beside the program.</summary>
	public static class PlayerPrefs {

		static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

		static Dictionary<string, string> Load () {
			return File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
		}

		public static int GetInt (string key, int defaultValue) => Load().TryGetValue(key, out string v) ? int.Parse(v) : defaultValue;

		public static void SetInt (string key, int value) {
			Dictionary<string, string> prefs = Load();
			prefs[key] = value.ToString();
			File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
		}
	}

	/// <summary>
	/// Scenes are not written: loading a level destroys every object of the scene and names the level,
	/// and the program that runs the frames builds it.
	/// </summary>
	public static class Application {

		public static string loadedLevelName;

		public static void LoadLevel (string name) {
			Engine.objects.ToList().ForEach(Object.Destroy);
			loadedLevelName = name;
		}
	}
}

namespace UnityEngine.UI {

	public class Text : Component {
		public Color color;
	}
}
