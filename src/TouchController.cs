/*
 * Until the game has started, presses are ignored. A press sets TouchManager's canTouch and
 * touchVal, and a release clears both.
 */
using UnityEngine;

public class TouchController : MonoBehaviour {
	private GameSceneController gameSceneController;
	// Use this for initialization
	void Start () {
		gameSceneController= Singleton<GameController>.Instance.gameSceneController;
	}
	
void OnPress (bool isPressed) 
	{
		if(!gameSceneController.isGameStarted )
			return;
		Debug.Log("::pressed");
		if(isPressed)
		{
			Singleton<TouchManager>.Instance.canTouch = true;
			// A second finger gives 1; with no touches, as with a mouse, this is -1.
			Singleton<TouchManager>.Instance.touchVal = Input.touchCount-1;
		}
		else
		{
			Singleton<TouchManager>.Instance.canTouch = false;
			Singleton<TouchManager>.Instance.touchVal = 0;
		}
	}

}
