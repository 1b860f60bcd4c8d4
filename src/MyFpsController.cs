using UnityEngine;

/// <summary>
/// Forwards UI button presses to GunHanddle and BazookaGun. Requires GunHanddle on the same object.
/// </summary>
public class MyFpsController : MonoBehaviour {
	
	private GunHanddle gunHanddle;

	public GameObject FpsMain;
	public BazookaGun bazookaGun_Ref;

	void Awake ()
	{
		gunHanddle = GetComponent<GunHanddle>();
	}
	
	public void Shoot()
	{
		gunHanddle.Shoot();
	}
	
	public void Zoom ()
	{
		gunHanddle.Zoom();
	}
	
	public void SwitchGun ()
	{
		gunHanddle.SwitchGun();
	}


	public void ButtonPressed_BazookaGun_Fired(){
		bazookaGun_Ref.BazookaRocketFired ();
	}


	void Update ()
	{
		// GetKey is true every frame the key is held, so Shoot runs each frame, not once per
		// press.
		if (Input.GetKey (KeyCode.F)) {
			gunHanddle.Shoot ();
		}
	}

}
