/*
 * Hides its object 0.1 seconds after each time it is enabled.
 */
using UnityEngine;

public class Muzzle : MonoBehaviour {

	void Start () {
		
	}

	void OnEnable() {
		Invoke ("disable", 0.1f);
	}	

	void disable() {
		gameObject.SetActive (false);
	}

	void Update () {

	}
}
