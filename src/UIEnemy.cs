/*
 * Tracks one enemy's health, death and attack timing. The agent starts at speed 0 and walks once
 * EnemyGrounded runs; entering an AttackPoint trigger marks the enemy as reached, and it then
 * idles. Power starts at 100: bulletHit takes the current weapon damage, BazoookabulletHit takes
 * 100, and headShot and sprayDetected kill outright. A kill stops the agent, plays the death
 * sound, raises the scene kill count and destroys the object after a delay. Update counts down to
 * each attack, which calls the scene controller's shootPlayer and schedules MoveEnemy a second
 * later.
 */
using UnityEngine;

public class UIEnemy : MonoBehaviour {
	private Enemy enemyModel;
	bool isdied = false;
	bool canAttack;
	EnemyAI refAI;
	float attack_start_time;
	float attack_Time ;
	public UISlider slidervalue;
	AnimationManager_Enemies ref_AnimationManager_Enemies;
	GameSceneController gameSceneController;
	public Transform particleRoot;

	public bool isReached = false;

	public AudioClip deadClip;
	public AudioClip attackClip;

	public Transform rootjoint;	
	
	
	private int damage_to_player = 1;
	
	/// <summary>
	/// Power 100 fills the health slider, since it is shown as power / 100.
	/// </summary>
	private int power = 100;
	
	int timeDelayForAttackOnPlayer;
	
	private float speed_of_enemy = 12.0f;
	
	float attackTimer;
	
	private EnemyTypeEventHandler ref_EnemyTypeEventhandler;
	private float bulletHitFactor = 1.0f;
	
	bool enemy_IsGrounded;
	bool isIdlePlayedOnce;
	void Awake()
	{
		ref_EnemyTypeEventhandler = gameObject.GetComponent<EnemyTypeEventHandler>();
		gameSceneController = Singleton<GameController>.Instance.gameSceneController;
		
		ref_AnimationManager_Enemies = gameObject.GetComponent<AnimationManager_Enemies>();
		refAI = gameObject.GetComponent<EnemyAI>();
		// The integer range excludes 20, so the first attack comes after 10 to 19 seconds.
		timeDelayForAttackOnPlayer = Random.Range(10,20);
		setSpeed();
	}
	
	public void EnemyGrounded()
	{
		enemy_IsGrounded = true;
		MoveEnemy();
	}
	
	void setSpeed()
	{
		// Speed stays 0 until EnemyGrounded, so the agent cannot move the enemy before it lands.
		refAI.My_NMA.speed = 0;
	}
	public void MoveEnemy()
	{
		if(isdied)
			return;
		refAI.My_NMA.speed = speed_of_enemy;
		// An enemy that has reached its point only plays the idle animation and sets no path.
		if(isReached)
		{
			ref_AnimationManager_Enemies.PlayIdleAnimation();
			return;
		}
		if(rootjoint != null)
		{
			rootjoint.localEulerAngles = new Vector3(0,0,0);
		}
		refAI.My_NMA.enabled = true;
		refAI.SetPath();
		ref_AnimationManager_Enemies.PlayWalkingAnimation();
	}

void setStateFalse()
{
	// Runs one second after a non-fatal hit and resumes walking unless the enemy has reached its
	// point or died.
	if(!isReached && !isdied)
	MoveEnemy();
	
	if(rootjoint != null)
	{
		rootjoint.localEulerAngles = new Vector3(0,0,0);
	}
}

void setAllStateFalse()
{
}

	public void bulletHit(int dmg)
	{

		if(isdied)
			return;
		// The passed value is replaced by the weapon damage times bulletHitFactor (1.0) and
		// truncated. At 35 damage, power goes 100, 65, 30, then -5 and dies on the third hit.
		dmg = (int)getDamage();
	    Debug.Log("Damage Received : "+dmg);

        if(power > 0)
		{
			power = power - dmg;
			if(power > 0)
			{
		    // Re-scheduling after a cancel makes recovery happen one second after the latest hit.
		    CancelInvoke("setStateFalse");
			ref_AnimationManager_Enemies.PlayHittedAnimation();
			if(!isReached && refAI.My_NMA.enabled)
				refAI.My_NMA.Stop(true);
	 
		Invoke("setStateFalse",1f);
			}

		}
		slidervalue.gameObject.SetActive(true);
		slidervalue.sliderValue = power / 100.0f;

		CancelInvoke("disablePower");
		// The health bar hides 1.4 s after the latest hit.
		Invoke("disablePower",1.4f);

		if(power <= 0)
		{
			Debug.Log(" :: Enemy shoot "+Singleton<GameController>.Instance.gameSceneController.enemiesCount);
			slidervalue.gameObject.SetActive(false);
			isdied = true;
			canAttack = false;
		   refAI.My_NMA.Stop(true);
		   CancelInvoke("setAttackStateFalse");
		   if(Constants.isSoundOn())
		   {
			   audio.PlayOneShot(deadClip);
		   }
			Singleton<GameController>.Instance.gameSceneController.IncrementEnemiesCount();
			ref_AnimationManager_Enemies.PlayDiedAnimation();
			if(rootjoint != null)
			{
			   rootjoint.localEulerAngles = new Vector3(0,0,0);
			}

           setAllStateFalse();
			// A shot kill is removed after 3 seconds; a sprayed enemy is removed after 2 seconds
			// and gets no death animation.
			Destroy(gameObject,3);
		// destroy the character
		}
  }

	public void BazoookabulletHit(int dmg)
	{
		
		if(isdied)
			return;
		// A flat 100 clears full power in a single hit.
		dmg = 100;
		
		Debug.Log("Damage Received : "+dmg);
		
		if(power > 0)
		{
			power = power - dmg;
			if(power > 0)
			{
		    CancelInvoke("setStateFalse");
			ref_AnimationManager_Enemies.PlayHittedAnimation();
			if(!isReached)
				refAI.My_NMA.Stop(true);
			
			Invoke("setStateFalse",1f);
			}
			
		}
		slidervalue.gameObject.SetActive(true);
		slidervalue.sliderValue = power / 100.0f;
		
		CancelInvoke("disablePower");
		Invoke("disablePower",1.4f);
		
		if(power <= 0)
		{
			Debug.Log(" :: Enemy shoot "+Singleton<GameController>.Instance.gameSceneController.enemiesCount);
			slidervalue.gameObject.SetActive(false);
			isdied = true;
			canAttack = false;
			if(refAI.My_NMA.enabled)
			{
			   refAI.My_NMA.Stop(true);
			}
			CancelInvoke("setAttackStateFalse");
			if(Constants.isSoundOn())
			{
				audio.PlayOneShot(deadClip);
			}
			Singleton<GameController>.Instance.gameSceneController.IncrementEnemiesCount();
			ref_AnimationManager_Enemies.PlayDiedAnimation();			
			if(rootjoint != null)
			{
				rootjoint.localEulerAngles = new Vector3(0,0,0);
			}
			
			setAllStateFalse();
			Destroy(gameObject,3);		
			// destroy the character
		}
	}
	void disablePower()
	{
		slidervalue.gameObject.SetActive(false);
	}
public void headShot()
{
	if(isdied)
		return;
	if(power > 0)
	{
		power = 0;
		slidervalue.gameObject.SetActive(false);
		isdied = true;
		canAttack = false;
		if(refAI.My_NMA.enabled)
		{
		   refAI.My_NMA.Stop(true);
		}
		CancelInvoke("setAttackStateFalse");
		if(Constants.isSoundOn())
		{
			audio.PlayOneShot(deadClip);
		}
		Singleton<GameController>.Instance.gameSceneController.IncrementEnemiesCount();
		// Headshots also raise the scene's separate headshot counter.
		Singleton<GameController>.Instance.gameSceneController.headShotsCount ++;
		ref_AnimationManager_Enemies.PlayDiedAnimation();
		setAllStateFalse();
		Destroy(gameObject,3);
	}
	
}
public void sprayDetected()
{
	if(isdied)
		return;
	if(power > 0)
	{
		power = 0;
		Debug.Log(" :: Enemy sprayed "+Singleton<GameController>.Instance.gameSceneController.enemiesCount);
		slidervalue.gameObject.SetActive(false);
		isdied = true;
		canAttack = false;
		refAI.My_NMA.Stop(true);
		CancelInvoke("setAttackStateFalse");
		if(Constants.isSoundOn())
		{
			audio.PlayOneShot(deadClip);
		}
		Singleton<GameController>.Instance.gameSceneController.IncrementEnemiesCount();
		setAllStateFalse();
		Destroy(gameObject,2);
		
	}
	
}
	public void OnTriggerEnter(Collider col)
	{

		// Arrival is only registered while no attack is pending.
		if(col.tag == "AttackPoint" && !canAttack)
		{
			Debug.Log("Yahoo");
			isReached = true;
			if(refAI.My_NMA.enabled)
			{
				refAI.My_NMA.Stop();
				refAI.My_NMA.speed = 0;
			}
		}
	}
	
	void AttackOnPlayer()
	{
		// While the IsOnecFired key is 0, the method returns before recording the start time, so
		// no attack happens.
		if(PlayerPrefs.GetInt("IsOnecFired") == 0)
		{
			return;
		}
		Debug.Log(" shoot time "+attack_Time);
	   attack_start_time = Time.time;
		if(Singleton<GameController>.Instance.isPaused || gameSceneController.isGameOver || !gameSceneController.isGameStarted)
			return;
		if(rootjoint != null)
		{
			rootjoint.localEulerAngles = new Vector3(0,0,0);
		}
		if(!isdied)
		{
			ref_AnimationManager_Enemies.PlayAttckingAnimation();
		}
		canAttack = Singleton<GameController>.Instance.gameSceneController.shootPlayer(ref_EnemyTypeEventhandler.damage_to_player);
		
		float randomVolumeEffect = Random.Range(0.2f,0.7f);
			if(Constants.isSoundOn())
			{
		          audio.PlayOneShot(attackClip,randomVolumeEffect);
			}
		canAttack=false;
		// After a second the enemy resumes walking or idles if it reached its point, unless it has
		// died since.
		Invoke("MoveEnemy",1);
	}
	
	private float getDamage()
	{
	 	int damage = Singleton<WeaponManager>.Instance.GetCurrentWeaponDamage();
		return damage * bulletHitFactor;
	}

	// Update is called once per frame
	void Update () {
		
		if(!isdied)
		{
		 // The timer runs only while the enemy is alive.
		 attackTimer += Time.deltaTime;

		 if(attackTimer >= timeDelayForAttackOnPlayer)
		 {
			 attackTimer = 0.0f;
			 canAttack = true;
			 AttackOnPlayer();
			 // Later delays are 5 to 14 seconds, or 4 to 7 once the enemy has reached its point.
			 timeDelayForAttackOnPlayer = UnityEngine.Random.Range(5,15);
			 if(isReached)
			 {
				 timeDelayForAttackOnPlayer = UnityEngine.Random.Range(4,8);
			 }
			 isIdlePlayedOnce = false;

		 }
		}
		// When an AttackOnPlayer call returned early, canAttack stays true, and this branch calls
		// it again on later frames until it runs or the enemy dies.
		if (canAttack)
		{
			if(!Singleton<GameController>.Instance.isPaused && !gameSceneController.isGameOver && gameSceneController.isGameStarted == true)
			{
				if ( Time.time - attack_start_time > attack_Time)
				{
					// the character should atack the player
					AttackOnPlayer();
				}
			}
		}
	}
	void positionSetonDeath()
	{
		if(rootjoint != null)
		{
		}
	}
	void setAttackStateFalse()
	{
	}
}
