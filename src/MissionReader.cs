using UnityEngine;
using System.Collections;
using System.Text.Json;

/// <summary>
/// Reads the missions from Resources "Missions" (JSON: {"missions":[...]}). The chosen mission and
/// stage numbers (1-based) are kept in GameController.SelectedMission and selectedStage; the stage
/// is also saved as PlayerPrefs "stageNumb", which the enemies read.
/// </summary>
public class MissionReader : Singleton<MissionReader> {

	public Mission currentMission;
	private IList missions;

	void Awake() {
		TextAsset data = Resources.Load("Missions") as TextAsset;
		missions = new ELMap(JsonDocument.Parse(data.text).RootElement).GetProperty("missions") as IList;
	}

	public Mission getCurrentMission() {
		return currentMission;
	}

	public void setCurrentMission(int missionNumber) {
		currentMission = new Mission(missions[missionNumber - 1] as ELMap);
		Singleton<GameController>.Instance.SelectedMission = missionNumber;
	}

	public void setCurrentStage(int stageNumber) {
		Singleton<GameController>.Instance.selectedStage = stageNumber;
		PlayerPrefs.SetInt("stageNumb", stageNumber);
	}

	public Stage getCurrentStage() {
		return currentMission.stages[Singleton<GameController>.Instance.selectedStage - 1];
	}
}
