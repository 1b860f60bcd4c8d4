// The mission data file read into missions, stages, waves and enemies, and the chosen mission and
// stage carried into the unlock progress.
using System.Text.Json;
using UnityEngine;
using Xunit;

/// <summary>
/// Reads the mission data two ways: through the game's MissionReader once Launch has reached the
/// main menu, and by giving the Stage, Wave and Mission constructors inline JSON; the last two
/// tests follow a chosen mission and stage into GameController and the saved progress.
/// </summary>
public class MissionDataTests : GameTest
{
	/// <summary>
	/// Wraps a JSON text's root object in the ELMap the model constructors take, so a test gives
	/// them exactly the keys it wants; "{}" is an object with no keys.
	/// </summary>
	static ELMap Map(string json) { return new ELMap(JsonDocument.Parse(json).RootElement); }

	[Fact]
	public void DataFileLoadsMissionsStagesWavesAndEnemies() {
		Launch();
		MissionReader reader = Singleton<MissionReader>.Instance;
		reader.setCurrentMission(1);
		Assert.Equal(3, reader.getCurrentMission().stages.Count);
		// No stage has been set yet, and the stage returned is mission 1's first: its bonus 200
		// differs from stage 2's 220 and stage 3's 250 in the other tests.
		Stage stage = reader.getCurrentStage();
		Assert.Equal(60f, stage.stageTime);
		Assert.Equal(4, stage.totalEnemies);
		Assert.Equal(Vector3.zero, stage.playerPos);
		Assert.Equal(1.4f, stage.fpsY);
		Assert.Equal(20f, stage.timeForWaveGeneration);
		Assert.Equal(4f, stage.timeDecreasingFactor);
		Assert.Equal(200, stage.bonus);
		Assert.Equal(1, stage.enemyType1);
		// Waves and enemies are zero-based lists, while missions and stages are chosen by 1-based
		// numbers: waves[0] is "Wave 1" and enemies[1] is its second soldier.
		Wave wave = stage.waves[0];
		Assert.Equal(30, wave.wavetime);
		Assert.Equal("Wave 1", wave.waveHeading);
		Assert.Equal("Kill 2 foot soldiers", wave.objectives);
		Assert.Equal(2, wave.enemiesCount);
		Assert.Equal(50, wave.reward);
		Enemy enemy = wave.enemies[1];
		Assert.Equal("Soldier", enemy.prefabName);
		Assert.Equal(new Vector3(0, 0, 120), enemy.pos);
		Assert.Equal(5, enemy.damage);
		Assert.Equal(8f, enemy.speed);
		Assert.Equal(3f, enemy.attackTime);
		Assert.Equal(1f, enemy.hitFactor);
		Assert.Equal(1, enemy.enemyType);
		reader.setCurrentStage(3);
		Assert.Equal(250, reader.getCurrentStage().bonus);
		Assert.Equal("Humvee", reader.getCurrentStage().waves[1].enemies[0].prefabName);
		// The mission is set before the stage, so stage 2 is read from mission 2; the same call
		// moves GameController's SelectedMission, asserted below with no menu tap.
		reader.setCurrentMission(2);
		reader.setCurrentStage(2);
		Assert.Equal(3, reader.getCurrentMission().stages.Count);
		Assert.Equal(1, reader.getCurrentStage().enemyType4);
		Assert.Equal(4, reader.getCurrentStage().waves[1].enemies[0].enemyType);
		Assert.Equal(2, Singleton<GameController>.Instance.SelectedMission);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void MissingKeysLeaveTheDefaults() {
		// The getters' fallbacks (1.4 for fpsY, 100 for reward, 30 for speed...) never apply.
		Stage stage = new Stage(Map("{\"bonus\": 300, \"playerPosX\": 5, \"playerPosY\": 1}"));
		Assert.Equal(300, stage.bonus);
		Assert.Equal(0f, stage.fpsY);
		Assert.Equal(0f, stage.stageTime);
		// playerPosX and playerPosY are given (5 and 1), yet playerPos stays zero, so those keys
		// do not set the position; an enemy's positionX and positionY behave the same below.
		Assert.Equal(Vector3.zero, stage.playerPos);
		// A stage with no waves key gets an empty list rather than null.
		Assert.Empty(stage.waves);
		Wave wave = new Wave(Map("{\"heading\": \"Wave 9\", \"enemies\": [{\"damage\": 7, \"positionX\": 1, \"positionY\": 2}]}"));
		Assert.Equal("Wave 9", wave.waveHeading);
		Assert.Equal(0, wave.reward);
		Assert.Null(wave.objectives);
		Enemy enemy = wave.enemies[0];
		Assert.Equal(7, enemy.damage);
		Assert.Equal(Vector3.zero, enemy.pos);
		Assert.Equal(0f, enemy.speed);
		Assert.Equal(0, enemy.enemyType);
		Assert.Null(enemy.prefabName);
		Assert.Empty(new Mission(Map("{}")).stages);
	}

	[Fact]
	public void ChosenMissionAndStageReachGameController() {
		// Progress is saved as mission_stage of the furthest stage reached; "2_1" opens mission 2
		// at its first stage.
		PlayerPrefs.SetString("unlockedMissions", "2_1");
		Launch();
		Call("MainMenu", "Play");
		Wait(2);
		Call("Mission2", "OnClick");
		Wait(1.1f);
		Assert.NotNull(GameObject.Find("Stage2Lock"));
		Call("Stage2", "OnClick");  // locked in the mission reached last: ignored
		Wait(1.1f);
		Assert.Equal("StageSelectionScene", Engine.sceneName);
		Input.PressKey(KeyCode.Escape);
		Engine.Frame();
		Call("Mission1", "OnClick");
		Wait(1.1f);
		Assert.Null(GameObject.Find("Stage3Lock"));  // a finished mission has every stage open
		Call("Stage3", "OnClick");
		Wait(1.1f);
		Assert.Equal("PlayScene", Engine.sceneName);
		GameController game = Singleton<GameController>.Instance;
		Assert.Equal(1, game.SelectedMission);
		Assert.Equal(3, game.selectedStage);
		// The chosen stage is saved as stageNumb, and the reader has moved to mission 1's stage 3,
		// whose bonus is 250.
		Assert.Equal(3, PlayerPrefs.GetInt("stageNumb"));
		Assert.Equal(250, Singleton<MissionReader>.Instance.getCurrentStage().bonus);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void UnlockNextStageAdvancesOnlyFromTheFurthestStage() {
		Launch();
		Call("MainMenu", "Play");
		Wait(2);
		Call("Mission1", "OnClick");
		Wait(1.1f);
		Call("Stage1", "OnClick");
		GameController game = Singleton<GameController>.Instance;
		// UnlockNextStage returns 1 when it moves to the next stage, 0 when the stage played is
		// behind the saved furthest one, and 2 when a mission's last stage opens the next mission:
		// here stage 1 gives 1_2, its replay changes nothing, stage 2 returns 1 and stage 3 gives
		// 2_1.
		Assert.Equal(1, game.UnlockNextStage());
		Assert.Equal("1_2", PlayerPrefs.GetString("unlockedMissions"));
		Assert.Equal(0, game.UnlockNextStage());  // stage 1 replayed
		Assert.Equal("1_2", PlayerPrefs.GetString("unlockedMissions"));
		Singleton<MissionReader>.Instance.setCurrentStage(2);
		Assert.Equal(1, game.UnlockNextStage());
		Singleton<MissionReader>.Instance.setCurrentStage(3);
		Assert.Equal(2, game.UnlockNextStage());
		Assert.Equal("2_1", PlayerPrefs.GetString("unlockedMissions"));
		Assert.Empty(Engine.errors);
	}
}
