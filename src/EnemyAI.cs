/*
 * Moves an enemy toward the player. Touching a TerrainMesh-tagged collider tells UIEnemy the enemy
 * is grounded, makes the body kinematic and calls SetPath, which enables the NavMeshAgent and sets
 * the player's position as its destination. Until it arrives, Update turns the enemy toward the
 * player each frame. Within 100 units it stops and disables the agent and sets isReached here and
 * on UIEnemy, after which Update returns at once.
 */
using UnityEngine;

public class EnemyAI : MonoBehaviour {
	public NavMeshAgent My_NMA;
	public GameObject Player;
	
	public float AttackDistance = 18;
	public float SeeAngle = 45;
	public float AttackAngle = 15;
	public float RotationSpeed = 10;
	
	private Vector3 PlayerPosition;
	private Vector3 PlayerDirection;
	private float PlayerDistance;
	private float PlayerAngle;
    private bool isReached;
    private UIEnemy enemy_ref;
	private GameSceneController ref_GameSceneController;
	private int stageNumber;
	private int randomPathIndex;
	
	void Awake() {
		ref_GameSceneController = GetComponent<GameSceneController>();
		enemy_ref = GetComponent<UIEnemy>();
		My_NMA = GetComponent<NavMeshAgent>();
		My_NMA.stoppingDistance = 50;
		Player = GameObject.FindGameObjectWithTag("Player");
		stageNumber = PlayerPrefs.GetInt("stageNumb");
	}
	
	public void SetPath() {
		if(My_NMA==null){
			My_NMA = GetComponent<NavMeshAgent>();
		}
		if(!My_NMA.enabled){
			My_NMA.enabled = true;
		}
		if(ref_GameSceneController==null){
			ref_GameSceneController = GetComponent<GameSceneController>();			
		}
		randomPathIndex=Random.Range(0,4);
		// Stages 1 to 10 all head for the player's current position; any other stage number sets
		// no destination.
		if(stageNumber==1|| stageNumber==3 || stageNumber==5 || stageNumber==7 || stageNumber==9){
			My_NMA.SetDestination(Player.transform.position);
		}
		if(stageNumber==2|| stageNumber==4 || stageNumber==6 || stageNumber==8 || stageNumber==10){
			My_NMA.SetDestination(Player.transform.position);
		}
	}
	
	void Update() {
		if(isReached){
			return;
		}
		PlayerPosition = Player.transform.position;
		PlayerDirection = PlayerPosition - transform.position;
		PlayerDistance = Vector3.Distance(PlayerPosition, transform.position);
		PlayerAngle = Vector3.Angle(PlayerDirection, transform.forward);
		// A Lerp factor of RotationSpeed times deltaTime, for example 10 × 0.016 = 0.16, closes
		// about a sixth of the remaining turn each frame.
		transform.rotation = Quaternion.Lerp(transform.rotation,Quaternion.LookRotation(PlayerPosition - transform.position),RotationSpeed *Time.deltaTime);
		
		if (PlayerDistance < 100)
        {
			My_NMA.Stop(true);
			My_NMA.enabled = false;
            isReached = true;
            enemy_ref.isReached = true;
        }
	}
	
	void OnCollisionEnter(Collision collision) {
		if(collision.collider.tag=="TerrainMesh")
        {
			Debug.Log("Terrain Detected !");
			enemy_ref.EnemyGrounded();
			gameObject.GetComponent<Rigidbody>().isKinematic=true;
			gameObject.GetComponent<Rigidbody>().constraints = 0;
			SetPath();
            
            

        }	
	}
}
