/*
 * Runs the main menu: it plays tones unless MuteController.muted is set, turns the main camera
 * between menu faces, and fades a CanvasGroup to opaque before loading a level. Awake branches on
 * time since startup. After more than 10 seconds, the camera is turned to 180 and faded in from
 * opaque at once. Otherwise ClearWall waits 2 seconds. ClearWall fires three ammo copies from the
 * camera at 20 units per second along world forward.
 */
using UnityEngine;
using System.Collections;

public class MainMenuController : MonoBehaviour {

	// inspector controls
	public GameObject ammoPrefab;
	public CanvasGroup fadeInOutGroup;

	public AudioSource hoverTone;
	public AudioSource clickTone;
	public AnimationCurve lerpCurve;
	public float lerpDuration;

	Coroutine turn;

	void Awake () {
		if (Time.time > 10){
			Camera.main.transform.eulerAngles = new Vector3(0, 180, 0);
			
			fadeInOutGroup.alpha = 1;
			StartCoroutine(FadeScreen(0));

			ClearWall();
		}
		else {
			Invoke("ClearWall", 2f);
		}
	}

	void ClearWall () {
		GameObject ammo = Instantiate(ammoPrefab) as GameObject;
		ammo.transform.position = Camera.main.transform.position;
		ammo.GetComponent<Rigidbody>().velocity = Vector3.forward * 20f;

		ammo = Instantiate(ammoPrefab) as GameObject;
		// The side shots sit 2 units either side of the camera.
		ammo.transform.position = Camera.main.transform.position - Vector3.right * 2f;
		ammo.GetComponent<Rigidbody>().velocity = Vector3.forward * 20f;

		ammo = Instantiate(ammoPrefab) as GameObject;
		ammo.transform.position = Camera.main.transform.position + Vector3.right * 2f;
		ammo.GetComponent<Rigidbody>().velocity = Vector3.forward * 20f;
	}

	public void PlayHoverTone () {
		if (!MuteController.muted){
			hoverTone.Play();
		}
	}

	public void LoadLevel (string level) {
		if (!MuteController.muted){
			clickTone.Play();
		}

		StartCoroutine(WhiteOutAndLoadLevel(level));
	}

	IEnumerator WhiteOutAndLoadLevel (string level){
		yield return StartCoroutine(FadeScreen(1));
		
		Application.LoadLevel(level);
	}

	IEnumerator FadeScreen (float targetAlpha){
		float startAlpha = fadeInOutGroup.alpha;
		float t = 0;

		// This fade takes about one second, and the final assignment lands exactly on the target.
		while (t < 1){
			fadeInOutGroup.alpha = Mathf.Lerp(startAlpha, targetAlpha, t);
			t += Time.deltaTime;
			yield return null;
		}
		fadeInOutGroup.alpha = targetAlpha;
	}

	public void RotateCamera (string target) {
		if (!MuteController.muted){
			clickTone.Play();
		}

		// A new turn replaces one still in progress.
		if (turn != null){
			StopCoroutine(turn);
		}

		// A target string not listed here starts no turn, but the previous turn is still stopped.
		if (target == "Title") {
			turn = StartCoroutine(LerpCamera(Vector3.zero));
		}
		else if (target == "Level Select") {
			turn = StartCoroutine(LerpCamera(new Vector3(0, 179.9f, 0)));
		}
		else if (target == "Controls") {
			turn = StartCoroutine(LerpCamera(new Vector3(0, -90, 0)));
		}
		else if (target == "Credits") {
			turn = StartCoroutine(LerpCamera(new Vector3(270, 0, 0)));
		}
	}

	IEnumerator LerpCamera (Vector3 target){
		Transform cam = Camera.main.transform;

		Quaternion start = Quaternion.Euler(cam.eulerAngles);
		Quaternion goal = Quaternion.Euler(target);

		float t = 0;

		while (t < lerpDuration){
			// Progress t/lerpDuration is shaped by lerpCurve, and the loop ends by setting the
			// goal exactly.
			cam.rotation = Quaternion.Lerp(start, goal, lerpCurve.Evaluate(t/lerpDuration));
			t += Time.deltaTime;
			yield return null;
		}

		cam.rotation = goal;
	}
}
