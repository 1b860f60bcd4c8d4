using UnityEngine;

/// <summary>
/// Forwards UI button presses to GunHanddle and BazookaGun, and turns FpsMain by the touch pad.
/// Requires GunHanddle on the same object.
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
		// While the touch pad is held, the finger's movement turns the view sideways and up and
		// down: 0.1 degree a pixel at the lowest saved sensitivity, 0.2 at the highest.
		if (Singleton<TouchManager>.Instance.canTouch) {
			Vector2 delta = Input.GetTouch (Singleton<TouchManager>.Instance.touchVal).deltaPosition;
			float speed = 0.1f * (1 + PlayerPrefs.GetFloat ("sensitivity", 0f));
			FpsMain.transform.localEulerAngles += new Vector3 (-delta.y * speed, delta.x * speed, 0);
		}
	}

}
