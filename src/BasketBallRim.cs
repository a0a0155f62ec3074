/*
 * Reports level completion when any collider enters this trigger.
 */
using UnityEngine;

public class BasketBallRim : WinChecker {
	
	void OnTriggerEnter () {
		FireLevelComplete();
	}

}
