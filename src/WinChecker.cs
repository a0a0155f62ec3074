using UnityEngine;

/// <summary>
/// Ends the level when a ray 1000 units long along the local right axis through the wall hits
/// nothing, meaning the wall is gone.
/// </summary>
public class WinChecker : MonoBehaviour {

	public delegate void LevelCompleteHandler ();
	public static event LevelCompleteHandler LevelComplete;

	Ray ray;

	// Use this for initialization
	void Awake () {
		// Built once at Awake, so the ray stays put if the object moves later.
		ray = new Ray(transform.position - (transform.right * 1000f), transform.right);
	}
	
	// Update is called once per frame
	void Update () {
		// if the ray doesn't find an object on its way
		if (Physics.Raycast(ray) == false){
			FireLevelComplete();
			// Disabled after firing so the event goes out only once.
			enabled = false;
		}
	}

	protected void FireLevelComplete () {
		if (LevelComplete != null){
			LevelComplete();
		}
	}
}
