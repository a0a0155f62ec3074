/*
 * Explodes once when a collision is faster than minRelativeVelocity: it stops the fire particles
 * and pushes nearby rigidbodies away from this point.
 */
using UnityEngine;

public class FireBomb : MonoBehaviour {

	// inspector controls
	public ParticleSystem fire;
	public float minRelativeVelocity;
	public float explosionRadius;
	public float explosionForce;

	// private variables
	bool exploded = false;

	void OnCollisionEnter (Collision coll) {
		if (!exploded && coll.relativeVelocity.magnitude > minRelativeVelocity){
			exploded = true;
			fire.Stop();

			Collider[] bodies = Physics.OverlapSphere(transform.position, explosionRadius);

			// There is one push per collider found, so a body with several colliders in range is
			// pushed once for each.
			for (int i = 0; i < bodies.Length; i++){
				Rigidbody body = bodies[i].attachedRigidbody;
				if (body != null){
					body.AddExplosionForce(explosionForce, transform.position, explosionRadius);
				}
			}

		}
	}
	
}
