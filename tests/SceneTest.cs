using UnityEngine;
using Xunit;

// The stand-in's scene and the scripts' events are static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on an empty scene, nothing held, at time 0, unmuted, and keeps the saved mute.</summary>
public abstract class SceneTest : System.IDisposable {

	readonly int savedMute = PlayerPrefs.GetInt("muted", 0);

	protected SceneTest () {
		Reset();
	}

	public void Dispose () {
		Reset();
		PlayerPrefs.SetInt("muted", savedMute);
	}

	protected static void Reset () {
		Application.LoadLevel("Test");
		Input.axes.Clear();
		Input.held.Clear();
		Engine.Frame();
		Time.time = 0;
		MuteController.muted = false;
	}

	/// <summary>Inactive, so that its scripts' fields are set before their Awake, as a scene does.</summary>
	protected static GameObject Make (float x = 0, float y = 0, float z = 0) {
		GameObject g = new GameObject();
		g.SetActive(false);
		g.transform.position = new Vector3(x, y, z);
		return g;
	}

	protected static GameObject Body (float x = 0, float y = 0, float z = 0) {
		GameObject g = Make(x, y, z);
		g.AddComponent<Collider>();
		g.AddComponent<Rigidbody>().useGravity = false;
		g.SetActive(true);
		return g;
	}

	protected static void Run (float seconds) {
		for (int i = (int)System.Math.Round(seconds / Time.deltaTime); i > 0; i--)
			Engine.Frame();
	}

	protected static void Tap (KeyCode key) {
		Input.held.Add(key);
		Engine.Frame();
		Input.held.Remove(key);
		Engine.Frame();
	}

	protected static void Near (Vector3 expected, Vector3 actual) {
		Assert.True((expected - actual).magnitude < 0.01f, $"expected {expected}, was {actual}");
	}
}
