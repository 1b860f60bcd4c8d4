using UnityEngine;

/// <summary>
/// Shared singleton holding the touch state that TouchController writes on press and release.
/// </summary>
public class TouchManager : Singleton<TouchManager> {

	public bool canTouch;
	public int touchVal;
}
