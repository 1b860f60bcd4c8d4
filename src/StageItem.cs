/*
 * A stage button that shows or hides its lock sprite and reports its stageNum to the stage
 * controller on click.
 */
using UnityEngine;

public class StageItem : MonoBehaviour {
	public int stageNum;
	public GameObject lockSprite;
	public StageSelectionUI stageController;

	public void showLock() {
		lockSprite.SetActive (true);
	}

	public void hideLock() {
		lockSprite.SetActive (false);
	}

	void OnClick() {
		stageController.stageClicked (stageNum);
	}

}
