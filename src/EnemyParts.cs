/*
 * Passes hits on an enemy part to its UIEnemy: gun damage as given, rocket hits as a fixed 100.
 */
using UnityEngine;

public class EnemyParts : MonoBehaviour {
	public UIEnemy refEnemy;
	
	private void Start()
    {
	}
	
	public void shoot(int dmg){
		refEnemy.bulletHit(dmg);
	}
	
	public void Bazoookashoot(int dmg){
		refEnemy.BazoookabulletHit(100);
	}
}
