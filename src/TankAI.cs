/*
 * Moves a tank toward the object tagged Player. When the tank collides with something tagged
 * TerrainMesh, it tells its UITank it is grounded, makes its Rigidbody kinematic and sends its
 * NavMeshAgent to the player. Until isReached is set, each frame it turns smoothly to face the
 * player and refreshes the distance and angle fields.
 */
using UnityEngine;
public class TankAI : MonoBehaviour {

	
	public float AttackDistance = 50.0f;
	
	public float SeeAngle = 45.0f;
	
	public float AttackAngle = 15.0f;

	public float RotationSpeed = 10.0f;
	
	public NavMeshAgent My_NMA;
	
	public GameObject Player;
	private Vector3 PlayerPosition;
	private Vector3 PlayerDirection;
	private float PlayerDistance;
	private float PlayerAngle;
	
	private bool isReached = false;
	private UITank tank_ref;
	GameSceneController ref_GameSceneController;
	int stageNumber;
	int randomPoint;
	void Awake()
	{
		tank_ref = GetComponent<UITank>();
		My_NMA = GetComponent<NavMeshAgent>();
		// The agent halts within 50 units of its destination.
		My_NMA.stoppingDistance = 50;
		Player = GameObject.FindGameObjectWithTag("Player");
		ref_GameSceneController = GetComponent<GameSceneController>();
		stageNumber = PlayerPrefs.GetInt("stageNumb");
		

	}

	public void SetPath()
	{
		if(!My_NMA.enabled)
		{
		   My_NMA.enabled = true;
		}
		randomPoint = Random.Range(0,4);
		// The destination is the player's position at the moment of the call and is not refreshed.
		// Stage numbers outside 1 to 10 set no destination.
		if(stageNumber == 1 || stageNumber == 3 || stageNumber == 5 || stageNumber == 7 || stageNumber == 9)
		{
			My_NMA.SetDestination(Player.transform.position);
		}
		if(stageNumber == 2 || stageNumber == 4 || stageNumber == 6 || stageNumber == 8 || stageNumber == 10)
		{
			My_NMA.SetDestination(Player.transform.position);
		}
	}



	void Update () 
	{
		if(isReached)
			return;
		
		PlayerPosition = Player.transform.position;
		PlayerDirection = PlayerPosition - transform.position;
		PlayerDistance = Vector3.Distance(PlayerPosition, transform.position);
		PlayerAngle = Vector3.Angle(PlayerDirection, transform.forward);
			
		// With RotationSpeed 10 and a 0.02 s frame, the lerp covers 0.2 of the remaining turn each
		// frame.
		transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(PlayerPosition - transform.position), RotationSpeed * Time.deltaTime);
		
	}

	void OnCollisionEnter(Collision collision)
	{
		if(collision.collider.tag == "TerrainMesh")
		{
			Debug.Log("Terrain Detected !");
			tank_ref.TankGrounded();
			// Once the Rigidbody is kinematic, physics no longer moves the tank, which leaves
			// movement to the agent.
			gameObject.GetComponent<Rigidbody>().isKinematic = true;
			gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;

			SetPath();
		}
	}
}
