/*
 * Keeps the player's selected mission, stage and game mode across scenes, and tracks progress
 * saved in PlayerPrefs under unlockedMissions as a mission_stage string such as 2_3. Start seeds
 * 1_1 on first run or parses the saved pair. The getters re-read that pair, and UnlockNextStage
 * advances it after a win.
 */
using UnityEngine;

public class GameController : Singleton<GameController>{

	public bool zooming;
	public bool isPaused = false;

	public GameSceneController gameSceneController;
	public int SelectedMission = 1;
	public int selectedStage= 1;
	private int SelectedGameMode {get; set;}
	public int unlockedMissions { get; set; }
	public int unlockedStages { get; set; }

	// Use this for initialization
	void Start () {
		if(!PlayerPrefs.HasKey("unlockedMissions")){
			PlayerPrefs.SetString("unlockedMissions", "1_1");
			unlockedMissions = 1;
			unlockedStages = 1;
		}else{
			string progress = PlayerPrefs.GetString("unlockedMissions", "1_1");
			string[] words = progress.Split('_');
			// Convert.ToInt16 throws on non-numeric text, and a saved value without an underscore
			// makes words[1] throw IndexOutOfRangeException.
			unlockedMissions = System.Convert.ToInt16(words[0]);
			unlockedStages = System.Convert.ToInt16(words[1]);
		}
	}
	
	public int getUnlockedMissions(){

		string progress = PlayerPrefs.GetString("unlockedMissions", "1_1");
		string[] words = progress.Split('_');
		unlockedMissions = System.Convert.ToInt16(words[0]);

		return unlockedMissions;
	}
	
	public int getUnlockedStages(){

		string progress = PlayerPrefs.GetString("unlockedMissions", "1_1");
		string[] words = progress.Split('_');
		unlockedStages = System.Convert.ToInt16(words[1]);

		return unlockedStages;
	}

	public int UnlockNextStage(){
		Debug.Log(" unlockedMissions : "+ unlockedMissions +"  selectedMission :"+SelectedMission);
		Debug.Log(" selectedStage : "+ selectedStage +"  unlockedStages : "+unlockedStages);
		Debug.Log(" selectedStage : "+ selectedStage +"  unlockedStages : "+unlockedStages);
		Debug.Log(" unlocked  "+ PlayerPrefs.GetString("unlockedMissions","null"));
		int notifyVal = 0;
		// Progress advances only when the furthest unlocked stage was the one just played. It
		// returns 0 for no change, 1 for a new stage and 2 for a new mission; with five stages,
		// finishing stage 5 of mission 1 from 1_5 saves 2_1 and returns 2.
		if (unlockedMissions == SelectedMission && selectedStage == unlockedStages){

				if (unlockedStages < Singleton<MissionReader>.Instance.currentMission.stages.Count){

						unlockedStages = selectedStage + 1;

						PlayerPrefs.SetString("unlockedMissions", SelectedMission+"_"+unlockedStages);

						notifyVal =1;

				}else if (unlockedStages == Singleton<MissionReader>.Instance.currentMission.stages.Count){
						unlockedMissions = SelectedMission + 1;
						unlockedStages = 1;

						PlayerPrefs.SetString("unlockedMissions",unlockedMissions+"_"+1);

						notifyVal =2;
				}
		}	
		Debug.Log(" unlocked after "+ PlayerPrefs.GetString("unlockedMissions","null"));
		return notifyVal;
	}

	public int GetGameMode (){
		return SelectedGameMode;
	}

	public void SetGameMode (int mode){
		SelectedGameMode = mode;
	}
	
}
