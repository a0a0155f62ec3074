// Stand-in for the Unity engine, not the engine: input, sound, cameras, UI, settings and level loading.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {

	public enum KeyCode { None, W, S, A, D, M, LeftShift, RightShift, LeftControl, RightControl }

	/// <summary>The axes by name, and what is held: KeyCodes, button names and mouse button numbers.</summary>
	public static class Input {

		public static readonly Dictionary<string, float> axes = new();
		public static readonly HashSet<object> held = new();
		// What was held at the end of the last frame.
		internal static HashSet<object> before = new();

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
			return File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new();
		}

		public static int GetInt (string key, int defaultValue) => Load().TryGetValue(key, out string v) ? int.Parse(v) : defaultValue;

		public static void SetInt (string key, int value) {
			Dictionary<string, string> prefs = Load();
			prefs[key] = value.ToString();
			File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
		}
	}

	/// <summary>Loading a level empties the scene and names the level; the program builds it.</summary>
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
