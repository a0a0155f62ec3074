// Does the engine's part for the game's scripts: builds each scene in code as the scene would hold it,
// runs the stand-in's frames, plays the player's input and prints what the game does.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

int shots = 0, bricks = 0;
DroneControl drone = null;
GrapplingHook.Hooked += () => Console.WriteLine("hooked");
WinChecker.LevelComplete += () => Console.WriteLine("level complete");

Application.LoadLevel("Main Menu");
GameObject g = Make(0, 2);
g.AddComponent<Camera>();
g.SetActive(true);
g = Make();
g.AddComponent<MuteController>();
MainMenuController menu = g.AddComponent<MainMenuController>();
menu.ammoPrefab = FireBombPrefab();
menu.fadeInOutGroup = g.AddComponent<CanvasGroup>();
menu.fadeInOutGroup.alpha = 0;
menu.hoverTone = g.AddComponent<AudioSource>();
menu.clickTone = g.AddComponent<AudioSource>();
menu.lerpCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
menu.lerpDuration = 1;
g.SetActive(true);
Wall().SetActive(true);
Run(3);
menu.PlayHoverTone();
menu.RotateCamera("Level Select");
Run(1);
Console.WriteLine($"camera turned to level select, heading {Camera.main.transform.eulerAngles.y:0}");
menu.LoadLevel("Level 1");
Run(5);

// Level 1: the drone starts beside a fire bomb from its ammo spawner, before the wall.
g = Make(0, 2);
g.AddComponent<Rigidbody>();
g.AddComponent<Collider>();
g.AddComponent<ConfigurableJoint>();
drone = g.AddComponent<DroneControl>();
drone.thrustModRange = 0.5f;
drone.flipInterval = 0.3f;
drone.flipDuration = 1;
g.AddComponent<GrapplingHook>();
g.AddComponent<AudioSource>();
AudioController hum = g.AddComponent<AudioController>();
hum.hookedSound = g.AddComponent<AudioSource>();
hum.unhookedSound = g.AddComponent<AudioSource>();
hum.completeSound = g.AddComponent<AudioSource>();
g.SetActive(true);
GameObject cam = Make();
cam.AddComponent<Camera>();
g = Make();
cam.transform.parent = g.transform;
cam.transform.localPosition = new Vector3(0, 0, -10);
cam.SetActive(true);
FreelookCamera look = g.AddComponent<FreelookCamera>();
look.followTransform = drone.transform;
g.SetActive(true);
g = Make();
g.AddComponent<MuteController>();
UIController ui = g.AddComponent<UIController>();
ui.fadeInOutGroup = g.AddComponent<CanvasGroup>();
ui.completeText = g.AddComponent<Text>();
ui.nextLevelName = "Level 2";
g.SetActive(true);
g = Make(0, 2);
AmmoSpawner ammo = g.AddComponent<AmmoSpawner>();
ammo.ammoPrefab = FireBombPrefab();
ammo.radius = 0.4f;
ammo.numToSpawn = 1;
g.SetActive(true);
shots = 1; // the spawned piece is no shot
g = Wall();
g.AddComponent<WinChecker>();
g.SetActive(true);

Input.held.Add(KeyCode.LeftShift);
Run(1);
Input.held.Remove(KeyCode.LeftShift);
for (int tap = 0; tap < 4; tap++) {
	if (tap % 2 == 0)
		Input.held.Add(KeyCode.W);
	else
		Input.held.Remove(KeyCode.W);
	Run(0.04f);
}
Console.WriteLine("flipping");
Run(1.5f);

// The joint only holds the bomb here, so the drop is played: released with Fire, it leaves the
// drone's nose on a throw that meets the wall's bottom row half a second later.
Input.held.Add("Fire");
Run(0.02f);
Input.held.Remove("Fire");
Transform bomb = Object.FindObjectsOfType<FireBomb>()[0].transform;
bomb.position = drone.transform.position + Vector3.forward * 1.5f;
bomb.GetComponent<Rigidbody>().velocity = (new Vector3(0, 0.5f, 10) - bomb.position) * 2 + Vector3.up * 2.45f;
Console.WriteLine("fire bomb dropped");
Run(10);
if (Application.loadedLevelName != "Level 2") {
	Console.WriteLine("time limit passed");
	return 1;
}
return 0;

GameObject Make (float x = 0, float y = 0, float z = 0) {
	GameObject made = new GameObject();
	made.SetActive(false);
	made.transform.position = new Vector3(x, y, z);
	return made;
}

GameObject FireBombPrefab () {
	GameObject prefab = Make();
	prefab.AddComponent<Rigidbody>();
	prefab.AddComponent<Collider>().size = new Vector3(0.5f, 0.5f, 0.5f);
	FireBomb bomb = prefab.AddComponent<FireBomb>();
	bomb.fire = prefab.AddComponent<ParticleSystem>();
	bomb.minRelativeVelocity = 5;
	bomb.explosionRadius = 8;
	bomb.explosionForce = 3000;
	return prefab;
}

GameObject Wall () {
	GameObject brick = Make();
	brick.AddComponent<Rigidbody>().useGravity = false;
	brick.AddComponent<Collider>().size = new Vector3(2, 1, 1);
	GameObject wall = Make(0, 0, 10);
	WallSpawner spawner = wall.AddComponent<WallSpawner>();
	spawner.wallWidth = 5;
	spawner.wallHeight = 4;
	spawner.brickWidth = 2;
	spawner.brickHeight = 1;
	spawner.brickPrefab = brick;
	return wall;
}

void Run (float seconds) {
	string level = Application.loadedLevelName;
	for (int frame = 1; frame <= Math.Round(seconds / Time.deltaTime); frame++) {
		Engine.Frame();
		if (Application.loadedLevelName != level) {
			Console.WriteLine($"loaded {Application.loadedLevelName}");
			return;
		}
		int fired = Object.FindObjectsOfType<FireBomb>().Length;
		if (fired > shots)
			Console.WriteLine($"shots fired: {fired - shots}");
		shots = fired;
		if (Math.Round(Time.time / Time.deltaTime) % 50 != 0)
			continue;
		if (drone)
			Console.WriteLine($"{Time.time:0}s: drone height {drone.transform.position.y:0.0}");
		int standing = Object.FindObjectsOfType<Collider>().Count(c => !c.GetComponent<FireBomb>() && Mathf.Abs(c.transform.position.z - 10) < 1);
		if (standing != bricks)
			Console.WriteLine($"{Time.time:0}s: bricks left {standing}");
		bricks = standing;
	}
}
