/*
 * Drives one ground-vehicle enemy. It walks a navmesh path, turns to face the player every frame
 * and fires on a random timer of 20 to 29 seconds. Bullets, bazooka rounds and head shots drain
 * its power of 100. HumveeGrounded starts it moving. Each attack, and each non-lethal hit, stops
 * it, and MoveEnemy resumes it a second later. Once power reaches 0, isdied blocks further hits,
 * movement and the attack timer, the kill is counted in GameSceneController and the object is
 * destroyed after a delay.
 */
using UnityEngine;


public class UIHumvee : MonoBehaviour
{
	private bool isdied = false;
	private Enemy enemyModel;
	private bool canAttack = false;
	private bool isReached = false;
	
	/// <summary>
	/// AttackOnPlayer records this on every call, even one skipped while paused. With attack_Time
	/// at 0, the retry in Update can fire from the next frame on.
	/// </summary>
	private float attack_start_time = 0f;
	private float attack_Time = 0f;
	
	private HumverAI ref_humvee;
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
		
		ref_humvee = gameObject.GetComponent<HumverAI> ();
		// Random.Range on ints excludes the upper bound, so the first attack comes 20 to 29
		// seconds after the timer starts.
		timeDelayForAttackOnPlayer = Random.Range (20, 30);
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
		
		
		
		// Enables the agent and has HumverAI set its path again. This runs on landing, one second
		// after the last non-lethal hit and one second after each attack.
		ref_humvee.My_NMA.enabled = true;
		ref_humvee.SetPath ();
		
	}

	void setSpeed ()
	{
		ref_humvee.My_NMA.speed = speed_of_enemy;
	}
	
	public void headShot ()
	{
		if (isdied)
		{
			return;
		}
		
		// Each head shot removes only 5 of the 100 power, so twenty are needed; this path plays no
		// sound and shows no health bar.
		power = power - 5;
		
		if (power <= 0)
		{
			power = 0;
			
			isdied = true;
			
			ref_humvee.My_NMA.Stop (true);
			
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
		
		// The dmg argument is replaced by the current weapon's damage. With the default weapon 1
		// that is 30, so power goes 100, 70, 40, 10, -20, and the fourth hit kills.
		dmg = (int)getDamage ();
		
		Debug.Log ("Damage Received : " + dmg);

		if (power > 0)
		{
			power = power - dmg;

			if (power > 0)
			{
				// Cancelling the pending resume first means a burst of hits keeps the vehicle
				// stopped until one second after the last one.
				this.CancelInvoke ("setStateFalse");
				
				if (isReached == false)
				{
					ref_humvee.My_NMA.Stop (true);
				}

				this.Invoke ("setStateFalse", 1f);

			}
			
		}
		
		
		slidervalue.gameObject.SetActive (true);
		// Shows power as a fraction, so 70 power gives 0.7. The bar hides 1.4 seconds after the
		// latest hit.
		slidervalue.sliderValue = power / 100f;

		this.CancelInvoke ("disablePower");

		this.Invoke ("disablePower", 1.4f);

		if (power <= 0)
		{
			Debug.Log (" :: Enemy shoot " + Singleton<GameController>.Instance.gameSceneController.enemiesCount);

			slidervalue.gameObject.SetActive (false);

			isdied = true;
			
			canAttack = false;
			
			
			ref_humvee.My_NMA.Stop (true);
			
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
		Debug.Log ("Bazoooka bullet Hit on Humvee !!");

		if (isdied)
		{
			return;
		}
		
		
		dmg = 100; // Bazoooka damage is 100 always
		
		
		Debug.Log ("Damage Received : " + dmg);

		// Power never rises above 100, so one bazooka round always brings it to 0 or below and the
		// kill branch runs.
		if (power > 0)
		{
			power = power - dmg;

			if (power > 0)
			{
				this.CancelInvoke ("setStateFalse");
				
				if (isReached == false)
				{
					ref_humvee.My_NMA.Stop (true);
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
			
			
			// Unlike bulletHit, the stop here only runs while the agent is enabled.
			if (ref_humvee.My_NMA.enabled == true)
			{
				ref_humvee.My_NMA.Stop (true);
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

		// On this early return canAttack stays true from Update, so the second check in Update
		// retries the attack once play is unpaused and started.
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


		// canAttack ends false after a completed attack, whatever shootPlayer returned, so the
		// next attack waits for the timer.
		canAttack = false;

		// Resumes the path one second after firing, unless it has died since.
		this.Invoke ("MoveEnemy", 1f);
	}
	
	
	bool humvee_IsGrounded = false;
	
	/// <summary>
	/// Marks the vehicle as landed and starts it on its path.
	/// </summary>
	public void HumveeGrounded ()
	{
		humvee_IsGrounded = true;
		
		MoveEnemy ();
	}



	void Update ()
	{
		if (!isdied)
		{
			attackTimer += Time.deltaTime;	
			
			// Looks the player up again if the reference is gone, then turns the whole vehicle
			// toward it.
			if(playerTrans == null)
			playerTrans = GameObject.FindGameObjectWithTag("Player").transform;
			
			transform.LookAt(playerTrans);
			if (attackTimer >= timeDelayForAttackOnPlayer)
			{
				attackTimer = 0f;
				canAttack = true;


				AttackOnPlayer ();

				// Picks the next delay, again 20 to 29 seconds.
				timeDelayForAttackOnPlayer = Random.Range (20, 30);

			}
		}


		
		// This is reached only after AttackOnPlayer returned early, because a completed attack
		// clears canAttack. In that frame attack_start_time equals Time.time, so the retry waits
		// at least one frame.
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
		// Invoked 1.4 seconds after the latest hit, and cancelled and rescheduled by each later
		// hit.
		slidervalue.gameObject.SetActive (false);
	}

	void positionSetonDeath ()
	{
	}



	void setAttackStateFalse ()
	{

	}
}
