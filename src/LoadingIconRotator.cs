using UnityEngine;

public class LoadingIconRotator : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Turns 5 degrees per frame, so the speed depends on frame rate. At 60 fps that is 300
		// degrees per second.
		transform.Rotate(0,0, -5);
	}
}
