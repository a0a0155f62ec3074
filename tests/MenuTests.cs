/*
 * Checks the main menu controller: camera turns between screens, tones that respect muting, the
 * fade before a level loads, and the shot volley on first entry or on a return. Each test builds a
 * menu with Menu and advances time with Run.
 */
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest {

	/// <summary>
	/// Fields are set while the objects are inactive; the fade starts clear and the lerp curve is
	/// linear over 0.5 s.
	/// </summary>
	static MainMenuController Menu () {
		GameObject cam = Make(0, 1), shot = Make(), g = Make();
		cam.AddComponent<Camera>();
		cam.SetActive(true);
		shot.AddComponent<Rigidbody>().useGravity = false;
		MainMenuController menu = g.AddComponent<MainMenuController>();
		menu.ammoPrefab = shot;
		menu.fadeInOutGroup = g.AddComponent<CanvasGroup>();
		menu.fadeInOutGroup.alpha = 0;
		menu.hoverTone = g.AddComponent<AudioSource>();
		menu.clickTone = g.AddComponent<AudioSource>();
		menu.lerpCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
		menu.lerpDuration = 0.5f;
		g.SetActive(true);
		return menu;
	}

	[Fact]
	public void RotateCameraTurnsToEachScreenAndTonesPlayUnlessMuted () {
		MainMenuController menu = Menu();
		MuteController.muted = true;
		menu.PlayHoverTone();
		// Muted, neither the hover call nor this rotation may start a tone.
		menu.RotateCamera("Title");
		Assert.False(menu.hoverTone.isPlaying || menu.clickTone.isPlaying);
		Run(0.6f);
		MuteController.muted = false;
		menu.PlayHoverTone();
		Assert.True(menu.hoverTone.isPlaying);
		var screens = new[] { ("Level Select", -Vector3.forward), ("Controls", -Vector3.right), ("Credits", Vector3.up), ("Title", Vector3.forward) };
		foreach ((string screen, Vector3 facing) in screens) {
			menu.RotateCamera(screen);
			// At 0.2 s the camera is still mid-turn; by 0.6 s it has settled on the facing.
			Run(0.2f);
			Assert.True((Camera.main.transform.forward - facing).magnitude > 0.1f);
			Run(0.4f);
			Near(facing, Camera.main.transform.forward);
		}
		Assert.True(menu.clickTone.isPlaying);
	}

	[Fact]
	public void LoadLevelFadesToFullCoverThenLoads () {
		MainMenuController menu = Menu();
		menu.LoadLevel("Level 1");
		// The fade is partial at 0.9 s with the old level still loaded, and full with the new
		// level by 1.1 s.
		Run(0.9f);
		Assert.InRange(menu.fadeInOutGroup.alpha, 0.8f, 0.95f);
		Assert.Equal("Test", Application.loadedLevelName);
		Run(0.2f);
		Assert.Equal(1, menu.fadeInOutGroup.alpha);
		Assert.Equal("Level 1", Application.loadedLevelName);
	}

	[Fact]
	public void IntroShootsAfterTwoSecondsOrOnAReturnFacesLevelSelectFadesInAndShootsAtOnce () {
		Menu();
		Run(1.9f);
		Assert.Empty(Object.FindObjectsOfType<Rigidbody>());
		Run(0.2f);
		Rigidbody[] shots = Object.FindObjectsOfType<Rigidbody>();
		Assert.Equal(new float[] { 0, -2, 2 }, System.Array.ConvertAll(shots, s => s.transform.position.x));
		Assert.All(shots, s => Assert.Equal(Vector3.forward * 20, s.velocity));

		Reset();
		// Starting at time 11 rather than 0 must take the return path: Level Select facing (yaw
		// 180), full cover and three shots at once.
		Time.time = 11;
		MainMenuController menu = Menu();
		Assert.Equal(180, Camera.main.transform.eulerAngles.y, 2);
		Assert.Equal(1, menu.fadeInOutGroup.alpha);
		Assert.Equal(3, Object.FindObjectsOfType<Rigidbody>().Length);
		Run(1.1f);
		Assert.Equal(0, menu.fadeInOutGroup.alpha);
	}
}
