/*
 * Keeps a global mute flag that other classes read. It is loaded from PlayerPrefs key "muted" on
 * enable, saved on disable, and toggled with M.
 */
using UnityEngine;

public class MuteController : MonoBehaviour {

	public static bool muted;

	void OnEnable () {
		int mutedInt = PlayerPrefs.GetInt("muted", 0);
		muted = mutedInt == 1;
	}

	void OnDisable () {
		int mutedInt = (muted)? 1 : 0;
		PlayerPrefs.SetInt("muted", mutedInt);
	}

	void Update () {
		if (Input.GetKeyDown(KeyCode.M)){
			muted = !muted;
		}
	}
}
