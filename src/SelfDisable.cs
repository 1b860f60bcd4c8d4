/*
 * Each time it is enabled, it faces the Player-tagged object and hides itself after
 * timeDelayForDisable seconds.
 */
using UnityEngine;

public class SelfDisable : MonoBehaviour {
	public float timeDelayForDisable;
	void OnEnable() {
		transform.LookAt (GameObject.FindGameObjectWithTag ("Player").transform.position);
		Invoke ("disable",timeDelayForDisable);
	
	}

	void disable() {
		gameObject.SetActive (false);
	}
}
