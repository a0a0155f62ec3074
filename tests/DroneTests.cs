using UnityEngine;
using Xunit;

public class DroneTests : SceneTest {

	static DroneControl Drone () {
		GameObject g = Body();
		g.AddComponent<ConfigurableJoint>();
		DroneControl drone = g.AddComponent<DroneControl>();
		drone.thrustModRange = 0.5f;
		drone.maxBank = 30;
		drone.yawRate = 2;
		drone.flipInterval = 0.3f;
		drone.flipDuration = 0.8f;
		return drone;
	}

	[Fact]
	public void ShiftControlAndTheAxesSteerTheDrone () {
		DroneControl drone = Drone();
		Rigidbody body = drone.GetComponent<Rigidbody>();
		foreach ((KeyCode key, float mod) in new[] { (KeyCode.None, 1f), (KeyCode.LeftShift, 1.5f), (KeyCode.RightControl, 0.5f) }) {
			body.velocity = Vector3.zero;
			Input.held.Add(key);
			Engine.Frame();
			Input.held.Remove(key);
			Near(Vector3.up * (9.8f * mod * Time.deltaTime), body.velocity);
		}
		Input.axes["Roll"] = 1;
		Engine.Frame();
		Near(new Vector3(-0.5f, 0.866f, 0), drone.transform.up);
		Input.axes["Roll"] = 0;
		Input.axes["Pitch"] = 1;
		Engine.Frame();
		Near(new Vector3(0, 0.866f, -0.5f), drone.transform.up);
		Input.axes["Pitch"] = 0;
		Input.axes["Yaw"] = 1;
		Engine.Frame();
		Assert.Equal(358, drone.transform.eulerAngles.y, 2);
	}

	[Fact]
	public void QuickDoubleTapOfWFlipsAboutTheLeftAxisAndSlowOneDoesNot () {
		DroneControl drone = Drone();
		Tap(KeyCode.W);
		Tap(KeyCode.W);
		Run(0.2f);
		Near(Vector3.up, drone.transform.forward);
		Run(0.7f);
		Near(Vector3.up, drone.transform.up);
		Rigidbody body = drone.GetComponent<Rigidbody>();
		body.velocity = Vector3.zero;
		Engine.Frame();
		Assert.True(body.velocity.y > 0);

		Tap(KeyCode.W);
		Run(0.4f);
		Tap(KeyCode.W);
		Run(0.2f);
		Near(Vector3.forward, drone.transform.forward);
	}

	[Fact]
	public void HookJoinsTouchedBodiesAndFireReleasesEach () {
		int hooked = 0, unhooked = 0;
		GrapplingHook.HookEventHandler onHooked = () => hooked++, onUnhooked = () => unhooked++;
		GrapplingHook.Hooked += onHooked;
		GrapplingHook.Unhooked += onUnhooked;
		GameObject hook = Body(), a = Body(0.8f), b = Body(-0.8f), still = Make(0, 0.8f);
		hook.AddComponent<GrapplingHook>();
		still.AddComponent<Collider>();
		still.SetActive(true);
		Engine.Frame();
		Assert.Equal(2, hooked);
		Assert.Same(hook.GetComponent<Rigidbody>(), a.GetComponent<FixedJoint>().connectedBody);
		Assert.Null(still.GetComponent<FixedJoint>());
		Input.held.Add("Fire");
		Run(0.1f);
		Assert.Equal(2, unhooked);
		Assert.Null(a.GetComponent<FixedJoint>());
		Assert.Null(b.GetComponent<FixedJoint>());
		GrapplingHook.Hooked -= onHooked;
		GrapplingHook.Unhooked -= onUnhooked;
	}

	static FireBomb Bomb (float x, float z, float speed) {
		GameObject g = Body(x, 0, z);
		FireBomb bomb = g.AddComponent<FireBomb>();
		bomb.fire = g.AddComponent<ParticleSystem>();
		bomb.minRelativeVelocity = 5;
		bomb.explosionRadius = 3;
		bomb.explosionForce = 100;
		g.GetComponent<Rigidbody>().velocity = Vector3.forward * speed;
		return bomb;
	}

	[Fact]
	public void FastHitExplodesOncePushingBodiesInRadiusAndSlowTouchDoesNothing () {
		GameObject near = Body(), beyond = Body(0, 0, 2.5f), touched = Body(10);
		FireBomb fast = Bomb(0, -1.1f, 10), slow = Bomb(10, -1.01f, 1);
		Engine.Frame();
		Assert.False(fast.fire.isPlaying);
		Assert.True(slow.fire.isPlaying);
		Engine.Frame();
		Vector3 pushed = near.GetComponent<Rigidbody>().velocity;
		Near(Vector3.forward * (100 * 0.7f * Time.deltaTime), pushed);
		Assert.Equal(Vector3.zero, beyond.GetComponent<Rigidbody>().velocity);
		Assert.Equal(Vector3.zero, touched.GetComponent<Rigidbody>().velocity);
		Run(0.3f);
		Assert.Equal(pushed, near.GetComponent<Rigidbody>().velocity);
		Assert.Equal(Vector3.zero, beyond.GetComponent<Rigidbody>().velocity);
	}

	[Fact]
	public void FreelookRigTurnsWithTheRightButtonZoomsWithinBoundsAndFollows () {
		GameObject target = Body(3, 4, 5), rig = Make(), cam = Make();
		cam.AddComponent<Camera>();
		cam.transform.parent = rig.transform;
		cam.transform.localPosition = new Vector3(0, 0, -10);
		cam.SetActive(true);
		FreelookCamera look = rig.AddComponent<FreelookCamera>();
		look.rotationSpeed = 100;
		look.zoomSpeed = 50;
		look.followTransform = target.transform;
		rig.SetActive(true);
		Input.axes["Mouse X"] = 1;
		Engine.Frame();
		Assert.Equal(0, rig.transform.eulerAngles.y, 3);
		Input.held.Add(1);
		Engine.Frame();
		Assert.Equal(2, rig.transform.eulerAngles.y, 3);
		Input.held.Clear();
		foreach ((float scroll, float z) in new[] { (1f, -9f), (100f, -5f), (-1000f, -150f) }) {
			Input.axes["Mouse ScrollWheel"] = scroll;
			Engine.Frame();
			Assert.Equal(z, cam.transform.localPosition.z, 3);
		}
		Near(target.transform.position, rig.transform.position);
		Near(target.transform.position + rig.transform.rotation * new Vector3(0, 0, -150), cam.transform.position);
	}
}
