/*
 * Drives one tank enemy along a navmesh path. It turns to face the player every frame and fires on
 * a random timer of 30 to 49 seconds. Bullets, bazooka rounds and head shots drain its power of
 * 100. TankGrounded starts it moving. Each attack, and each non-lethal hit, stops it, and
 * MoveEnemy resumes it a second later. Once power reaches 0, isdied blocks further hits, movement
 * and the attack timer, the kill is counted and the object is destroyed after a delay.
 */
using UnityEngine;


public class UITank : MonoBehaviour
{
	private bool isdied = false;
	private Enemy enemyModel;
	private bool canAttack = false;
	private bool isReached = false;
	
	/// <summary>
	/// AttackOnPlayer sets this on every call, including skipped ones. With attack_Time at 0, the
	/// retry in Update fires one frame later at the earliest.
	/// </summary>
	private float attack_start_time = 0f;
	private float attack_Time = 0f;
	
	private TankAI ref_tank;
	private EnemyTypeEventHandler ref_EnemyTypeEventhandler;
	
	private GameSceneController gameSceneController;		// reference to GameSceneController script

	public Transform rootjoint;
	
	// for random attacks
	private int timeDelayForAttackOnPlayer = 0;   // time after which enemy will cast an attack
	private float attackTimer = 0f;
	
	private int power = 100;
	private int damage_to_player = 50;

	private float speed_of_enemy = 3f;
	
	public UISlider slidervalue;
	
	private float bulletHitFactor = 1f;
	
	public AudioClip deadClip;		// dead sound
	public AudioClip attackClip;	// attack sound

	private Transform playerTrans;

	void Awake ()
	{
		ref_EnemyTypeEventhandler = gameObject.GetComponent<EnemyTypeEventHandler> ();
		
		gameSceneController = Singleton<GameController>.Instance.gameSceneController;
		
		ref_tank = gameObject.GetComponent<TankAI> ();
		// The int Range excludes 50, so the first attack comes 30 to 49 seconds after the timer
		// starts.
		timeDelayForAttackOnPlayer = Random.Range (30, 50);
		setSpeed ();
		playerTrans = GameObject.FindGameObjectWithTag("Player").transform;

	}
	
	
	
	public void MoveEnemy ()
	{
		if (isReached == true || isdied)
		{
			return;
		}
		
		if (rootjoint != null)
		{
			rootjoint.localEulerAngles = new Vector3(0f, 0f, 0f);
		}
		
		
		
		// Enables the agent and asks TankAI for its path again.
		ref_tank.My_NMA.enabled = true;
		ref_tank.SetPath ();
		
	}

	void setSpeed ()
	{
		ref_tank.My_NMA.speed = speed_of_enemy;
	}
	
	public void headShot ()
	{
		if (isdied)
		{
			return;
		}
		
		// Head shots cost only 5 power, so twenty are needed, with no sound or bar.
		power = power - 5;
		
		if (power <= 0)
		{
			power = 0;
			
			isdied = true;
			
			ref_tank.My_NMA.Stop (true);
			
			Singleton<GameController>.Instance.gameSceneController.IncrementEnemiesCount ();
			
			Destroy (this.gameObject, 1f);
		}
	}
	
	private float getDamage()
	{
		int damage = Singleton<WeaponManager>.Instance.GetCurrentWeaponDamage();
		return damage * bulletHitFactor;
	}
	
	public void bulletHit (int dmg)
	{
		if (isdied)
		{
			return;
		}
		
		// The dmg argument is replaced by the weapon's damage. Weapon 0 gives 20, so five hits
		// kill. Weapon 4 gives 110, so one hit kills.
		dmg = (int)getDamage ();
		
		Debug.Log ("Damage Received : " + dmg);

		if (power > 0)
		{
			power = power - dmg;

			if (power > 0)
			{
				// Cancelling first means repeated hits hold the tank until one second after the
				// last one.
				this.CancelInvoke ("setStateFalse");
				
				if (isReached == false)
				{
					ref_tank.My_NMA.Stop (true);
				}

				this.Invoke ("setStateFalse", 1f);

			}
			
		}
		
		
		slidervalue.gameObject.SetActive (true);
		// The bar shows power over 100, for example 40 power gives 0.4, and hides 1.4 seconds
		// after the latest hit.
		slidervalue.sliderValue = power / 100f;

		this.CancelInvoke ("disablePower");

		this.Invoke ("disablePower", 1.4f);

		if (power <= 0)
		{
			Debug.Log (" :: Enemy shoot " + Singleton<GameController>.Instance.gameSceneController.enemiesCount);

			slidervalue.gameObject.SetActive (false);

			isdied = true;
			
			canAttack = false;
			
			
			ref_tank.My_NMA.Stop (true);
			
			this.CancelInvoke ("setAttackStateFalse");

			if (Constants.isSoundOn())
			{
				audio.PlayOneShot (deadClip);
			}
			
			Singleton<GameController>.Instance.gameSceneController.IncrementEnemiesCount ();

			if (rootjoint != null)
			{
				rootjoint.localEulerAngles = new Vector3(0f, 0f, 0f);
			}
			
			
			setAllStateFalse ();

			Destroy (this.gameObject, 3f);
		}
	}
	
	public void BazoookabulletHit (int dmg)
	{
		if (isdied)
		{
			return;
		}
		
		
		dmg = 100; // Bazoooka damage is 100 always
		
		
		Debug.Log ("Damage Received : " + dmg);

		if (power > 0)
		{
			// Power starts at 100 and only falls, so this subtraction always kills.
			power = power - dmg;

			if (power > 0)
			{
				this.CancelInvoke ("setStateFalse");
				
				if (isReached == false)
				{
					ref_tank.My_NMA.Stop (true);
				}
				
				this.Invoke ("setStateFalse", 1f);

			}
			
		}


		slidervalue.gameObject.SetActive (true);
		slidervalue.sliderValue = power / 100f;
		
		this.CancelInvoke ("disablePower");
		
		this.Invoke ("disablePower", 1.4f);
		

		if (power <= 0)
		{
			Debug.Log (" :: Enemy shoot " + Singleton<GameController>.Instance.gameSceneController.enemiesCount);

			slidervalue.gameObject.SetActive (false);

			isdied = true;
			
			canAttack = false;
			
			
			// The stop runs only while the agent is enabled.
			if (ref_tank.My_NMA.enabled == true)
			{
				ref_tank.My_NMA.Stop (true);
			}
			
			
			this.CancelInvoke ("setAttackStateFalse");

			if (Constants.isSoundOn())
			{
				audio.PlayOneShot (deadClip);
			}
			
			Singleton<GameController>.Instance.gameSceneController.IncrementEnemiesCount ();

			if (rootjoint != null)
			{
				rootjoint.localEulerAngles = new Vector3(0f, 0f, 0f);
			}
			
			
			setAllStateFalse ();

			Destroy (this.gameObject, 3f);
		}
	}
	
	private void setAllStateFalse ()
	{

		
	}

	void AttackOnPlayer ()
	{
		Debug.Log (" shoot time " + attack_Time);
		attack_start_time = Time.time;

		// After this early return canAttack is still true, so Update retries once play resumes.
		if (Singleton<GameController>.Instance.isPaused || 
			gameSceneController.isGameOver || !gameSceneController.isGameStarted)
		{

			return;
		}
		
		if (rootjoint != null)
		{
			rootjoint.localEulerAngles = new Vector3(0f, 0f, 0f);
		}

		canAttack = Singleton<GameController>.Instance.gameSceneController.shootPlayer (damage_to_player);

		float randomVolumeEffect = Random.Range (0.2f, 0.7f);

		if(Constants.isSoundOn())
		{
			audio.PlayOneShot(attackClip, randomVolumeEffect);
		}


		// A completed attack always leaves canAttack false, so the next one waits for the timer.
		canAttack = false;

		// The tank resumes its path one second after firing, unless it has died since.
		this.Invoke ("MoveEnemy", 1f);
	}
	
	
	/// <summary>
	/// Set by TankGrounded but never read.
	/// </summary>
	bool tank_IsGrounded = false;
	
	/// <summary>
	/// Marks the tank as landed and starts it on its path.
	/// </summary>
	public void TankGrounded ()
	{
		tank_IsGrounded = true;
		
		MoveEnemy ();
	}



	void Update ()
	{
		if (!isdied)
		{
			attackTimer += Time.deltaTime;	

			if(playerTrans == null)
				playerTrans = GameObject.FindGameObjectWithTag("Player").transform;

			// Turns the whole tank toward the player each frame while alive.
			transform.LookAt(playerTrans);
			if (attackTimer >= timeDelayForAttackOnPlayer)
			{
				attackTimer = 0f;
				canAttack = true;


				AttackOnPlayer ();

				timeDelayForAttackOnPlayer = Random.Range (30, 50);

			}
		}


		
		// This runs only for an attack that returned early. The retry needs Time.time to move past
		// attack_start_time.
		if (canAttack && !Singleton<GameController>.Instance.isPaused && 
			!gameSceneController.isGameOver && 
			gameSceneController.isGameStarted && Time.time - attack_start_time > attack_Time
				)
		{

			AttackOnPlayer ();
		}



	}
	
	
	// Resumes the path one second after the last non-lethal hit, unless the vehicle has arrived or died.
	void setStateFalse ()
	{
		if (isReached == false && !isdied)
		{
			MoveEnemy ();
		}
	}

	void disablePower ()
	{
		// Invoked 1.4 seconds after the latest hit.
		slidervalue.gameObject.SetActive (false);
	}

	void positionSetonDeath ()
	{
	}



	void setAttackStateFalse ()
	{

	}
}
