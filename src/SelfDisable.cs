using UnityEngine;

public class SelfDisable : MonoBehaviour {
	public float timeDelayForDisable;
	/// <summary>
	/// Each enable faces the Player-tagged object, then deactivates after timeDelayForDisable
	/// seconds.
	/// </summary>
	void OnEnable() {
		transform.LookAt (GameObject.FindGameObjectWithTag ("Player").transform.position);
		Invoke ("Abc",timeDelayForDisable);
	
	}

	void Abc() {
		gameObject.SetActive (false);
	}
}
