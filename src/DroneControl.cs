/*
 * Flies a drone by setting a ConfigurableJoint's target rotation and pushing the rigidbody along
 * its own up axis. Update only watches for a double tap of W, S, A or D and arms a flip.
 * FixedUpdate then either plays that flip as one full turn, or reads the Yaw, Roll and Pitch axes
 * and the Shift and Control keys to set tilt and thrust. While the shared flipping flag is set, no
 * double taps, yaw or thrust are read.
 */
using UnityEngine;

public class DroneControl : MonoBehaviour {

	// public variables
	public float thrustModRange;
	public float massOfPayload;
	public float maxBank;
	public float yawRate;
	public float flipInterval;
	public float flipDuration;

	// private variables
	float hoverThrust;
	float targetHeading;
	KeyCode previousKey;
	float flipTimer;
	Vector3 flipDirection;
	Vector3 flipHeading;
	bool flipping;
	float flipProgressTracker;

	// cached references
	Transform trans;
	Rigidbody rbody;
	ConfigurableJoint joint;

	void Awake () {

		trans = GetComponent<Transform>();
		rbody = GetComponent<Rigidbody>();
		joint = GetComponent<ConfigurableJoint>();

		// This force balances gravity for the body plus its payload; e.g. mass 1 and payload 0.5
		// give 14.7.
		hoverThrust = (rbody.mass + massOfPayload) * 9.8f;
		targetHeading = 0;

		flipping = false;
		flipDirection = Vector3.zero;
	}

	void Update () {
		
		// detect flip input
		if (!flipping){

			// This is the time since the last W/A/S/D press, and it stands still during a flip.
			flipTimer += Time.deltaTime;

			// forward
			if (Input.GetKeyDown(KeyCode.W)){
				// A second W within flipInterval seconds of the last one starts a flip; resetting
				// previousKey to None means a third quick press starts a new count.
				if (previousKey == KeyCode.W && flipTimer <= flipInterval){
					previousKey = KeyCode.None;
					flipping = true;
					flipProgressTracker = 0;
					
					// The axis is flattened and normalized so a tilted drone still flips about a
					// horizontal axis.
					flipDirection = -trans.right;
					flipDirection.y = 0;
					flipDirection.Normalize();

					flipHeading = trans.forward;
					flipHeading.y = 0;
					flipHeading.Normalize();
				}
				else {
					previousKey = KeyCode.W;
				}
				flipTimer = 0;
			}
			// back
			else if (Input.GetKeyDown(KeyCode.S)){
				if (previousKey == KeyCode.S && flipTimer <= flipInterval){
					previousKey = KeyCode.None;
					flipping = true;
					flipProgressTracker = 0;
					
					flipDirection = trans.right;
					flipDirection.y = 0;
					flipDirection.Normalize();

					flipHeading = trans.forward;
					flipHeading.y = 0;
					flipHeading.Normalize();
				}
				else {
					previousKey = KeyCode.S;
				}
				flipTimer = 0;
			}
			// left
			else if (Input.GetKeyDown(KeyCode.A)){
				if (previousKey == KeyCode.A && flipTimer <= flipInterval){
					previousKey = KeyCode.None;
					flipping = true;
					flipProgressTracker = 0;
					
					flipHeading = trans.forward;
					flipHeading.y = 0;
					flipHeading.Normalize();

					// For A and D the axis is the flattened forward itself, negated for A.
					flipDirection = -flipHeading;
				}
				else {
					previousKey = KeyCode.A;
				}
				flipTimer = 0;
			}
			// right
			else if (Input.GetKeyDown(KeyCode.D)){
				if (previousKey == KeyCode.D && flipTimer <= flipInterval){
					previousKey = KeyCode.None;
					flipping = true;
					flipProgressTracker = 0;
					
					flipHeading = trans.forward;
					flipHeading.y = 0;
					flipHeading.Normalize();

					flipDirection = flipHeading;
				}
				else {
					previousKey = KeyCode.D;
				}
				flipTimer = 0;
			}
		}


	}
	
	void FixedUpdate () {
		if (flipping){
			// flipping
			float a = Mathf.Lerp(0, 360, flipProgressTracker/flipDuration);

			// Angle a runs from 0 to 360 as progress reaches flipDuration; e.g. with duration 0.5,
			// after 0.25 s it is 180, applied on top of the held heading.
			Quaternion r = Quaternion.Euler(new Vector3(0, targetHeading, 0));
			Quaternion f = Quaternion.AngleAxis(a, flipDirection);

			joint.targetRotation = r * f;
			flipProgressTracker += Time.deltaTime;

			if (flipProgressTracker >= flipDuration){
				flipping = false;
			}
		}
		else {
			// normal operation

			// get vector of forward projected onto the horizontal plane
			Vector3 horizontalForward = trans.forward;
			horizontalForward.y = 0;
			horizontalForward.Normalize();

			// grab target heading from user input
			targetHeading += (Input.GetAxis("Yaw") * -yawRate);
			// These loops keep the heading within 0 to 360: 365 becomes 5 and -10 becomes 350.
			while (targetHeading > 360)
				targetHeading -= 360;
			while (targetHeading < 0)
				targetHeading += 360;

			// build target rotation
			Quaternion heading = Quaternion.Euler(new Vector3(0, targetHeading, 0));

			Quaternion bankRoll = Quaternion.AngleAxis(Input.GetAxis("Roll") * maxBank, horizontalForward);

			// Pitch tilts about the horizontal axis across the drone.
			Vector3 pitchAxis = Vector3.Cross(horizontalForward, Vector3.up).normalized;
			Quaternion bankPitch = Quaternion.AngleAxis(Input.GetAxis("Pitch") * maxBank, pitchAxis);

			// set target rotation to joint
			joint.targetRotation = heading * bankRoll * bankPitch;
			
			// calculate target thrust from user input
			float thrustMod = 1.0f;
			// Shift is checked first, so it wins if both are held; e.g. with range 0.5 the thrust
			// is 1.5 or 0.5 times hover.
			if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift)){
				thrustMod += thrustModRange;
			}
			else if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl)){
				thrustMod -= thrustModRange;
			}

			// thrust
			rbody.AddForce(trans.up * hoverThrust * thrustMod);
		}
	}
}
