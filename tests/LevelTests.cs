using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : SceneTest {

	int completed;

	void Count () {
		completed++;
	}

	[Fact]
	public void WinCheckerCompletesOnceWhenItsRayMeetsNoBrick () {
		WinChecker.LevelComplete += Count;
		GameObject brick = Body(5);
		GameObject g = Make();
		WinChecker checker = g.AddComponent<WinChecker>();
		g.SetActive(true);
		Run(0.1f);
		Assert.Equal(0, completed);
		Object.Destroy(brick);
		Run(0.1f);
		Assert.Equal(1, completed);
		Assert.False(checker.enabled);
		WinChecker.LevelComplete -= Count;
	}

	[Fact]
	public void BallEnteringTheRimCompletesTheLevelButItsOwnRayDoesNot () {
		WinChecker.LevelComplete += Count;
		GameObject rim = Make();
		rim.AddComponent<Collider>().isTrigger = true;
		rim.AddComponent<BasketBallRim>();
		rim.SetActive(true);
		Body(0, 3).GetComponent<Rigidbody>().velocity = Vector3.up * -5;
		Run(0.3f);
		Assert.Equal(0, completed);
		Run(0.2f);
		Assert.Equal(1, completed);
		WinChecker.LevelComplete -= Count;
	}

	[Fact]
	public void MTogglesMuteWhichIsSavedOnDisableAndReadOnEnable () {
		PlayerPrefs.SetInt("muted", 0);
		GameObject g = Make();
		MuteController mute = g.AddComponent<MuteController>();
		g.SetActive(true);
		Tap(KeyCode.M);
		Assert.True(MuteController.muted);
		mute.enabled = false;
		Assert.Equal(1, PlayerPrefs.GetInt("muted", 0));
		MuteController.muted = false;
		mute.enabled = true;
		Assert.True(MuteController.muted);
	}

	[Fact]
	public void HumRisesWithTheAxesAndSoundsPlayOnlyUnmuted () {
		foreach (bool muted in new[] { true, false }) {
			Reset();
			MuteController.muted = muted;
			GameObject drone = Body(), load = Body(0.8f), checker = Make(0, 10);
			AudioSource hum = drone.AddComponent<AudioSource>();
			hum.volume = 0.5f;
			AudioController audio = drone.AddComponent<AudioController>();
			audio.hookedSound = drone.AddComponent<AudioSource>();
			audio.unhookedSound = drone.AddComponent<AudioSource>();
			audio.completeSound = drone.AddComponent<AudioSource>();
			drone.AddComponent<GrapplingHook>();
			checker.AddComponent<WinChecker>();
			checker.SetActive(true);
			Input.axes["Pitch"] = 1;
			Input.axes["Roll"] = -1;
			Input.axes["Yaw"] = 0.5f;
			Engine.Frame();
			Input.held.Add("Fire");
			Engine.Frame();
			Assert.Equal(muted ? 0 : 0.5f, hum.volume);
			Assert.Equal(muted ? 1 : 1.05f, hum.pitch, 3);
			Assert.All(new[] { audio.hookedSound, audio.unhookedSound, audio.completeSound }, s => Assert.Equal(!muted, s.isPlaying));
		}
	}

	static UIController Screen (string nextLevelName = null) {
		GameObject g = Make();
		UIController ui = g.AddComponent<UIController>();
		ui.fadeInOutGroup = g.AddComponent<CanvasGroup>();
		ui.completeText = g.AddComponent<Text>();
		ui.nextLevelName = nextLevelName;
		g.SetActive(true);
		return ui;
	}

	[Fact]
	public void ScreenAndHumFadeInAndOnCompletionTheTextDarkensThenTheNextLevelLoads () {
		UIController ui = Screen("Level 2");
		GameObject g = Make();
		AudioSource hum = g.AddComponent<AudioSource>();
		hum.volume = 0.5f;
		g.AddComponent<AudioController>().completeSound = g.AddComponent<AudioSource>();
		g.SetActive(true);
		Run(0.5f);
		Assert.InRange(hum.volume, 0.4f, 0.6f);
		Run(0.6f);
		Assert.Equal(0, ui.fadeInOutGroup.alpha);
		Assert.Equal(1, hum.volume);
		Assert.False(ui.fadeInOutGroup.blocksRaycasts || ui.fadeInOutGroup.interactable);
		Make(0, 10).AddComponent<WinChecker>().gameObject.SetActive(true);
		Run(0.5f);
		Assert.InRange(ui.completeText.color.r, 0.4f, 0.6f);
		Run(1.5f);
		Assert.Equal(Color.black, ui.completeText.color);
		Assert.Equal("Test", Application.loadedLevelName);
		Run(1.1f);
		Assert.Equal(1, ui.fadeInOutGroup.alpha);
		Assert.Equal("Level 2", Application.loadedLevelName);
	}

	[Fact]
	public void BackToMenuFadesOutAndLoadsTheMenu () {
		UIController ui = Screen();
		Run(1.1f);
		ui.BackToMenu();
		Run(0.5f);
		Assert.Equal("Test", Application.loadedLevelName);
		Run(0.6f);
		Assert.Equal(1, ui.fadeInOutGroup.alpha);
		Assert.Equal("Main Menu", Application.loadedLevelName);
	}
}
