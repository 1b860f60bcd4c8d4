/*
 * Forwards a head-shot hit on this object to the linked paratrooper's headShot handler.
 */
using UnityEngine;

public class HeadShotParatrooperScript : MonoBehaviour {

	public UIParatrooper refParatrooper;
	// Use this for initialization
	void Start () {
	
	}
	
	public void headShot () {
		refParatrooper.headShot ();
	}
}
