using UnityEngine;

public class BazookaGun : MonoBehaviour {

	public AimController aimController;

	/// <summary>
	/// Fires one rocket along the crosshair; a rocket can also be the stage's first shot, which
	/// starts the enemies moving.
	/// </summary>
	public void BazookaRocketFired () {
		GameSceneController gameSceneController = Singleton<GameController>.Instance.gameSceneController;
		if(!gameSceneController.isOnceFired)
		{
			gameSceneController.GetAndMoveEnemiesWhenFired();
		}
		aimController.ShootFromBazoooka();
	}
}
