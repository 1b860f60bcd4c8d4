/*
 * Builds one enemy's settings from an ELMap of named properties: prefab name, position, damage,
 * speed, attack time, hit factor and type. Each key is read only when present. An absent key
 * leaves its property at the C# default (null, Vector3.zero or 0), not at the fallback passed to
 * the getter.
 */
using UnityEngine;

public class Enemy  {
	
	
	public string prefabName { get; set; }
	public Vector3 pos { get; set; }
	public int damage { get; set; }
	public float speed { get; set; }
	public float attackTime { get; set; }
	public float hitFactor { get; set; }
	public int enemyType { get; set; }
	
	public Enemy(ELMap enemy) {
		// A null map logs and returns, so every property keeps its default.
		if(enemy == null) {
			Debug.Log("Mission :: Wave :: Enemy :: constructor : enemy map is null");
			return;
		}
		
		if(enemy.ContainsProperty("prefabName")) {
			prefabName = enemy.GetProperty("prefabName").ToString();
		}
		
		// Position is set only when all three axes exist; if any one is missing it stays
		// Vector3.zero.
		if(enemy.ContainsProperty("positionX") && enemy.ContainsProperty("positionY") && enemy.ContainsProperty("positionZ")) {
			pos = new Vector3((float)enemy.GetDoubleValueForKey("positionX", 0.0), (float)enemy.GetDoubleValueForKey("positionY", 0.0), (float)enemy.GetDoubleValueForKey("positionZ", 0.0));
		}
		
		if(enemy.ContainsProperty("damage")) {
			damage = enemy.GetIntValueForKey("damage", 10);
		}
		
		if(enemy.ContainsProperty("speed")) {
			speed = enemy.GetFloatValueForKey("speed", 30);
			Debug.Log(":: Float value speed " + speed);
		}
		
		if(enemy.ContainsProperty("attackTime")) {
			attackTime = (float)enemy.GetDoubleValueForKey("attackTime", 5.0);
		}
		
		if(enemy.ContainsProperty("hitFactor")) {
			hitFactor = (float)enemy.GetDoubleValueForKey("hitFactor", 1.0);
		}
		
		if(enemy.ContainsProperty("type")) {
			enemyType = enemy.GetIntValueForKey("type",1);
		}
	}
}
