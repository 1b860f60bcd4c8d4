/*
 * Mission button that reports its mission number to the selection controller when clicked, and
 * shows or hides its lock sprite.
 */
using UnityEngine;

public class ItemClick : MonoBehaviour {

	public int missionNumb;
	public GameObject lockSprite;
	public MissionSelectionController missionController;
	// Use this for initialization
	void Start () {
	
	}

	public void showLock(){
		lockSprite.SetActive (true);
	}

	public void hideLock(){
		lockSprite.SetActive (false);
	}

	void OnClick(){
		missionController.MissionClicked (missionNumb);
	}
	
}
