/*
 * Builds a wave's settings from an ELMap: time, heading, objectives, enemy count, reward, player
 * position, and one Enemy for each map in the enemies list. As in Enemy, each field is read only
 * when its key exists, and otherwise keeps its C# default.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Wave  {

	public int wavetime { get; set; }
	public string waveHeading { get; set; }
	public string objectives { get; set; }
	public int enemiesCount { get; set; }
	public int reward { get; set; }
	public Vector3 playerPos { get; set; }
	public List<Enemy> enemies;
	
	public Wave(ELMap wave) {
		// The list is created before the null check, so a null map still gives an empty, non-null
		// enemies list.
		enemies = new List<Enemy>();
		if(wave == null) {
			Debug.Log("Mission :: Wave :: constructor : wave map is null");
			return;
		}
		
		if(wave.ContainsProperty("WaveTime")) {
			wavetime = wave.GetIntValueForKey("WaveTime", 0);
		}
		
		if(wave.ContainsProperty("heading")) {
			waveHeading = wave.GetProperty("heading").ToString();
		}
		
		if(wave.ContainsProperty("objectives")) {
			objectives = wave.GetProperty("objectives").ToString();
		}

		if(wave.ContainsProperty("enemiesCount")) {
			enemiesCount = wave.GetIntValueForKey("enemiesCount", 0);
		}

		if(wave.ContainsProperty("reward")) {
			reward = wave.GetIntValueForKey("reward", 100);
		}

		if(wave.ContainsProperty("playerPosX") && wave.ContainsProperty("playerPosY") && wave.ContainsProperty("playerPosZ")) {
			// Each axis is read with the int getter, so the player position holds whole numbers.
			playerPos = new Vector3(wave.GetIntValueForKey("playerPosX",0), wave.GetIntValueForKey("playerPosY",0), wave.GetIntValueForKey("playerPosZ",0));
		}
		
		if(wave.ContainsProperty("enemies")) {
			IList ListObj = wave.GetProperty("enemies") as IList;
				// Each list entry becomes an Enemy, in list order.
				foreach (ELMap enemymap in ListObj) {
				enemies.Add(new Enemy(enemymap));
			}
		}
	}
	
}
