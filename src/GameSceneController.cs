/*
 * Runs one stage of play. Start loads the selected mission and stage from MissionReader, fills the
 * objective labels and starts LoadEnvironment, which spawns the environment, the first wave and
 * the player before showing touch-to-play. StartGame begins timing, and enemies move only once the
 * player has fired, through GetAndMoveEnemiesWhenFired. Each frame, Update checks the mode's wave
 * rule, player death and the timer, while kills arrive through IncrementEnemiesCount and hits
 * through shootPlayer. Once isGameOver or isMissionCleared is set, Update does nothing further
 * except handle the Escape key.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameSceneController : MonoBehaviour {

	private float startTime;
	private float elapsedTime;
	private int timeDependent;
	private int missionMode;
	private UIController uiController;
	/// <summary>
	/// One-based index of the wave in play; InitEnemies spawns Waves[currentWaveNo - 1].
	/// </summary>
	private  int currentWaveNo = 1;
	private int totalWavesInMission = 1;
	public int playerhealth = 100;
	private float stageTime = 30f;
	private int totalEnemiesInMission = 1;
	/// <summary>
	/// Cumulative enemy count from wave 1 through the current wave, compared against the total kill
	/// count in mode 0.
	/// </summary>
	private int enemiesCountUptoCurrentWave = 1;
	public GameObject camGunView;
	public GameObject camBazookaView;
	public GameObject btnBazooka;
	public GameObject Player;
	public GameObject loadingBg;
	public Mission currentMission;
	public Stage currentStage;
	public List<Wave> Waves;
	public Wave currWaves;
	private Vector3 playerPos;
	public Transform[] Mission1_enemyPos_Even;
	public Transform[] Mission1_enemyPos_Odd;
	public Transform[] Mission1_enemyPos_Even_Destination;
	public Transform[] Mission1_enemyPos_Odd_Destination;
	public Transform[] Mission2_enemyPos_Even;
	public Transform[] Mission2_enemyPos_Odd;
	private float timeForWaveGeneration;
	private float waveStartTime;
	private float timeDecreasingFactor;
	public int enemiesCount;
	public GameObject FPSCam;
	public bool isGameStarted;
	public bool isGameOver;
	public bool isMissionCleared;
	public int selectedMission=1;
	/// <summary>
	/// One plus the number of full passes through all waves in the survive modes; it scales the
	/// kill threshold that forces the next wave.
	/// </summary>
	private int waveMultiplier=1;
	public bool isOnceFired=false;

	public Texture2D[] loadingScreenTextures;
	public UITexture loadingScreenTex;
	public UILabel rewardStageClearing;
	private int rewardStageClearing_Text;
	public UILabel[] ObjectivesToDispaly_Label;
	private int enemyType1_CurrMission;
	private int enemyType2_CurrMission;
	private int enemyType3_CurrMission;
	private int enemyType4_CurrMission;
	int enemyType;

	public int headShotsCount { get; set; }
	void Awake () {
		Singleton<GameController>.Instance.gameSceneController = this;
		if(Singleton<MissionReader>.Instance.currentMission!=null)
		{
		}
	}
	
	// Use this for initialization
	void Start () {
		
		isOnceFired=false;
		PlayerPrefs.SetInt("GiftTut",1);
		Debug.Log(" Play Scene : Awake");
		Singleton<GameController>.Instance.isPaused=false;
		Singleton<MissionReader>.Instance.setCurrentMission (Singleton<GameController>.Instance.SelectedMission);
		if(Singleton<MissionReader>.Instance.currentMission!=null)
		{
			Debug.Log(" Play Scene : Awake not null");
			currentMission = Singleton<MissionReader>.Instance.currentMission;
			currentStage = Singleton<MissionReader>.Instance.getCurrentStage();
			Waves = currentStage.waves;
			stageTime =currentStage.stageTime;
			totalWavesInMission = Waves.Count;
			// Starts as the first wave's size because currentWaveNo begins at 1.
			enemiesCountUptoCurrentWave = Waves[0].enemies.Count;
			totalEnemiesInMission = currentStage.totalEnemies;
			playerPos = currentStage.playerPos;
			missionMode = Singleton<GameController>.Instance.GetGameMode();
			timeForWaveGeneration = currentStage.timeForWaveGeneration;
			timeDecreasingFactor = currentStage.timeDecreasingFactor;
			rewardStageClearing_Text = currentStage.bonus;
			rewardStageClearing.text = rewardStageClearing_Text.ToString();
			
			enemyType1_CurrMission = currentStage.enemyType1;
			enemyType2_CurrMission = currentStage.enemyType2;
			enemyType3_CurrMission = currentStage.enemyType3;
			enemyType4_CurrMission = currentStage.enemyType4;
			// Each objective flag equal to 1 fills a fixed label slot: 0 foot soldiers, 1
			// paratroopers, 2 humvees, 3 tanks. Humvees or tanks also reveal the bazooka button.
			if(enemyType1_CurrMission == 1)
			{
				ObjectivesToDispaly_Label[0].text = "Foot Soldiers";
			}
			if(enemyType2_CurrMission == 1)
			{
				ObjectivesToDispaly_Label[1].text = "Paratroopers";
			}
			if(enemyType3_CurrMission == 1)
			{
				ObjectivesToDispaly_Label[2].text = "Humvees";
				 
				btnBazooka.SetActive(true);
			}
			if(enemyType4_CurrMission == 1)
			{
				ObjectivesToDispaly_Label[3].text = "Tanks";
				 
				btnBazooka.SetActive(true);
			}
		}
		else
		{
		}	
		uiController = GameObject.FindGameObjectWithTag("UIRoot").GetComponent<UIController>();
		showLoading ();
		selectedMission =Singleton<GameController>.Instance.SelectedMission;
		// Only missions 1 and 2 have a loading image; any other mission keeps the texture already
		// set.
		if(selectedMission == 1)
		{
			loadingScreenTex.mainTexture = loadingScreenTextures[0];
		}
		else if(selectedMission == 2)
		{
			loadingScreenTex.mainTexture = loadingScreenTextures[1];
		}
		if(Constants.isMusicOn())
		{
			audio.Play();
		}
		GetAllComponents ();
		StartCoroutine (LoadEnvironment());
		HeyzapAds.start( "YOUR_HEYZAP_PUBLISHER_ID" , HeyzapAds.FLAG_NO_OPTIONS );
	}
	
	void showLoading () {
		uiController.ShowLoading ();
	}
	
	void HideLoading () {
		uiController.ShowTouchToPlay ();
	}
	
	IEnumerator InitEnemies () {

		// Spawns are spaced 0.15 s apart, so a wave of 10 enemies takes 1.35 s to appear. The
		// wave's move Invoke waits 1.4 s, or 0.15 s a spawn for longer waves, so none miss it.
		foreach(Enemy enemyRef in Waves[currentWaveNo-1].enemies){
			// The prefab is loaded by the name stored on each Enemy. Its Awake has already run
			// when SetEnemyModel is called on the next line, so the handler holds the mission and
			// stage it positions by.
			GameObject enemy = Instantiate(Resources.Load(enemyRef.prefabName)) as GameObject;
			enemy.GetComponent<EnemyTypeEventHandler>().SetEnemyModel(enemyRef);
			yield return new WaitForSeconds(0.15f);
		}
	}
	
	
	void GetAllComponents () {
		Player = GameObject.FindGameObjectWithTag("Player");
	}
	
	/// <summary>
	/// Staged loading timeline: environment at 1.8 s, first wave and player placement at 2.5 s,
	/// touch-to-play at 5.5 s, and the loading overlay hidden at 5.9 s.
	/// </summary>
	IEnumerator LoadEnvironment () {
		yield return new WaitForSeconds(1.8f);
		GameObject environment = Instantiate(Resources.Load("Mission"+selectedMission)) as GameObject;
		yield return new WaitForSeconds(0.7f);
		StartCoroutine (InitEnemies());
		SetPlayer();
		yield return new WaitForSeconds(3);
		HideLoading();
		yield return new WaitForSeconds(0.4f);
		uiController.HideLoading();
	}
	
	void SetPlayer () {
		Player.transform.localPosition = playerPos;
		// The camera child's height comes from the stage's fpsY, independent of the body's
		// position.
		Player.GetComponent<MyFpsController>().FpsMain.transform.localPosition = new Vector3(0, currentStage.fpsY,0);
	}
	
	public void StartGame () {
		uiController.HideTouchToPlay();
		startTime = Time.time;
		waveStartTime = Time.time;
		isGameStarted = true;
		// If the player fired before touching to play, the enemies start moving now; otherwise
		// they wait for the first shot.
		if(isOnceFired)
		{
			GetAndMoveEnemies();
		}
	}
	
	public void GetAndMoveEnemiesWhenFired () {
		isOnceFired=true;
		GetAndMoveEnemies();
	}
	
	private  void GetAndMoveEnemies () {
		GameObject[] enemiesRefs = GameObject.FindGameObjectsWithTag("Enemy");
		for(int i = 0; i < enemiesRefs.Length; i++)
		{
			enemiesRefs[i].GetComponent<EnemyTypeEventHandler>().MoveEnemy();
		}
		// Restarting the wave clock here makes survive-mode timeouts count from when the wave
		// actually starts moving.
		waveStartTime = Time.time;
	}
	

	
	private void GenerateNextWave()
	{
		currentWaveNo++ ;
		if (currentWaveNo <= totalWavesInMission) {
			enemiesCountUptoCurrentWave = GetEnemiesCountInCurrentWave ();
			
			StartCoroutine (InitEnemies());
			Invoke("GetAndMoveEnemies",Mathf.Max(1.4f,Waves[currentWaveNo-1].enemies.Count*0.15f));
		} else {
			// Setting this flag stops Update from checking waves, health or time, and the
			// completion screen follows 2 s later.
			isMissionCleared = true;
			Invoke ("ClearMission",2);
		}
	}
	
	private void GenerateWaveForSurviveMode () {
		currentWaveNo ++ ;
		waveStartTime = Time.time;
		if (currentWaveNo <= totalWavesInMission) {
			enemiesCountUptoCurrentWave = GetEnemiesCountInCurrentWave ();
			StartCoroutine (InitEnemies());
			Invoke("GetAndMoveEnemies",Mathf.Max(1.4f,Waves[currentWaveNo-1].enemies.Count*0.15f));
		} else {
			
			// After the last wave, the cycle restarts at wave 1 with a higher multiplier. The wave
			// interval shrinks by timeDecreasingFactor unless that would take it under 10 s: from
			// 20 with factor 4 it goes to 16, then 12, then stays at 12.
			currentWaveNo = 1;
			waveMultiplier ++ ;
			enemiesCountUptoCurrentWave = GetEnemiesCountInCurrentWave ();
			StartCoroutine (InitEnemies());
			Invoke("GetAndMoveEnemies",Mathf.Max(1.4f,Waves[currentWaveNo-1].enemies.Count*0.15f));
			timeForWaveGeneration = (timeForWaveGeneration - timeDecreasingFactor >= 10f) ? (timeForWaveGeneration - timeDecreasingFactor) : timeForWaveGeneration;
			
		}
	}
	
	/// <summary>
	/// Sums the enemies in waves 1 through currentWaveNo; for waves of 4, 6 and 5 with
	/// currentWaveNo 2, it returns 10.
	/// </summary>
	private int GetEnemiesCountInCurrentWave ()	{
		int enemyCount = 0;
		for(int i = 0; i < currentWaveNo; i++){
			enemyCount = enemyCount + Waves[i].enemies.Count;
		}
		return enemyCount;
	}
	

	private void ClearMission ()	{
		HZInterstitialAd.show ("default");
		GameObject refClearedMissionUI = Instantiate(Resources.Load("MissionCompleteUI")) as GameObject;
		refClearedMissionUI.transform.parent = GameObject.FindGameObjectWithTag("UIRoot").transform;
		refClearedMissionUI.transform.localPosition =new Vector3(0,0,0);
		refClearedMissionUI.transform.localScale = new Vector3(1,1,1);
	}
	
	private void GameOver () {
		GameObject refGameChoiceUI = Instantiate(Resources.Load("MissionFailedUI")) as GameObject;
		refGameChoiceUI.transform.parent = GameObject.FindGameObjectWithTag("UIRoot").transform;
		refGameChoiceUI.transform.localPosition =new Vector3(0,0,0);
		refGameChoiceUI.transform.localScale = new Vector3(1,1,1);
		
		GameObject obj = GameObject.FindGameObjectWithTag("Admob");
		if (obj != null)
		{
			obj.SendMessage("ShowInterstitial");
		}
	}
	
	public void IncrementEnemiesCount () {
		Debug.Log(" :: Enemy shoot  GameController"+enemiesCount);
		// In mode 0, kills are counted only while the count has not exceeded the stage total;
		// other modes count every kill.
		if(missionMode == 0)
		{
			if(enemiesCount <= totalEnemiesInMission)
			{
				this.enemiesCount++;
				uiController.setEnemiesKilled(enemiesCount);
			}
		}
		else
		{
			enemiesCount++;
			uiController.setEnemiesKilled(enemiesCount);
		}
	}
	/// <summary>
	/// Returns true while the player survives the hit. Once health reaches 0 or below, the display
	/// shows 0, further hits neither shake the camera nor lower health, and Update ends the game on
	/// its next pass.
	/// </summary>
	public bool shootPlayer(int damageFactor)
	{
		if(playerhealth > 0)
		{
			FPSCam.GetComponent<CameraShake>().enabled = true;
			playerhealth = playerhealth - damageFactor;
		}
		
		if(playerhealth > 0)
		{
			uiController.setPlayerHealth(playerhealth);
			return true;
		}
		else
		{
			uiController.setPlayerHealth(0);
			return false;
		}
	}

	public void sprayOnAllEnemies () {
		
		var enemiesRef = GameObject.FindGameObjectsWithTag("Enemy");
		
		for(var i =0 ; i < enemiesRef.Length; i++)
		{
			enemiesRef[i].GetComponent<UIEnemy>().sprayDetected();
		}
	}
	
	private void performAccordingToMode () {
		switch(missionMode)
		{
			case 0:
				// Mode 0 advances only when total kills reach the cumulative count through the
				// current wave.
				if(enemiesCount >= enemiesCountUptoCurrentWave)
				{
					GenerateNextWave();
				}
				break;
			case 1://survive mode wave start time depends on curr time and wave gen. time
			case 2:

				// Survive modes advance when the wave interval has passed since the wave started,
				// or when kills reach waveMultiplier times the stage total.
				if((Time.time - waveStartTime) >= timeForWaveGeneration || enemiesCount >= (waveMultiplier*totalEnemiesInMission))
				{
					GenerateWaveForSurviveMode();
				}
				break;
		}
	}
	
	void Update() {
		
		if(Input.GetKeyDown(KeyCode.Escape)){
			// Escape returns to scene 0 from any state, before the game-over and start checks.
			Application.LoadLevel(0);
		}
		if(isGameOver || isMissionCleared)
			return;
		if(!isGameStarted)
			return;
		performAccordingToMode();
		if(playerhealth <= 0)
		{
			isGameOver = true;
			GameOver();
		}
		
		if(isGameStarted && startTime >= 0 && !isGameOver)
		{
			elapsedTime = Time.time - startTime;
			
			int displayTime = System.Convert.ToInt32(elapsedTime);
			
			if(missionMode == 1)
			{
				// Mode 1 shows a countdown, and Convert.ToInt32 rounds to the nearest integer.
				// With stageTime 30, the display reaches 0 at about 29.5 s elapsed and the stage
				// is lost in that same frame.
				displayTime = System.Convert.ToInt32(stageTime - elapsedTime); 
			}
			
			if(displayTime > 0)
			{
				uiController.setTime(displayTime);
			}
			else
			{
				
				if(missionMode == 1)
				{
					startTime = -1;
				}
				uiController.setTime(0);
			}
			
		}
		
		// A startTime of -1 marks an expired countdown; other modes never set it, so only mode 1
		// can lose on time.
		if(startTime == -1 && !isGameOver )
		{
			isGameOver = true;
			
			GameOver();
		}
	}
	
}
