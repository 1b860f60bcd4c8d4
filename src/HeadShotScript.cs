using UnityEngine;

/// <summary>
/// Forwards a head-collider hit to the enemy's UI script. refEnemy must be assigned in the
/// inspector.
/// </summary>
public class HeadShotScript : MonoBehaviour {

	public UIEnemy refEnemy;
	// Use this for initialization
	void Start () {
	
	}
	
	public void headShot () {
		refEnemy.headShot ();
	}
}
