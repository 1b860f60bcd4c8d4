/*
 * Fills the mission-complete screen from the scene controller's kill, headshot, health and
 * stage-bonus counts, and in Start adds the earned sum to the saved point total once. Start also
 * asks the game controller to unlock the next stage and keeps the returned code in id. NextPressed
 * later branches on that code to advance a stage, jump to the furthest unlocked stage, or leave
 * for mission selection. A code of 2 also starts a delayed reveal of the mission-complete graphic.
 */
using UnityEngine;
using System.Collections;

public class MissionCompleteUIController : CommonUIController {
	private GameSceneController gamesceneController;
	public UILabel totalKills;
	public UILabel bonus;
	public UILabel totalbonus;
	public UILabel headShotCount;
	public UILabel health;
	public GameObject missionCompleteTex;
	int GameMode = 1;
	int id = -1;

	void Awake ()
	{
		gamesceneController = Singleton<GameController>.Instance.gameSceneController;
		GameMode = Singleton<GameController>.Instance.GetGameMode();
	}

	void Start ()
	{
		totalKills.text = gamesceneController.enemiesCount + string.Empty;
		int cash = gamesceneController.currentStage.bonus;
		bonus.text = cash + string.Empty;
		headShotCount.text = gamesceneController.headShotsCount + string.Empty;
		// Each headshot adds 5 to the stage bonus: a bonus of 200 with 3 headshots shows 215.
		totalbonus.text = cash+(gamesceneController.headShotsCount * 5) + string.Empty;
		health.text = gamesceneController.playerhealth +string.Empty;
		// The saved total starts at 500 when none exists yet, and the same sum shown above is
		// added to it.
		int totalpoints = PlayerPrefs.GetInt ("totalPoints", 500);
		PlayerPrefs.SetInt ("totalPoints", totalpoints + cash + (gamesceneController.headShotsCount * 5));
		id = Singleton<GameController>.Instance.UnlockNextStage ();
		if(id == 2)
			StartCoroutine(checkGunToUnlock());
	}

	/// <summary>
	/// Waits one second and shows the graphic only if the selected mission's gun flag is not 1. On
	/// mission 2 it then sets the flag for gun 4 and creates a Gift under this screen at zero
	/// scale.
	/// </summary>
	IEnumerator checkGunToUnlock() {
		yield return new WaitForSeconds(1f);
		if(PlayerPrefs.GetInt ("unlockedGuns"+Singleton<GameController>.Instance.SelectedMission, 0) != 1) {
			missionCompleteTex.SetActive(true);
		}

		if(Singleton<GameController>.Instance.SelectedMission == 2) {
			yield return new WaitForSeconds(0.4f);
			PlayerPrefs.SetInt ("unlockedGuns"+4, 1);
			GameObject gift = Instantiate(Resources.Load("Gift")) as GameObject;
			gift.transform.parent = this.transform;
			gift.transform.localPosition = new Vector3(0,0,0);
			gift.transform.localScale = new Vector3(0,0,0);
		}
	}

	public void NextPressed () {
		Debug.Log ("id " + id + " GameController.Instance.selectedStage  " + Singleton<GameController>.Instance.selectedStage);
		// Code 0 moves one stage on within the current mission, or goes to mission selection once
		// that passes the last stage; code 1 goes to the furthest unlocked stage; any other code
		// except 2 replays with no stage change.
		if(id == 0) {
			int nextStage = Singleton<GameController>.Instance.selectedStage + 1;
			if(nextStage <= Singleton<MissionReader>.Instance.currentMission.stages.Count)
				Singleton<MissionReader>.Instance.setCurrentStage (nextStage);
			else {
				Time.timeScale = 1;
				Application.LoadLevel("MissionSelection");
				Resources.UnloadUnusedAssets();
				return;
			}
		}
		else if(id == 1)
			Singleton<MissionReader>.Instance.setCurrentStage (Singleton<GameController>.Instance.unlockedStages);
		else if(id == 2){
			Time.timeScale = 1;
			Application.LoadLevel("MissionSelection");
			Resources.UnloadUnusedAssets();
			return;
		}

		Replay ();
	}
	
}
