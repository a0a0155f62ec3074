/*
 * Drives a camera rig that follows followTransform's position. Holding the right mouse button
 * turns the rig about world up and its own right axis. The scroll wheel moves the child camera
 * along local z.
 */
using UnityEngine;

public class FreelookCamera : MonoBehaviour {

	// inspector controls
	public float rotationSpeed;
	public float zoomSpeed;
	public Transform followTransform;

	// cached references
	Transform cameraTransform;

	void Awake () {
		cameraTransform = GetComponentInChildren<Camera>().transform;
	}

	// Update is called once per frame
	void Update () {

		if (Input.GetMouseButton(1)){
			transform.Rotate(Vector3.up, rotationSpeed * Input.GetAxis("Mouse X") * Time.deltaTime, Space.World);
			transform.Rotate(Vector3.right, rotationSpeed * Input.GetAxis("Mouse Y") * Time.deltaTime, Space.Self);
		}

		Vector3 camPos = cameraTransform.localPosition;
		// Zoom distance is clamped to between -150 and -5 on local z.
		camPos.z = Mathf.Clamp(camPos.z + (Input.GetAxis("Mouse ScrollWheel") * zoomSpeed * Time.deltaTime), -150, -5);
		cameraTransform.localPosition = camPos;

		if (followTransform != null){
			transform.position = followTransform.position;
		}
	}
}
