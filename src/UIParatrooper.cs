/*
 * Controls one parachuting infantry enemy. Update lowers it toward a ground height of 0.16 until
 * ParatrooperGroundedAndParashootDestroy marks it grounded, removes the parachute object and
 * starts it walking. Until then the agent speed is 0 and MoveEnemy does nothing. It attacks on a
 * timer of 5 to 14 seconds, gated by a PlayerPrefs flag and by pause and game state, and walks on
 * at once after each attack. Bullets drain power from 100. Bazooka rounds, head shots and spray
 * kill from any positive power. Death plays an animation, counts the kill and destroys the object.
 */
using UnityEngine;
using System;

public class UIParatrooper : MonoBehaviour
{
	private bool isdied = false;
	private bool canAttack = false;

	private float attack_start_time = 0f;
	private float attack_Time = 0f;
	
	public Transform particleRoot;
	
	/// <summary>
	/// OnTriggerEnter sets this at the attack point. Once it is true, hits no longer stop the agent
	/// and MoveEnemy returns before the walk animation.
	/// </summary>
	public bool isReached = false;
	
	
	public AudioClip deadClip;		// dead sound
	public AudioClip attackClip;	// attack sound

	public Transform rootjoint;
	
	/// <summary>
	/// Per-second Lerp factor for the descent, chosen in Start.
	/// </summary>
	private float timeToReachOnGround = 0f;

	/// <summary>
	/// ParatrooperGroundedAndParashootDestroy sets this to true. That ends the descent in Update
	/// and lets MoveEnemy run.
	/// </summary>
	public bool paratrooper_IsGrounded = false;

	private GameSceneController gameSceneController;		// reference to GameSceneController script


	private ParatrooperAI ref_ParatrooperAI;
	private AnimationManager_Enemies ref_AnimationManager_Enemies;
	public UISlider slidervalue;

	public GameObject paraTrooper;

	// for random attacks
	private int timeDelayForAttackOnPlayer = 0;  // time after which enemy will cast an attack
	/// <summary>
	/// timeDelayForAttackOnPlayer starts at 0 and is not set in Awake or Start, so the first Update
	/// already reaches the attack call.
	/// </summary>
	private float attackTimer = 0f;
	
	private EnemyTypeEventHandler ref_EnemyTypeEventhandler;

	private int damage_to_player = 1;
	private int power = 100;
	/// <summary>
	/// Applied when grounded; until then setSpeed in Awake holds the agent at 0.
	/// </summary>
	private float speed_of_enemy = 12f;
	
	private float bulletHitFactor = 1f;

	/// <summary>
	/// Target world height for the descent.
	/// </summary>
	private float destinationY = 0.16f;

	private Transform playerTransform;

	private bool isIdlePlayedOnce = false;

	void Awake ()
	{
		ref_EnemyTypeEventhandler = gameObject.GetComponent<EnemyTypeEventHandler> ();
		
		gameSceneController = Singleton<GameController>.Instance.gameSceneController;

		ref_ParatrooperAI = gameObject.GetComponent<ParatrooperAI> ();
		ref_AnimationManager_Enemies = gameObject.GetComponent<AnimationManager_Enemies> ();
		
		playerTransform = GameObject.FindGameObjectWithTag("Player").transform;
		setSpeed ();
	}

	void Start ()
	{
		// Float Random.Range includes both ends, so each trooper descends at its own rate between
		// 0.05 and 0.1.
		timeToReachOnGround = UnityEngine.Random.Range (0.05f, 0.1f);
	}
	
	
	void setSpeed ()
	{
		ref_ParatrooperAI.My_NMA.speed = 0f;
	}
	
	
	public void MoveEnemy ()
	{
		if (paratrooper_IsGrounded == true)
		{
			Debug.Log ("Move Enemy - Paratrooper");
			
			// Speed is restored before the isReached check. A trooper already at the attack point
			// gets speed 12 back but skips the walk animation and agent enabling below.
			ref_ParatrooperAI.My_NMA.speed = speed_of_enemy;
			
			if (isReached == true)
			{
				return;
			}
			
			if (rootjoint != null)
			{
				rootjoint.localEulerAngles = new Vector3(0f, 0f, 0f);
			}
			
			
			ref_AnimationManager_Enemies.PlayWalkingAnimation ();
			
			// Fetches the agent again if the AI reference is null, then enables it. No new path is
			// requested here.
			if (ref_ParatrooperAI.My_NMA == null)
			{
				ref_ParatrooperAI.My_NMA = GetComponent<NavMeshAgent> ();
			}
			
			if (ref_ParatrooperAI.My_NMA.enabled == false)
			{
				ref_ParatrooperAI.My_NMA.enabled = true;
			}
		}

	}
	
	
	/// <summary>
	/// Runs one second after the last non-lethal hit to resume movement unless the attack point was
	/// reached or the trooper has died since.
	/// </summary>
	void setStateFalse ()
	{
		if (isReached == false && !isdied)
		{
			MoveEnemy ();
		}
		
		// The rootjoint reset also runs when the trooper has died or arrived.
		if (rootjoint != null)
		{
			rootjoint.localEulerAngles = new Vector3(0f, 0f, 0f);
		}
	}
	
	void setAllStateFalse ()
	{

	}
	
	public void bulletHit (int dmg)
	{
		Debug.Log ("Paratrooper Bullet Hit");

		if (isdied)
		{
			return;
		}
		
		// The weapon decides the damage. Weapon 3 gives 60, so power drops 100 to 40 and the next
		// hit kills.
		dmg = (int)getDamage ();
		
		if (power > 0)
		{
			power = power - dmg;

			if (power > 0)
			{
				// Each non-lethal hit replays the hit animation and pushes the resume back to one
				// second after this hit.
				this.CancelInvoke ("setStateFalse");
				
				ref_AnimationManager_Enemies.PlayHittedAnimation ();
				
				if (isReached == false)
				{
					ref_ParatrooperAI.My_NMA.Stop (true);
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
			
			ref_ParatrooperAI.My_NMA.Stop (true);
			
			this.CancelInvoke ("setAttackStateFalse");

			if (Constants.isSoundOn())
			{
				audio.PlayOneShot (deadClip);
			}
			Singleton<GameController>.Instance.gameSceneController.IncrementEnemiesCount ();

			ref_AnimationManager_Enemies.PlayDiedAnimation ();
			
			
			if (rootjoint != null)
			{
				rootjoint.localEulerAngles = new Vector3(0f, 0f, 0f);
			}
			
			// positionSetonDeath runs a quarter second later, well before the 3 second destroy.
			this.Invoke ("positionSetonDeath", 0.25f);
			
			setAllStateFalse ();

			Destroy (this.gameObject, 3f);
		}
	}
	
	
	
	public void BazoookabulletHit (int dmg)
	{
		Debug.Log ("Paratrooper Bullet Hit");
		
		if (isdied)
		{
			return;
		}
		
		dmg = 100; // Bazoooka damage is 100 always
		
		// Power never exceeds 100, so subtracting 100 always reaches 0 or below and the non-lethal
		// branch is skipped.
		if (power > 0)
		{
			power = power - dmg;
			
			if (power > 0)
			{
				this.CancelInvoke ("setStateFalse");
				
				ref_AnimationManager_Enemies.PlayHittedAnimation ();
				
				if (isReached == false)
				{
					ref_ParatrooperAI.My_NMA.Stop (true);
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
			
			ref_ParatrooperAI.My_NMA.Stop (true);
			
			this.CancelInvoke ("setAttackStateFalse");

			if (Constants.isSoundOn())
			{
				audio.PlayOneShot (deadClip);
			}
			Singleton<GameController>.Instance.gameSceneController.IncrementEnemiesCount ();
			
			ref_AnimationManager_Enemies.PlayDiedAnimation ();
			
			
			if (rootjoint != null)
			{
				rootjoint.localEulerAngles = new Vector3(0f, 0f, 0f);
			}
			
			this.Invoke ("positionSetonDeath", 0.25f);
			
			setAllStateFalse ();
			
			Destroy (this.gameObject, 3f);
		}
	}


	
	void disablePower ()
	{
		slidervalue.gameObject.SetActive (false);

	}
	
	public void headShot ()
	{
		Debug.Log ("Paratrooper Head Shot");

		if (isdied)
		{
			return;
		}
		
		if (power > 0)
		{
			power = 0;
			
			slidervalue.gameObject.SetActive (false);
			
			isdied = true;
			
			canAttack = false;
			
			if (ref_ParatrooperAI.My_NMA == null)
			{
				ref_ParatrooperAI.My_NMA.enabled = true;
			}
			
			ref_ParatrooperAI.My_NMA.Stop (true);
			
			this.CancelInvoke ("setAttackStateFalse");

			if (Constants.isSoundOn())
			{
				audio.PlayOneShot (deadClip);
			}
			Singleton<GameController>.Instance.gameSceneController.IncrementEnemiesCount ();
			// Head shots alone add to headShotsCount as well as to the kill count.
			Singleton<GameController>.Instance.gameSceneController.headShotsCount ++;
			
			ref_AnimationManager_Enemies.PlayDiedAnimation ();
			
			
			setAllStateFalse ();
			
			Destroy (this.gameObject, 3f);
			
		}
	}
	
	public void sprayDetected ()
	{
		if (isdied)
		{
			return;
		}
		
		if (power > 0)
		{
			power = 0;
			
			Debug.Log (" :: Enemy sprayed " + Singleton<GameController>.Instance.gameSceneController.enemiesCount);

			slidervalue.gameObject.SetActive (false);

			isdied = true;
			
			canAttack = false;
			ref_ParatrooperAI.My_NMA.Stop (true);
			
			this.CancelInvoke ("setAttackStateFalse");

			if (Constants.isSoundOn())
			{
				audio.PlayOneShot (deadClip);
			}
			Singleton<GameController>.Instance.gameSceneController.IncrementEnemiesCount ();
			
			ref_AnimationManager_Enemies.PlayDiedAnimation ();
			
			setAllStateFalse ();
			
			// Sprayed troopers are removed after 2 seconds rather than 3.
			Destroy (this.gameObject, 2f);
			
		}
	}
	
	public void OnTriggerEnter (Collider col)
	{
		
		
		// The trigger is ignored while canAttack is true, which is while an attack is waiting to
		// be retried.
		if (col.tag == "AttackPoint" && !canAttack)
		{
			Debug.Log ("Yahoo");
			isReached = true;
			
			// Stops the agent and zeroes its speed so it holds at the attack point.
			ref_ParatrooperAI.My_NMA.Stop ();
			ref_ParatrooperAI.My_NMA.speed = 0f;
		}
		
		
		
	}
	
	void AttackOnPlayer ()
	{
		// GetInt returns 0 for a missing key, so no attack happens until IsOnecFired is set
		// nonzero. This return comes before attack_start_time is recorded and leaves canAttack
		// true, so Update calls again on every unpaused, started frame.
		if(PlayerPrefs.GetInt("IsOnecFired") == 0)
		{
			Debug.Log("Zalvilin");
			return;
		}
		Debug.Log(" shoot time " + attack_Time);
		attack_start_time = Time.time;

		if (Singleton<GameController>.Instance.isPaused || 
			gameSceneController.isGameOver || !gameSceneController.isGameStarted)
		{
			return;
		}

		if (rootjoint != null)
		{
			rootjoint.localEulerAngles = new Vector3(0f, 0f, 0f);
		}
		
		
		if (!isdied)
		{
			
			ref_AnimationManager_Enemies.PlayAttckingAnimation ();
		}
		
		
		// Damage comes from EnemyTypeEventHandler, not from this script's damage_to_player field.
		canAttack = Singleton<GameController>.Instance.gameSceneController.shootPlayer (ref_EnemyTypeEventhandler.damage_to_player);
		
		float randomVolumeEffect = UnityEngine.Random.Range (0.2f, 0.7f);

		if(Constants.isSoundOn())
		{
			audio.PlayOneShot(attackClip, randomVolumeEffect);
		}

		
		canAttack = false;

		// Walking resumes at once after the attack, not a second later.
		MoveEnemy ();
		
		
		
	}
	
	private float getDamage()
	{
		int damage = Singleton<WeaponManager>.Instance.GetCurrentWeaponDamage();
		return damage * bulletHitFactor;
	}

	
	void Update ()
	{
		if (!isdied)
		{
			
			
			
			attackTimer += Time.deltaTime;
			
			if (attackTimer >= timeDelayForAttackOnPlayer)
			{
				attackTimer = 0f;
				
				canAttack = true;

				{
					AttackOnPlayer ();
					// Later attacks come every 5 to 14 seconds, since the int Range excludes 15.
					timeDelayForAttackOnPlayer = UnityEngine.Random.Range (5, 15);
					// Reset each cycle though nothing reads it.
					isIdlePlayedOnce = false;
				}
				
			}
			
		}

		if (transform.position.y != destinationY && !paratrooper_IsGrounded)
		{
			// Each frame this moves a fraction timeToReachOnGround * deltaTime of the remaining
			// height. At 60 fps and 0.075 that is about 0.125% per frame, so the approach keeps
			// slowing and ends only when grounding sets paratrooper_IsGrounded.
			transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x, destinationY,transform.position.z), timeToReachOnGround * Time.deltaTime);
		}
		
		if (canAttack && !Singleton<GameController>.Instance.isPaused && 
			!gameSceneController.isGameOver && 
			gameSceneController.isGameStarted
			// filter for wave/attack time
				&& Time.time - attack_start_time > attack_Time)
		{
			
			AttackOnPlayer ();
		}

	}

	
	void positionSetonDeath ()
	{
	}
	
	
	void setAttackStateFalse ()
	{

	}

	public void ParatrooperGroundedAndParashootDestroy ()
	{


		paratrooper_IsGrounded = true;

		// Removes the parachute object 0.2 seconds later, then starts walking.
		Destroy (paraTrooper.gameObject, 0.2f);

		MoveEnemy ();
	}
}
