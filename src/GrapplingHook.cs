/*
 * Hooks any rigidbody this object hits by adding a FixedJoint on that body connected to this one,
 * and raises the static Hooked event. Holding Fire destroys every stored joint and empties the
 * list. Objects without a rigidbody are ignored.
 */
using UnityEngine;
using System.Collections.Generic;

public class GrapplingHook : MonoBehaviour {

	public delegate void HookEventHandler ();
	public static event HookEventHandler Hooked;
	public static event HookEventHandler Unhooked;

	List<FixedJoint> attachedObjects;
	Rigidbody rbody;

	void Awake () {
		attachedObjects = new List<FixedJoint>();
		rbody = GetComponent<Rigidbody>();
	}

	void Update () {
		if (Input.GetButton("Fire")){
			for (int i = 0; i < attachedObjects.Count; i++){
				if (Unhooked != null){
					// Unhooked is raised once per attached joint, not once per release.
					Unhooked();
				}
				FixedJoint j = attachedObjects[i];
				Destroy(j);
			}
			attachedObjects.Clear();
		}
	}

	void OnCollisionEnter (Collision coll){
		Rigidbody rb = coll.rigidbody;
		
		if (rb){
			if (Hooked != null){
				Hooked();
			}

			// Each new collision adds another joint, even with a body already hooked.
			FixedJoint joint = rb.gameObject.AddComponent<FixedJoint>();
			joint.connectedBody = rbody;
			attachedObjects.Add(joint);
		}
	}
}
