/*
 * Drives a humvee toward the player once it lands. On contact with the TerrainMesh-tagged ground,
 * it reports grounding to UIHumvee, makes its body kinematic and sends its NavMeshAgent to the
 * player's position. Meanwhile, Update turns it to face the player every frame.
 */
using UnityEngine;

public class HumverAI : MonoBehaviour {
	
	public NavMeshAgent My_NMA;
	public GameObject Player;
	public float AttackDistance = 50;
	public float SeeAngle = 45;
	public float AttackAngle = 15;
	public float RotationSpeed = 10;
	Vector3 PlayerPosition;
	Vector3 PlayerDirection;
	float PlayerDistance;
	float PlayerAngle;
	private bool isReached=false;
	private UIHumvee humvee_ref;
	
	private GameSceneController ref_GameSceneController;
	int stageNumber ;
	void Awake()
	{
		ref_GameSceneController = GetComponent<GameSceneController>();
		humvee_ref = GetComponent<UIHumvee>();
		My_NMA = GetComponent<NavMeshAgent>();
		// The agent stops 50 units short of its target.
		My_NMA.stoppingDistance = 50;
		Player = GameObject.FindGameObjectWithTag("Player");
		stageNumber = PlayerPrefs.GetInt("stageNumb");
	}
	
	int randomPathIndex;
	public void SetPath () {
		
		if(My_NMA.enabled==false)
		{
			My_NMA.enabled=true;
		}
		randomPathIndex=Random.Range(0,4);
		if(stageNumber==1 || stageNumber==3 || stageNumber==5 || stageNumber==7 || stageNumber==9)
		{
			// Both stage groups send it to the player's position at the moment of the call; a
			// stage outside 1 to 10 sets no destination.
			My_NMA.SetDestination(Player.transform.position);
		}
		if(stageNumber==2 || stageNumber==4 || stageNumber==6 || stageNumber==8 || stageNumber==10)
		{
			My_NMA.SetDestination(Player.transform.position);
		}
	}
	
	void Update()
	{
		if(isReached)
			return;
		
		PlayerPosition = Player.transform.position;
		PlayerDirection = PlayerPosition - this.transform.position;
		PlayerDistance = Vector3.Distance(PlayerPosition,transform.position);
		PlayerAngle = Vector3.Angle(PlayerDirection, transform.forward);
		// Lerp with RotationSpeed * deltaTime eases the rotation; at 10 and 60 frames a second,
		// each frame closes about a sixth of the remaining turn.
		transform.rotation = Quaternion.Lerp (transform.rotation, Quaternion.LookRotation (PlayerPosition - transform.position), RotationSpeed * Time.deltaTime);
		
	}

	
	void OnCollisionEnter(Collision collision)
	{
		if(collision.collider.tag == "TerrainMesh") {
			Debug.Log("Terrain Detected !");
			humvee_ref.HumveeGrounded();
			gameObject.GetComponent<Rigidbody> ().isKinematic = true;
			gameObject.GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.None;
			SetPath();
		}
	}
	
}
