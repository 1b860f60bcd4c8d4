/*
 * Holds one stage's settings, copied from its key-value map in the constructor, along with its
 * waves, built in order from the "waves" array. Each field is set only when its key is present, so
 * a missing key leaves 0: a map without "stageTime" gives stageTime 0, not the 60 passed as
 * fallback. A fallback applies only when its key exists but holds a non-number, such as a string.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Stage  {

	public float stageTime { get; set; }
	public int totalEnemies { get; set; }
	public Vector3 playerPos { get; set; }
	public float timeForWaveGeneration { get; set; }
	public float timeDecreasingFactor { get; set; }
	public int bonus { get; set; }
	public int enemyType1 { get; set; }
	public int enemyType2 { get; set; }
	public int enemyType3 { get; set; }
	public int enemyType4 { get; set; }
	public float fpsY { get; set; }
	public List<Wave> waves;

	/// <summary>
	/// Builds a stage from its key-value map. A null map leaves an empty wave list and every other
	/// field at its default.
	/// </summary>
	public Stage(ELMap stage) {
		waves = new List<Wave>();
		if(stage == null) {
			Debug.Log("Mission :: Stage :: constructor : stage map is null");
			return;
		}

		if(stage.ContainsProperty("stageTime")) {
			stageTime = stage.GetFloatValueForKey("stageTime", 60);
		}

		if(stage.ContainsProperty("totalEnemies")) {
			totalEnemies = stage.GetIntValueForKey("totalEnemies", 0);
		}

		// All three keys must be present, or playerPos stays at zero. Each coordinate is read as
		// an int, so 2.7 becomes 2.
		if(stage.ContainsProperty("playerPosX") && stage.ContainsProperty("playerPosY") && stage.ContainsProperty("playerPosZ")) {
			playerPos = new Vector3(stage.GetIntValueForKey("playerPosX",0), stage.GetIntValueForKey("playerPosY",0), stage.GetIntValueForKey("playerPosZ",0));
		}

		if(stage.ContainsProperty("timeForWaveGeneration")) {
			timeForWaveGeneration = stage.GetFloatValueForKey("timeForWaveGeneration", 20);
		}

		if(stage.ContainsProperty("timeDecreasingFactor")) {
			timeDecreasingFactor = stage.GetFloatValueForKey("timeDecreasingFactor", 4);
		}

		if(stage.ContainsProperty("bonus")) {
			bonus = stage.GetIntValueForKey("bonus", 200);
		}

		if(stage.ContainsProperty("enemyType1")) {
			enemyType1 = stage.GetIntValueForKey("enemyType1", 0);
		}

		if(stage.ContainsProperty("enemyType2")) {
			enemyType2 = stage.GetIntValueForKey("enemyType2", 0);
		}

		if(stage.ContainsProperty("enemyType3")) {
			enemyType3 = stage.GetIntValueForKey("enemyType3", 0);
		}

		if(stage.ContainsProperty("enemyType4")) {
			enemyType4 = stage.GetIntValueForKey("enemyType4", 0);
		}

		if(stage.ContainsProperty("fpsY")) {
			fpsY = stage.GetFloatValueForKey("fpsY", 1.4f);
		}

		if(stage.ContainsProperty("waves")) {
			IList ListObj = stage.GetProperty("waves") as IList;
			// foreach casts each entry to ELMap, and a JSON null entry reaches Wave as null.
			foreach (ELMap wavemap in ListObj) {
				waves.Add(new Wave(wavemap));
			}
		}
	}

}
