// The play scene, driven the way a player does: the stage's touch to play, the HUD's buttons, the
// crosshair's fire buttons, keys and waits.
using UnityEngine;
using Xunit;

public class PlayTests : GameTest
{
	// From the mission selection's mode button into stage 1, loaded and waiting for the touch to play.
	static void EnterMode(string mode) {
		Launch();
		Call("MainMenu", "Play");
		Wait(2);
		Call("MissionSelection", mode);
		Wait(2);
		Call("Stage1", "OnClick");
		Wait(7);
		Assert.Equal("PlayScene", Engine.sceneName);
	}

	static void Hold(string press, string release, float seconds) {
		Call("Crosshair", press);
		Wait(seconds);
		Call("Crosshair", release);
	}

	static int Count(string tag) { return GameObject.FindGameObjectsWithTag(tag).Length; }

	// A finger pressed on the touch pad moves (dx, dy) pixels in one frame and is lifted; at the
	// lowest sensitivity 3 pixels up lift the crosshair from a soldier's torso to its head.
	static void Drag(float dx, float dy) {
		Input.touchCount = 1;
		Call("TouchPad", "OnPress", true);
		Input.MoveTouch(new Vector2(dx, dy));
		Engine.Frame();
		Input.touchCount = 0;
		Call("TouchPad", "OnPress", false);
	}

	[Fact]
	public void CampaignStageRunsItsWavesToMissionComplete() {
		EnterStage(1, 1);
		GameSceneController game = Game;
		Assert.Same(game.loadingScreenTextures[0], game.loadingScreenTex.mainTexture);
		Assert.Equal("200", game.rewardStageClearing.text);
		Assert.Equal("Foot Soldiers", game.ObjectivesToDispaly_Label[0].text);
		Assert.Equal("", game.ObjectivesToDispaly_Label[2].text);
		Assert.Null(GameObject.Find("BtnBazooka"));
		Assert.Null(GameObject.Find("Loading"));
		Assert.NotNull(Find("Mission1(Clone)"));
		Assert.NotNull(Find("TouchToPlay"));
		Assert.Equal(2, Count("Enemy"));
		// Fire before the touch to play does nothing.
		Hold("Shoot", "ShootReleased", 0.5f);
		Assert.Equal("200", Text("Bullets"));
		Call("GameScene", "StartGame");
		Assert.Null(GameObject.Find("TouchToPlay"));
		Call("Crosshair", "Shoot");
		Wait(4);
		Assert.Equal("2", Text("Kills"));
		Assert.Equal("4", Text("Time"));
		Wait(1);
		Assert.Equal(3, Count("Enemy"));  // the second wave's two and the last body
		// The second wave's move call, 1.4 s after it spawned, leaves that body down.
		Wait(0.5f);
		Assert.NotNull(System.Array.Find(GameObject.FindGameObjectsWithTag("Enemy"), e => e.GetComponent<Animation>().IsPlaying("die")));
		Wait(7.5f);
		Call("Crosshair", "ShootReleased");
		Assert.Equal("4", Text("Kills"));
		Wait(2);
		Assert.NotNull(Find("MissionCompleteUI(Clone)"));
		Assert.Equal("1_2", PlayerPrefs.GetString("unlockedMissions"));
		// Next plays stage 2, which the enemies read as stageNumb.
		Call("MissionCompleteUI(Clone)", "NextPressed");
		Wait(7);
		Assert.Equal(220, Game.currentStage.bonus);
		Assert.Equal(2, PlayerPrefs.GetInt("stageNumb"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void TimeModeCountsDownToMissionFailed() {
		EnterMode("TimeModeClicked");
		// The clock waits for the touch to play.
		Wait(3);
		Assert.Equal("0", Text("Time"));
		Call("GameScene", "StartGame");
		Wait(1);
		Assert.Equal("59", Text("Time"));
		Wait(58);
		Assert.Equal("1", Text("Time"));
		Assert.Null(GameObject.Find("MissionFailedUI(Clone)"));
		Wait(1);
		Assert.Equal("0", Text("Time"));
		Assert.Equal("100", Text("Health"));
		Assert.NotNull(Find("MissionFailedUI(Clone)"));
		// Replay brings the same stage back in time mode.
		Call("MissionFailedUI(Clone)", "Replay");
		Wait(7);
		Call("GameScene", "StartGame");
		Wait(1);
		Assert.Equal("59", Text("Time"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void EnemiesArePlacedByTypeLandAndDieToBullets() {
		PlayerPrefs.SetString("unlockedMissions", "2_1");  // a returning player who has reached mission 2
		EnterStage(2, 1);
		GameObject soldier = Find("Soldier(Clone)"), trooper = Find("Paratrooper(Clone)");
		// The soldier landed on its spawn point (z 120) and walked to the attack point (z 104..108).
		Assert.Equal(0, soldier.transform.position.y, 2);
		Assert.InRange(soldier.transform.position.z, 108, 108.5f);
		// The paratrooper drops from height 200 above the next spawn point under its parachute.
		Assert.InRange(trooper.transform.position.y, 50, 200);
		Assert.Equal(130, trooper.transform.position.z, 2);
		Assert.NotNull(Find("Parachute"));
		Wait(2.5f);
		Assert.Equal(0, trooper.transform.position.y, 1);
		Assert.Null(GameObject.Find("Parachute"));
		Wait(2.5f);  // then it walked in front of the soldier and stopped within 100 of the player
		Assert.InRange(trooper.transform.position.z, 99.5f, 100);
		Call("GameScene", "StartGame");
		Call("Crosshair", "Shoot");
		Call("Crosshair", "ShootReleased");
		Assert.Same(trooper.transform, Find("EnemyHealth").transform.parent);
		Assert.Equal(0.7f, Get<UISlider>("EnemyHealth").sliderValue, 3);
		// Three more shots kill the paratrooper; the rest hit its body, which does not count again.
		Hold("Shoot", "ShootReleased", 2);
		Assert.Equal("1", Text("Kills"));
		Assert.True(trooper.GetComponent<Animation>().IsPlaying("die"));
		Wait(1.5f);
		Assert.Null(GameObject.Find("Paratrooper(Clone)"));
		// With the body gone the soldier is on the ray.
		Hold("Shoot", "ShootReleased", 0.5f);
		Assert.Equal("2", Text("Kills"));
		Wait(1.5f);
		Assert.NotNull(Find("Humvee(Clone)"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void GunFiresAlongTheCrosshairWithButtonOrKeyAndZooms() {
		EnterStage(1, 1);
		Call("GameScene", "StartGame");
		Assert.Equal(Color.red, Get<UI2DSprite>("Crosshair").color);
		Call("Crosshair", "Shoot");
		Assert.Equal("199", Text("Bullets"));
		Assert.NotNull(Find("Muzzle1"));
		// The F key pressed while the button is held, within the fire interval: no second bullet.
		Input.PressKey(KeyCode.F);
		Engine.Frame();
		Call("Crosshair", "ShootReleased");
		Assert.Equal("199", Text("Bullets"));
		Wait(0.2f);
		Assert.Null(GameObject.Find("Muzzle1"));
		Input.PressKey(KeyCode.F);
		Engine.Frame();
		Assert.Equal("198", Text("Bullets"));
		Assert.Equal(198, PlayerPrefs.GetInt("Gun1bullets"));
		Assert.Equal(0.4f, Get<UISlider>("EnemyHealth").sliderValue, 3);
		Call("HUD", "Zoom");
		Assert.Equal(20, Get<Camera>("FPSCamera").fieldOfView);
		Call("HUD", "Zoom");
		Assert.Equal(60, Get<Camera>("FPSCamera").fieldOfView);
		Drag(0, 10);  // above the soldiers' heads
		Assert.Equal(Color.white, Get<UI2DSprite>("Crosshair").color);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void BazookaSwitchesViewThenFiresRocketsOnItsCooldown() {
		EnterStage(1, 1);
		Call("GameScene", "StartGame");
		// The first press only brings up the rocket view.
		Hold("BazookaShoot", "BazookaShootReleased", 1.5f);
		Assert.NotNull(Find("BazookaView"));
		Assert.Null(GameObject.Find("GunView"));
		Assert.Equal("0", Text("Kills"));
		Call("Crosshair", "BazookaShoot");
		Assert.Equal("1", Text("Kills"));
		// Held, it fires once a cooldown (1 s): on the body until it is removed 3 s after the kill,
		// then, with the next rocket at 3.6 s, on the soldier behind it.
		Wait(3.3f);
		Assert.Null(System.Array.Find(GameObject.FindGameObjectsWithTag("Enemy"), e => e.GetComponent<Animation>().IsPlaying("die")));
		Assert.Equal("1", Text("Kills"));
		Wait(0.4f);
		Call("Crosshair", "BazookaShootReleased");
		Assert.Equal("2", Text("Kills"));
		Assert.Equal("200", Text("Bullets"));
		Call("Crosshair", "Shoot");
		Call("Crosshair", "ShootReleased");
		Assert.NotNull(Find("GunView"));
		Assert.Null(GameObject.Find("BazookaView"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void AutoShootFiresAtAnEnemyHeldOverASecond() {
		PlayerPrefs.SetInt("autoShoot", 1);
		EnterStage(1, 1);
		Assert.Null(GameObject.Find("ShootBtn"));
		Call("GameScene", "StartGame");
		// At the stage's view height the crosshair rests on a soldier's torso, not on its root.
		Wait(2);
		Assert.Equal("200", Text("Bullets"));
		// The player's view lowered to the soldiers' legs, their root box tagged Enemy (y 0..1), above
		// the attack point's trigger (y 0..0.5).
		Drag(0, -3);
		Wait(0.95f);
		Assert.Equal("200", Text("Bullets"));
		Wait(0.1f);
		Assert.Equal("199", Text("Bullets"));
		Assert.Equal(0.7f, Get<UISlider>("EnemyHealth").sliderValue, 3);
		Wait(3.1f);
		Assert.Equal("196", Text("Bullets"));
		Assert.Equal("1", Text("Kills"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void HudShowsDamageHealsPausesSpraysAndEscapes() {
		EnterStage(1, 1);
		Call("GameScene", "StartGame");
		Call("Crosshair", "Shoot");
		Call("Crosshair", "ShootReleased");
		// The soldiers attack once the player has fired; the first hit comes 13.5 s later here.
		Wait(13.6f);
		Assert.Equal("95", Text("Health"));
		Assert.True(Get<CameraShake>("FPSCamera").enabled);
		Assert.NotEqual(new Vector3(0, 1.4f, 0), Find("FPSCamera").transform.localPosition);
		Assert.True(GameObject.Find("DamageFlash1") != null || GameObject.Find("DamageFlash2") != null);
		Wait(0.3f);
		Assert.False(Get<CameraShake>("FPSCamera").enabled);
		Assert.Equal(new Vector3(0, 1.4f, 0), Find("FPSCamera").transform.localPosition);
		Call("HUD", "HealthPlusTapped");
		Assert.Equal("100", Text("Health"));
		Assert.Equal(100, Game.playerhealth);
		Assert.Equal("0", Text("HealthPacks"));
		Call("HUD", "HealthPlusTapped");
		Assert.Equal("Medi pack is Empty!!", Text("NotEnoughText(Clone)"));
		Call("HUD", "Pause");
		string time = Text("Time");
		Wait(2);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(time, Text("Time"));
		Call("GamePaused(Clone)", "Resume");
		Wait(0.1f);
		Assert.Null(GameObject.Find("GamePaused(Clone)"));
		Call("HUD", "SprayTapped");
		Assert.Equal("0", Text("Sprays"));
		Assert.NotNull(Find("SprayEffect"));
		Wait(1.5f);
		Assert.Equal("0", Text("Kills"));
		Wait(0.1f);
		Assert.Equal("2", Text("Kills"));
		// No spray left: the HUD says so.
		Call("HUD", "SprayTapped");
		Assert.Equal("Spray pack is Empty!!", Text("NotEnoughText(Clone)"));
		Input.PressKey(KeyCode.Escape);
		Engine.Frame();
		Assert.Equal("Loading", Engine.sceneName);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void ClearingTheLastMissionsLastStageShowsStatsAddsPointsAndUnlocksGun4AndTheGift() {
		PlayerPrefs.SetString("unlockedMissions", "2_3");  // a returning player at the last stage
		EnterStage(2, 3);
		Assert.NotNull(Find("BtnBazooka"));
		Call("GameScene", "StartGame");
		Call("HUD", "SprayTapped");
		Wait(2);
		Assert.Equal("2", Text("Kills"));
		Wait(2);  // the soldiers' bodies removed, the last wave's Humvee on the ray, its Tank behind
		// Gun fire shows the Humvee's health bar and kills it.
		Call("Crosshair", "Shoot");
		Call("Crosshair", "ShootReleased");
		Assert.Same(Find("Humvee(Clone)").transform, Find("EnemyHealth").transform.parent);
		Assert.Equal(0.7f, Get<UISlider>("EnemyHealth").sliderValue, 3);
		Hold("Shoot", "ShootReleased", 0.5f);
		Assert.Equal("3", Text("Kills"));
		Wait(3);
		Assert.Null(GameObject.Find("Humvee(Clone)"));
		Call("Crosshair", "BazookaShoot");
		Hold("BazookaShoot", "BazookaShootReleased", 1);
		Assert.Equal("4", Text("Kills"));
		Wait(2);
		Assert.Null(GameObject.Find("Tank(Clone)"));
		Assert.Same(Find("HUD").transform, Find("MissionCompleteUI(Clone)").transform.parent);
		Assert.Equal("4", Text("TotalKills"));
		Assert.Equal("300", Text("Bonus"));
		Assert.Equal("0", Text("HeadShots"));
		Assert.Equal("300", Text("TotalBonus"));
		Assert.Equal("100", Text("HealthLeft"));
		Assert.Equal(300, PlayerPrefs.GetInt("totalPoints"));
		Assert.Equal("3_1", PlayerPrefs.GetString("unlockedMissions"));
		Wait(1);
		Assert.NotNull(Find("MissionCompleteTex"));  // gun 2 not yet unlocked
		Wait(0.4f);
		Assert.NotNull(Find("Gift(Clone)"));
		Assert.Equal(1, PlayerPrefs.GetInt("unlockedGuns4"));
		Call("MissionCompleteUI(Clone)", "NextPressed");
		Engine.Frame();
		Assert.Equal("MissionSelection", Engine.sceneName);
		// The finished mission has every stage open, and its third plays.
		Call("Mission2", "OnClick");
		Wait(1.1f);
		Call("Stage3", "OnClick");
		Wait(7);
		Assert.Equal(300, Game.currentStage.bonus);
		Assert.NotNull(Find("TouchToPlay"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void HeldFireShootsOncePerIntervalAndHurtsTheEnemyOnTheRay() {
		EnterStage(1, 1);
		Call("GameScene", "StartGame");
		Hold("Shoot", "ShootReleased", 0.3f);  // shots at 0 and 0.16 s
		Assert.Equal("198", Text("Bullets"));
		GameObject bar = Find("EnemyHealth");
		Assert.Equal(0.4f, bar.GetComponent<UISlider>().sliderValue, 3);
		Assert.True(bar.transform.parent.GetComponent<Animation>().IsPlaying("hit"));
		Assert.Single(System.Array.FindAll(GameObject.FindGameObjectsWithTag("Enemy"), e => e.GetComponent<UIEnemy>().slidervalue.gameObject.activeSelf));
		Wait(1.4f);
		Assert.Null(GameObject.Find("EnemyHealth"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void TouchPadTurnsTheViewWhilePressedInPlayBySensitivity() {
		EnterStage(1, 1);
		Transform view = Find("FPSCamera").transform;
		Drag(30, 0);  // before the touch to play: ignored
		Assert.Equal(0f, view.localEulerAngles.y);
		Call("GameScene", "StartGame");
		Input.MoveTouch(new Vector2(30, 0));  // no finger on the pad
		Engine.Frame();
		Assert.Equal(0f, view.localEulerAngles.y);
		Drag(30, 0);
		Assert.Equal(3f, view.localEulerAngles.y, 3);
		PlayerPrefs.SetFloat("sensitivity", 1);  // as the settings slider saves it
		Drag(30, 20);
		Assert.Equal(9f, view.localEulerAngles.y, 3);
		Assert.Equal(356f, view.localEulerAngles.x, 3);  // 4 degrees up
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void HeadShotsKillWithOneBullet() {
		EnterStage(1, 1);
		Call("GameScene", "StartGame");
		Drag(0, 3);  // onto the soldiers' heads (y 1.8..2.2)
		Call("Crosshair", "Shoot");
		Call("Crosshair", "ShootReleased");
		Assert.Equal("1", Text("Kills"));
		Assert.Equal(1, Game.headShotsCount);
		Wait(3);
		Call("Crosshair", "Shoot");
		Call("Crosshair", "ShootReleased");
		Assert.Equal("2", Text("Kills"));
		Assert.Equal(2, Game.headShotsCount);
		Assert.Equal("198", Text("Bullets"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void NoBulletsShowsTheWarningAndAutoBuysAPack() {
		PlayerPrefs.SetInt("autoBuy", 0);  // 0 = on
		PlayerPrefs.SetInt("Gun1bullets", 0);
		PlayerPrefs.SetInt("totalPoints", 20);  // the price of one pack of gun 1's bullets
		EnterStage(1, 1);
		// Bought on entering the stage, so no warning.
		Assert.Equal("60", Text("Bullets"));
		Assert.Equal(0, PlayerPrefs.GetInt("totalPoints"));
		Assert.Null(GameObject.Find("Warning"));
		Call("GameScene", "StartGame");
		Call("Crosshair", "Shoot");
		Call("Crosshair", "ShootReleased");
		Assert.Equal("59", Text("Bullets"));
		Assert.Null(GameObject.Find("Warning"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void AddBulletsBuysAPackOnlyWithEnoughPoints() {
		PlayerPrefs.SetInt("Gun1bullets", 0);
		PlayerPrefs.SetInt("totalPoints", 30);
		EnterStage(1, 1);
		Call("GameScene", "StartGame");
		// Auto-buy off: the warning, and fire does nothing.
		Assert.NotNull(Find("Warning"));
		Hold("Shoot", "ShootReleased", 0.3f);
		Assert.Equal("0", Text("Bullets"));
		Assert.Null(GameObject.Find("EnemyHealth"));
		Call("HUD", "AddBullets");
		Assert.Equal("60", Text("Bullets"));
		Assert.Equal(10, PlayerPrefs.GetInt("totalPoints"));
		Assert.Null(GameObject.Find("Warning"));
		Call("HUD", "AddBullets");
		Assert.Equal("not Enough Points!!", Text("NotEnoughText(Clone)"));
		Assert.Equal("60", Text("Bullets"));
		Assert.Equal(10, PlayerPrefs.GetInt("totalPoints"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void SwitchGunSkipsLockedGuns() {
		PlayerPrefs.SetInt("unlockedGuns3", 1);
		PlayerPrefs.SetInt("Gun3bullets", 7);
		EnterStage(1, 1);
		Call("HUD", "SwitchGun");
		Assert.NotNull(Find("Gun3"));
		Assert.Null(GameObject.Find("Gun1"));
		Assert.Null(GameObject.Find("Gun2"));
		Assert.Equal("7", Text("Bullets"));
		Assert.Equal(3, PlayerPrefs.GetInt("CurrentWeapon"));
		// Gun 4 locked: round to gun 0, always open.
		Call("HUD", "SwitchGun");
		Assert.NotNull(Find("Gun0"));
		Assert.Null(GameObject.Find("Gun3"));
		Assert.Equal("200", Text("Bullets"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void SurvivalModeBringsWavesOnAShrinkingTimer() {
		EnterMode("SurvivalModeClicked");
		Wait(7);  // past the wave interval since the game began
		// The touch to play starts the wave timer (20 s); each wave's move call 1.4 s later restarts it.
		Call("GameScene", "StartGame");
		Wait(19.8f);
		Assert.Equal(2, Count("Enemy"));
		Wait(0.5f);
		Assert.Equal(4, Count("Enemy"));
		Wait(21);
		Assert.Equal(4, Count("Enemy"));
		// Past the last wave: the first again, and the timer down to 16 s.
		Wait(0.5f);
		Assert.Equal(6, Count("Enemy"));
		Call("HUD", "SprayTapped");
		Wait(4);
		Assert.Equal("6", Text("Kills"));
		Assert.Equal(0, Count("Enemy"));
		Wait(12.7f);
		Assert.Equal(0, Count("Enemy"));
		Wait(0.6f);
		Assert.Equal(2, Count("Enemy"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void AnEnemyKilledOnItsWayStaysDown() {
		EnterStage(1, 1);
		Call("GameScene", "StartGame");
		Call("HUD", "SprayTapped");
		Wait(3.7f);  // the first wave sprayed and removed, the second walking in
		Hold("Shoot", "ShootReleased", 0.5f);
		Assert.Equal("3", Text("Kills"));
		GameObject body = System.Array.Find(GameObject.FindGameObjectsWithTag("Enemy"), e => e.GetComponent<Animation>().IsPlaying("die"));
		Vector3 fell = body.transform.position;
		Wait(1.5f);
		Assert.True(body.GetComponent<Animation>().IsPlaying("die"));
		Assert.Equal(fell, body.transform.position);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void AVehicleKilledRightAfterItsAttackStaysWhereItDied() {
		PlayerPrefs.SetString("unlockedMissions", "2_3");
		EnterStage(2, 3);
		Call("GameScene", "StartGame");
		Call("HUD", "SprayTapped");
		// The last wave's Humvee fires 30.6 s later here, on its way in.
		Wait(30.7f);
		Assert.Equal("50", Text("Health"));
		Hold("Shoot", "ShootReleased", 0.5f);
		Assert.Equal("3", Text("Kills"));
		Vector3 died = Find("Humvee(Clone)").transform.position;
		Wait(1.5f);
		Assert.Equal(died, Find("Humvee(Clone)").transform.position);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void LosingAllHealthFailsTheStage() {
		EnterStage(1, 1);
		Call("GameScene", "StartGame");
		Call("Crosshair", "Shoot");
		Call("Crosshair", "ShootReleased");
		// Two soldiers at 5 a hit bring the health down in 65.8 s here.
		Wait(65.5f);
		Assert.Equal("5", Text("Health"));
		Assert.Null(GameObject.Find("MissionFailedUI(Clone)"));
		Wait(0.4f);
		Assert.Equal("0", Text("Health"));
		Assert.Equal(0, Get<UISlider>("HealthBar").sliderValue);
		Assert.NotNull(Find("MissionFailedUI(Clone)"));
		string time = Text("Time");
		Wait(2);
		Assert.Equal(time, Text("Time"));
		Call("MissionFailedUI(Clone)", "Home");
		Wait(0.1f);
		Assert.Equal("MainMenu", Engine.sceneName);
		Assert.Empty(Engine.errors);
	}
}
