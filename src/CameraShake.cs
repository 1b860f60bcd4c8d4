using UnityEngine;

/// <summary>
/// Shakes the camera for shakeTime seconds each time it is enabled, then puts it back and disables
/// itself.
/// </summary>
public class CameraShake : MonoBehaviour {

	public float shakeTime = 0.3f;
	public float shakeAmount = 0.2f;
	private Vector3 startPosition;
	private float endTime;

	void OnEnable () {
		startPosition = transform.localPosition;
		endTime = Time.time + shakeTime;
	}

	void Update () {
		if(Time.time < endTime)
		{
			transform.localPosition = startPosition + new Vector3(Random.Range(-shakeAmount, shakeAmount), Random.Range(-shakeAmount, shakeAmount), Random.Range(-shakeAmount, shakeAmount));
		}
		else
		{
			transform.localPosition = startPosition;
			enabled = false;
		}
	}
}
