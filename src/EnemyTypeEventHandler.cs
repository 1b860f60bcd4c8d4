/*
 * Configures a spawned enemy from its Enemy data and routes movement to the matching type-specific
 * UI component. Awake caches the scene controller, the mission and stage numbers, and the sibling
 * UIEnemy, UIParatrooper, UIHumvee and UITank components. SetEnemyModel must come after Awake,
 * because it copies the model's stats and then places the enemy using those cached numbers.
 * MoveEnemy is called later, once per enemy, when the scene controller starts a wave moving.
 */
using UnityEngine;

public class EnemyTypeEventHandler : MonoBehaviour {
	public int type_Of_Enemy;
	public int damage_to_player = 1;
	private int power = 100;
	private float speed_of_enemy = 1f;
	private Enemy enemyModel;
	private float bulletHitFactor=1;
	
	private bool isdied = false;
	private bool canAttack = false;
	private float attack_start_time;
	private float attack_Time;
	private UIEnemy ref_enemyUI;
	private UITank ref_tankUI;
	private UIParatrooper ref_paratrooperUI;
	private UIHumvee ref_humveeUI;
	private int missionNumber ;
	int stageNumber;
	private GameSceneController ref_GameSceneController;
	void Awake()
	{
		
		ref_GameSceneController = GameObject.FindGameObjectWithTag ("GameController").GetComponent<GameSceneController> ();
		missionNumber = ref_GameSceneController.selectedMission;
		// The stage number comes from the saved stageNumb preference, not from the scene
		// controller, and SetEnemyPos only places enemies for stages 1 to 10.
		stageNumber = PlayerPrefs.GetInt ("stageNumb");
		ref_enemyUI = GetComponent<UIEnemy> ();
		ref_paratrooperUI = GetComponent<UIParatrooper> ();
		ref_humveeUI = GetComponent<UIHumvee> ();
		ref_tankUI = GetComponent<UITank> ();
	}
	public void SetEnemyModel(Enemy model)
	{
		enemyModel = model;
		damage_to_player=model.damage;
		attack_Time=model.attackTime;
		bulletHitFactor=model.hitFactor;
		speed_of_enemy=model.speed;
		type_Of_Enemy=model.enemyType;	
		SetEnemyPos();
	}
	/// <summary>
	/// Shared by every enemy instance, so consecutive spawns cycle through the spawn points instead
	/// of each starting at the same one.
	/// </summary>
	static int arrIndex =0;
	void SetEnemyPos () {
		// Incremented before use and reset at 5, so successive spawns use indices 1, 2, 3, 4, 0, 1
		// and so on; the position arrays need at least five entries.
		arrIndex++;
		Debug.Log("arrIndex : "+arrIndex);
		if(arrIndex>=5)
		{
			arrIndex=0;
		}
		if(missionNumber==1)
		{
			// Odd stages 1 to 9 use the odd spawn set and even stages 2 to 10 the even set; any
			// other stage, or a mission other than 1 or 2, leaves the prefab's own position.
			if(stageNumber==1 || stageNumber==3 || stageNumber==5 || stageNumber==7 || stageNumber==9)
			{
							if(type_Of_Enemy==1 || type_Of_Enemy==2 || type_Of_Enemy==3 || type_Of_Enemy==4 || type_Of_Enemy==5 || type_Of_Enemy==8 || type_Of_Enemy==9)
							{
							transform.localPosition=ref_GameSceneController.Mission1_enemyPos_Odd[arrIndex].position;
							}
							else if(type_Of_Enemy==6 || type_Of_Enemy==7)
							{ 
							// Types 6 and 7 keep the spawn point's x and z but start at height
							// 200, above the points the other types use; a type outside 1 to 9 is
							// not moved at all.
							transform.localPosition=new Vector3(ref_GameSceneController.Mission1_enemyPos_Odd[arrIndex].position.x,200,ref_GameSceneController.Mission1_enemyPos_Odd[arrIndex].position.z);
							}
			}
			if(stageNumber==2 || stageNumber==4 || stageNumber==6 || stageNumber==8 || stageNumber==10)
			{			
						if(type_Of_Enemy==1 || type_Of_Enemy==2 || type_Of_Enemy==3 || type_Of_Enemy==4 || type_Of_Enemy==5 || type_Of_Enemy==8 || type_Of_Enemy==9)
						{
							transform.localPosition=ref_GameSceneController.Mission1_enemyPos_Even[arrIndex].position;
						}
						else if(type_Of_Enemy==6 || type_Of_Enemy==7)
						{ 
							transform.localPosition=new Vector3(ref_GameSceneController.Mission1_enemyPos_Even[arrIndex].position.x,200,ref_GameSceneController.Mission1_enemyPos_Even[arrIndex].position.z);
						}
			}
		
		}
		else if(missionNumber==2)
		{
			if(stageNumber==1 || stageNumber==3 || stageNumber==5 || stageNumber==7 || stageNumber==9)
			{
						if(type_Of_Enemy==1 || type_Of_Enemy==2 || type_Of_Enemy==3 || type_Of_Enemy==4 || type_Of_Enemy==5 || type_Of_Enemy==8 || type_Of_Enemy==9)
						{
							transform.localPosition=ref_GameSceneController.Mission1_enemyPos_Odd[arrIndex].position;
						}
						else if(type_Of_Enemy==6 || type_Of_Enemy==7)
						{ 
							transform.localPosition=new Vector3(ref_GameSceneController.Mission1_enemyPos_Odd[arrIndex].position.x,200,ref_GameSceneController.Mission1_enemyPos_Odd[arrIndex].position.z);
						}
			}
			if(stageNumber==2 || stageNumber==4 || stageNumber==6 || stageNumber==8 || stageNumber==10)
			{
						if(type_Of_Enemy==1 || type_Of_Enemy==2 || type_Of_Enemy==3 || type_Of_Enemy==4 || type_Of_Enemy==5 || type_Of_Enemy==8 || type_Of_Enemy==9)
						{
							transform.localPosition=ref_GameSceneController.Mission1_enemyPos_Even[arrIndex].position;
						}
						else if(type_Of_Enemy==6 || type_Of_Enemy==7)
						{ 
							transform.localPosition=new Vector3(ref_GameSceneController.Mission1_enemyPos_Even[arrIndex].position.x,200,ref_GameSceneController.Mission1_enemyPos_Even[arrIndex].position.z);
						}
			}
		}
	}
	/// <summary>
	/// Types 2, 5, 8 and 9 have no movement handler here and stay still, while types 6 and 7 share
	/// the paratrooper handler.
	/// </summary>
	public void MoveEnemy()
	{
		if(type_Of_Enemy == 1)
		{
			ref_enemyUI.MoveEnemy();
		}
		else if( type_Of_Enemy == 2 )
		{
		}
		else if( type_Of_Enemy == 3 )
		{
			ref_humveeUI.MoveEnemy();
		}
		else if( type_Of_Enemy == 4 )
		{
			ref_tankUI.MoveEnemy();
		}
		else if( type_Of_Enemy == 5 )
		{
		}
		else if( type_Of_Enemy == 6 )
		{
			ref_paratrooperUI.MoveEnemy();
		}
		else if( type_Of_Enemy == 7)
		{
			ref_paratrooperUI.MoveEnemy();
		}
		else if( type_Of_Enemy == 8 )
		{
		}
		else if( type_Of_Enemy == 9 )
		{
		}
	}
	
}
