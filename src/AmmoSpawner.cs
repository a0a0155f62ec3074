/*
 * Spawns numToSpawn copies of ammoPrefab at random points up to radius away horizontally, all at
 * this object's height.
 */
using UnityEngine;

public class AmmoSpawner : MonoBehaviour {

	public GameObject ammoPrefab;
	public float radius;
	public int numToSpawn;

	// Use this for initialization
	void Awake () {
		for(int i = 0; i<numToSpawn; i++){
			GameObject ammo = Instantiate(ammoPrefab) as GameObject;
			Vector3 pos = transform.position + Random.onUnitSphere * radius;
			pos.y = transform.position.y;
			ammo.transform.position = pos;
		}
	}
	
}
