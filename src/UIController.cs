/*
 * Runs the in-level overlay. On start it fades the screen in and raises ScreenWillFade before
 * every fade. When WinChecker.LevelComplete fires, it darkens completeText from white to black
 * over about a second and waits another second. It then fades to opaque and loads nextLevelName.
 * BackToMenu fades out and loads "Main Menu".
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UIController : MonoBehaviour {

	public delegate void ScreenWillFadeHandler (float targetAlpha);
	public static event ScreenWillFadeHandler ScreenWillFade;

	// inspector controls
	public Text completeText;
	public CanvasGroup fadeInOutGroup;
	public string nextLevelName;

	void Start () {
		// With raycast blocking off, the fade overlay does not catch clicks meant for other UI.
		fadeInOutGroup.blocksRaycasts = false;
		fadeInOutGroup.interactable = false;
		StartCoroutine(FadeScreen(0));
	}

	void OnEnable () {
		// Subscribing here and unsubscribing in OnDisable stops a disabled controller from
		// reacting to the static event.
		WinChecker.LevelComplete += OnLevelComplete;
	}

	void OnDisable () {
		WinChecker.LevelComplete -= OnLevelComplete;
	}

	public void OnLevelComplete () {
		StartCoroutine(FadeInText());
	}

	public void BackToMenu () {
		StartCoroutine(WhiteOutAndLoadMenu());
	}

	IEnumerator WhiteOutAndLoadMenu (){
		yield return StartCoroutine(FadeScreen(1));
		
		Application.LoadLevel("Main Menu");
	}

	IEnumerator FadeInText () {
		float t = 0;
		while (t < 1){
			completeText.color = Color.Lerp(Color.white, Color.black, t);
			t += Time.deltaTime;
			yield return null;
		}
		completeText.color = Color.black;

		t = 0;
		while (t < 1) {
			t += Time.deltaTime;
			yield return null;
		}

		yield return StartCoroutine(FadeScreen(1));

		Application.LoadLevel(nextLevelName);
	}

	IEnumerator FadeScreen (float targetAlpha){
		// Listeners get the target alpha before the fade begins.
		if (ScreenWillFade != null){
			ScreenWillFade(targetAlpha);
		}

		float startAlpha = fadeInOutGroup.alpha;
		float t = 0;

		while (t < 1){
			fadeInOutGroup.alpha = Mathf.Lerp(startAlpha, targetAlpha, t);
			t += Time.deltaTime;
			yield return null;
		}
		fadeInOutGroup.alpha = targetAlpha;
	}
}
