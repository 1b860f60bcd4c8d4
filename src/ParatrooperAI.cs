/*
 * Moves a paratrooper toward the Player-tagged object once it lands. Touching a TerrainMesh
 * collider marks it grounded through UIParatrooper, makes its rigidbody kinematic and enables the
 * NavMeshAgent with the player as destination. Until it arrives, each frame turns it toward the
 * player. Within 100 units and grounded, it stops and disables the agent and sets isReached here
 * and on UIParatrooper, after which Update does nothing.
 */
using UnityEngine;

public class ParatrooperAI : MonoBehaviour {

	public float AttackDistance=18;
	public float SeeAngle=45;
	public float AttackAngle=15;
	
	public float RotationSpeed=10;
	
	public NavMeshAgent My_NMA;
	
	public GameObject Player;

	private Vector3 PlayerPosition;
	
	private Vector3 PlayerDirection;
	
	private float PlayerDistance;
	
	private float PlayerAngle;
	
	private bool isReached;
	
	private UIParatrooper paratrooper_Ref;
	
	private GameSceneController ref_GameSceneController;
	
	private int stageNumber;
	
	private int randomIndex;

	void Awake ()
	{

		paratrooper_Ref = GetComponent<UIParatrooper> ();
		
		My_NMA = GetComponent<NavMeshAgent> ();
		
		// The agent stops 50 units short of its destination, inside the 100-unit distance at which
		// Update halts it.
		My_NMA.stoppingDistance = 50;
		
		Player = GameObject.FindGameObjectWithTag ("Player");
		
		ref_GameSceneController = GetComponent<GameSceneController> ();
		
		stageNumber = PlayerPrefs.GetInt ("stageNumb");
	}


	public void SetPath()
	{

		if (My_NMA.enabled != true) {

			My_NMA.enabled = true;
		}

		randomIndex = Random.Range(0,4);

		// Stages 1 to 10 all head straight for the player; any other stage number sets no
		// destination.
		if(stageNumber == 1 || stageNumber == 3 || stageNumber == 5 || stageNumber == 7|| stageNumber == 9) {

			My_NMA.SetDestination (Player.transform.position);
		}


		if (stageNumber == 2 || stageNumber == 4 || stageNumber == 6 || stageNumber == 8|| stageNumber == 10) {
			My_NMA.SetDestination(Player.transform.position);
			}

	}



	void Update ()
	{

		if (isReached == true) {

			return;
		} 

		PlayerPosition = Player.transform.position;
		
		PlayerDirection = PlayerPosition - transform.position;
		
		PlayerDistance = Vector3.Distance (PlayerPosition, transform.position);
		
		PlayerAngle = Vector3.Angle (PlayerDirection, transform.forward);
	

		// Each frame closes RotationSpeed times deltaTime of the remaining turn: at 10 and 60 fps,
		// about a sixth per frame.
		transform.rotation = Quaternion.Lerp (transform.rotation, Quaternion.LookRotation (PlayerPosition - transform.position), RotationSpeed * Time.deltaTime);
		if (PlayerDistance < 100 && paratrooper_Ref.paratrooper_IsGrounded) {

			My_NMA.Stop(true);

			My_NMA.enabled = false;

			isReached = true;

			paratrooper_Ref.isReached = true;
		}

	
	}




	void OnCollisionEnter(Collision collision)
	{
		if (collision.collider.tag == "TerrainMesh") {

			Debug.Log("Terrain Detected !");

			paratrooper_Ref.ParatrooperGroundedAndParashootDestroy();

			gameObject.GetComponent<Rigidbody>().isKinematic = true;

			gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;

			SetPath();


		}
	}

}
