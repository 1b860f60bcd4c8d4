/*
 * Turns the crosshair into shots by casting a ray from the main camera through the crosshair's
 * screen position. Start reads the autoShoot preference. In auto mode Update calls AutoShoot,
 * which fires by itself once the aim has stayed on an Enemy, Paratrooper or Head collider for over
 * a second. In manual mode, Shoot, BazookaShoot and their release methods set flags that Update
 * polls each frame, passing gun and rocket shots to the player's MyFpsController, with rockets
 * held back by a cooldown. isHittedTarget and hitTime hold the shared lock and shot-pulse state.
 */
using UnityEngine;
using System.Linq;

public class AimController : MonoBehaviour {

	public Camera fpsCam;
	public Camera cam;
	public AudioClip metalClip;
	/// <summary>
	/// Read and written by AutoShoot, both shoot methods and ChangeColorOnAim. It is true while the
	/// aim is locked or a shot pulse runs, and hitTime holds the Time.time when that began; both
	/// reset to false and 0 on release.
	/// </summary>
	private bool isHittedTarget;
	private float hitTime;
	private TweenColor color;
	private TweenScale scale;
	private UI2DSprite aimSprite;
	private GameSceneController gameSceneController;
	private bool shootPressed;
	private bool bazookaShotPressed;
	/// <summary>
	/// Length in seconds of the rocket cooldown cycle in manual mode; bazookaCooldownTimer counts
	/// up to it in Update.
	/// </summary>
	public float timeDelayedToFireNextBazooka;
	private float bazookaCooldownTimer;
    private bool isRocketShoot = false;
	public GameObject cam_BazookaView;
	public GameObject cam_GunView;
	/// <summary>
	/// While false, the next BazookaShoot call only switches to the bazooka camera; while true,
	/// that call requests a rocket.
	/// </summary>
	private bool isBazookaBtnpressedOnce;
	private GameObject hitparticle;
	private GameObject hitFlameParticle;
	private Vector3 hitPos;
	public GameObject rocketLauncher;
	private GameObject bazookaRoketLuncher;

	// Use this for initialization
	void Start () {
		gameSceneController=Singleton<GameController>.Instance.gameSceneController;
		color=gameObject.GetComponent<TweenColor>();
		aimSprite=gameObject.GetComponent<UI2DSprite>();
		scale=gameObject.GetComponent<TweenScale>();
		// A stored nonzero value selects auto mode. With no key the result is false, which
		// replaces the field's initial true.
		autoShoot = PlayerPrefs.GetInt("autoShoot", 0) != 0;
		if(!autoShoot){
			// In manual mode the scale tween becomes a shrink from full size to 0.7, the pulse
			// each gun or rocket shot plays.
			scale.from = new Vector3(1, 1, 1);
			scale.to = new Vector3(0.7f, 0.7f, 0.7f);
		}
		isBazookaBtnpressedOnce = false;
		PlayerPrefs.SetInt("IsOnecFired", 0);
	}

	bool rotation = true;
	float hitFactor = 1;
	bool autoShoot = true;
	/// <summary>
	/// Starts true, so no rocket can fire until the first full cooldown cycle has passed.
	/// </summary>
	bool bazookaShot_Called = true;
	
	// Update is called once per frame
	void Update () {
		if(gameSceneController.isGameStarted) {
			if(autoShoot){
				AutoShoot();
			} else {
				// The timer cycles on its own and re-arms the rocket each time it wraps, whether
				// or not a rocket was fired. With a 2 s delay: armed at t=2, fired at t=3.5, armed
				// again at t=4.
				if(bazookaCooldownTimer<timeDelayedToFireNextBazooka){
					bazookaCooldownTimer=bazookaCooldownTimer+Time.deltaTime;
				}else if(bazookaCooldownTimer>=timeDelayedToFireNextBazooka){
					bazookaCooldownTimer=0;
					bazookaShot_Called = false;
				}
				ChangeColorOnAim();
				
				// MyFpsController.Shoot is called on every frame the button stays held.
				if(shootPressed){
					gameSceneController.Player.GetComponent<MyFpsController>().Shoot();
				}
				// The flag is set before the call, so only one rocket goes out per armed cycle
				// even while the button stays held.
				if(bazookaShotPressed && !bazookaShot_Called) {
					bazookaShot_Called = true;
					gameSceneController.Player.GetComponent<MyFpsController>().ButtonPressed_BazookaGun_Fired();
				}
			}	
		}
	}
	
	public void AutoShoot() {		
		// The crosshair is placed through cam, but its pixel position is cast from Camera.main, so
		// both cameras need to render to the same screen.
		Vector3 crosshairScreenPos=cam.WorldToScreenPoint(this.transform.position);
		RaycastHit hit;
		var ray = Camera.main.ScreenPointToRay(crosshairScreenPos);
		//Raycast towards object 
		if (Physics.Raycast(ray,out hit)){
			if (hit.collider && hit.collider.gameObject.tag=="Enemy"){
				// The first frame on target starts the lock timer and replays the colour and scale
				// tweens from their start.
				if(!isHittedTarget){
					isHittedTarget=true;
					hitTime=Time.time;
					color.ResetToBeginning();
					color.Play(true);
					scale.ResetToBeginning();
					scale.Play(true);
				}
				// After more than 1 s on target, weapon damage goes out as bulletHit and the lock
				// clears. The next frame still on target starts a new 1 s lock.
				// resetDurations(.3f) gives 0.2 s tweens.
				if(isHittedTarget&&Time.time-hitTime>1){
					rotation = !rotation;
					isHittedTarget=false;
					hitTime=0;
					int damage  = Singleton<WeaponManager>.Instance.GetCurrentWeaponDamage();
					hit.collider.gameObject.SendMessage("bulletHit", damage, SendMessageOptions.DontRequireReceiver);
					gameSceneController.Player.GetComponent<MyFpsController>().Shoot();
					resetDurations(.3f);
				}
			}else if (hit.collider && hit.collider.gameObject.tag=="Paratrooper"){
				if(!isHittedTarget){
					isHittedTarget=true;
					hitTime=Time.time;
					color.ResetToBeginning();
					color.Play(true);
					scale.ResetToBeginning();
					scale.Play(true);
				}
				if(isHittedTarget&&Time.time-hitTime>1){
					rotation = !rotation;
					isHittedTarget=false;
					hitTime=0;
					int damage  = Singleton<WeaponManager>.Instance.GetCurrentWeaponDamage();
					hit.collider.gameObject.SendMessage("bulletHit", damage, SendMessageOptions.DontRequireReceiver);
					gameSceneController.Player.GetComponent<MyFpsController>().Shoot();
					resetDurations(.3f);
				}
			}else if (hit.collider && hit.collider.gameObject.tag=="Head"){
				// A head collider marks the aim as on target and starts the lock timer. No tween or
				// damage starts here.
				if(!isHittedTarget) hitTime=Time.time;
				isHittedTarget=true;
			} else{
				// Any other tag clears the lock and returns the crosshair to full scale and white,
				// with 0.9 s tweens ready for the next lock.
				resetDurations(1);
				isHittedTarget=false;
				color.enabled = false;
				scale.enabled = false;
				this.transform.localScale=new Vector3(1, 1, 1);
				aimSprite.color = Color.white;
			}
		}else{
			resetDurations(1);
			isHittedTarget=false;
			color.enabled = false;
			scale.enabled = false;
			this.transform.localScale=new Vector3(1, 1, 1);
			aimSprite.color = Color.white;
		}
	}

	/// <summary>
	/// Tween durations are the factor minus 0.1: 1 gives 0.9 s, 0.3 gives 0.2 s, 0.15 gives 0.05 s.
	/// </summary>
	private void resetDurations(float factor) {
		hitFactor = factor;
		color.duration = hitFactor - .1f;
		scale.duration = hitFactor - .1f;
	}

	/// <summary>
	/// One gun shot along the crosshair ray. Body-part tags take 10 through "shoot", vehicles get
	/// "bulletHit", and head-type tags get "headShot".
	/// </summary>
	public void ShootFromGun(){
		// Starts a 0.05 s shrink pulse, which ChangeColorOnAim undoes once 0.15 s have passed.
		isHittedTarget=true;
		hitTime=Time.time;
		resetDurations(.15f);
		scale.ResetToBeginning();
		scale.Play(true);
		Vector3 crosshairScreenPos=cam.WorldToScreenPoint(this.transform.position);
		RaycastHit hit;
		var ray = Camera.main.ScreenPointToRay(crosshairScreenPos);
		//Raycast towards object 
		if (Physics.Raycast(ray,out hit)){

			Debug.DrawLine(transform.position, hit.point, Color.red);

			// Tags are tested in order and the first match wins. Any other tag, or no hit, leaves
			// only the pulse.
			if (hit.collider && hit.collider.gameObject.tag=="EnemyParts"){
				hit.collider.gameObject.SendMessage("shoot", 10, SendMessageOptions.DontRequireReceiver);
				InstantiateBlood(hit);
			}else if(hit.collider && hit.collider.gameObject.tag=="headshot"){
				// headShot is sent with default options, so Unity logs an error if the target has
				// no method to receive it.
				hit.collider.gameObject.SendMessage("headShot");	
				InstantiateBlood(hit);
			}else if(hit.collider && hit.collider.gameObject.tag=="ParatroopersParts"){
				hit.collider.gameObject.SendMessage("shoot", 10, SendMessageOptions.DontRequireReceiver);
				InstantiateBlood(hit);
			}else if(hit.collider && hit.collider.gameObject.tag=="HeadShotParatrooper"){
				hit.collider.gameObject.SendMessage("headShot");	
				InstantiateBlood(hit);
			}else if(hit.collider && hit.collider.gameObject.tag=="Tanks"){
				hit.collider.gameObject.SendMessage("bulletHit", 1, SendMessageOptions.DontRequireReceiver);
				InstantiateBlood(hit);
			}else if(hit.collider && hit.collider.gameObject.tag=="TankParts"){
				hit.collider.gameObject.SendMessage("headShot");	
				InstantiateBlood(hit);
			}else if(hit.collider && hit.collider.gameObject.tag=="Humvees"){
				hit.collider.gameObject.SendMessage("bulletHit", 1, SendMessageOptions.DontRequireReceiver);
				InstantiateBlood(hit);
			} else if(hit.collider && hit.collider.gameObject.tag=="HumveeParts"){
				hit.collider.gameObject.SendMessage("headShot");		
				InstantiateBlood(hit);
			}
			
		}
	}
	
	/// <summary>
	/// One rocket shot along the crosshair ray. Part and vehicle tags receive 50, head tags a bare
	/// headShot, and each hit schedules resetRocketShoot instead of spawning blood.
	/// </summary>
	public void ShootFromBazoooka(){
		Debug.Log("Dana");
		isHittedTarget=true;
		hitTime=Time.time;
		resetDurations(.15f);
		scale.ResetToBeginning();
		scale.Play(true);
		Vector3 crosshairScreenPos=cam.WorldToScreenPoint(this.transform.position);
		RaycastHit hit;
		var ray = Camera.main.ScreenPointToRay(crosshairScreenPos);
		//Raycast towards object 
		if (Physics.Raycast(ray,out hit)){

			Debug.DrawLine(transform.position, hit.point, Color.red);

			if (hit.collider && hit.collider.gameObject.tag=="EnemyParts"){
				hit.collider.gameObject.SendMessage("Bazoookashoot",50, SendMessageOptions.DontRequireReceiver);
				InstantiateBazookaRocket(hit);
			}else if(hit.collider && hit.collider.gameObject.tag=="headshot"){
				hit.collider.gameObject.SendMessage("headShot");	
				InstantiateBazookaRocket(hit);
			}else if(hit.collider && hit.collider.gameObject.tag=="ParatroopersParts"){
				hit.collider.gameObject.SendMessage("Bazoookashoot", 50, SendMessageOptions.DontRequireReceiver);
				InstantiateBazookaRocket(hit);
			}else if(hit.collider && hit.collider.gameObject.tag=="HeadShotParatrooper"){
				hit.collider.gameObject.SendMessage("headShot");	
				InstantiateBazookaRocket(hit);
			}else if(hit.collider && hit.collider.gameObject.tag=="Tanks"){
				hit.collider.gameObject.SendMessage("BazoookabulletHit", 50, SendMessageOptions.DontRequireReceiver);
				InstantiateBazookaRocket(hit);
			}else if(hit.collider && hit.collider.gameObject.tag=="TankParts"){
				hit.collider.gameObject.SendMessage("BazoookabulletHit", 50, SendMessageOptions.DontRequireReceiver);
				InstantiateBazookaRocket(hit);
			}else if(hit.collider && hit.collider.gameObject.tag=="Humvees"){
				hit.collider.gameObject.SendMessage("BazoookabulletHit", 50, SendMessageOptions.DontRequireReceiver);
				InstantiateBazookaRocket(hit);
			} else if(hit.collider && hit.collider.gameObject.tag=="HumveeParts"){
				hit.collider.gameObject.SendMessage("BazoookabulletHit", 50, SendMessageOptions.DontRequireReceiver);
				InstantiateBazookaRocket(hit);
			}
			
		}
	}
	
	

	/// <summary>
	/// Also leaves bazooka mode, so the next BazookaShoot call only switches the camera back
	/// instead of firing.
	/// </summary>
	public void Shoot(){
		// Records in PlayerPrefs that a shot button was used; Start sets it back to 0.
		PlayerPrefs.SetInt("IsOnecFired", 1);
		shootPressed=true;
		isBazookaBtnpressedOnce=false;
		cam_BazookaView.SetActive(false);
		cam_GunView.SetActive(true);
	}
	
	public void ShootReleased(){
		shootPressed=false;
	}
	
	public void BazookaShoot(){
		PlayerPrefs.SetInt("IsOnecFired", 1);
		// The first press shows the bazooka camera. A later press sets bazookaShotPressed, which
		// Update turns into a rocket once the cooldown has armed one.
		if(!isBazookaBtnpressedOnce){
			isBazookaBtnpressedOnce=true;
			cam_BazookaView.SetActive(true);
			cam_GunView.SetActive(false);
		}else if(isBazookaBtnpressedOnce){
			bazookaShotPressed=true;
            Debug.Log(" Bazooka can Fire !!");
		}
	}
	
	/// <summary>
	/// Without this reset, Update would fire another rocket at every re-arm.
	/// </summary>
	public void BazookaShootReleased(){
		bazookaShotPressed=false;
	}
	
	/// <summary>
	/// Spawns the target's AS_BulletHiter.ParticleHit at the hit point with the collider's rotation
	/// and parents it to RootObject so it follows the target. Nothing spawns if the component or
	/// its particle is missing.
	/// </summary>
	public void InstantiateBlood(RaycastHit hit){
		if(hit.collider.gameObject.GetComponent<AS_BulletHiter>()){
			AS_BulletHiter hitter=hit.collider.gameObject.GetComponent<AS_BulletHiter>();
			if(hitter){
				if(hitter.ParticleHit){
					hitparticle = (GameObject)Instantiate(hitter.ParticleHit,hit.point,hit.transform.rotation);
					hitparticle.transform.parent=hitter.RootObject.transform;
				}
			}			
		}
	}
	public void InstantiateFlameParticle(RaycastHit hit){
		if(hit.collider.gameObject.GetComponent<AS_BazookaHiter>()){
			AS_BazookaHiter hitter=hit.collider.gameObject.GetComponent<AS_BazookaHiter>();
			if(hitter){
				if(hitter.ParticleHit){
					hitFlameParticle = (GameObject)Instantiate(hitter.ParticleHit,hit.point,hit.transform.rotation);
					hitFlameParticle.transform.parent=hitter.RootObject.transform;
				}
				
			}			
		}
	}
	public void InstantiateBazookaRocket(RaycastHit hit){
		// Rockets within 4 s queue extra calls, and the first one to run cancels the rest.
		Invoke("resetRocketShoot", 4.0f);
		
	}
	void resetRocketShoot(){
		CancelInvoke("resetRocketShoot");
        isRocketShoot = false;
	}
	
	/// <summary>
	/// Red when the ray hits any of the eight shootable tags, white otherwise. In manual mode
	/// Update runs this every frame.
	/// </summary>
	public void ChangeColorOnAim(){
		Vector3 crosshairScreenPos=cam.WorldToScreenPoint(this.transform.position);
		RaycastHit hit;
		var ray = Camera.main.ScreenPointToRay(crosshairScreenPos);
		//Raycast towards object 
		if (Physics.Raycast(ray,out hit)){
			
			if (hit.collider && hit.collider.gameObject.tag=="EnemyParts"){
				aimSprite.color = Color.red;
			}else if(hit.collider && hit.collider.gameObject.tag=="headshot"){
				aimSprite.color = Color.red;
			}else if(hit.collider && hit.collider.gameObject.tag=="ParatroopersParts"){
				aimSprite.color = Color.red;
			}else if(hit.collider && hit.collider.gameObject.tag=="HeadShotParatrooper"){
				aimSprite.color = Color.red;
			}else if(hit.collider && hit.collider.gameObject.tag=="Tanks"){
				aimSprite.color = Color.red;
			}else if(hit.collider && hit.collider.gameObject.tag=="TankParts"){
				aimSprite.color = Color.red;
			}else if(hit.collider && hit.collider.gameObject.tag=="Humvees"){
				aimSprite.color = Color.red;
			} else if(hit.collider && hit.collider.gameObject.tag=="HumveeParts"){
				aimSprite.color = Color.red;
			} else{
				aimSprite.color = Color.white;
			}

		}else{
			aimSprite.color = Color.white;
		}
		
		// Ends the shot pulse: after a shot at t=5.00, the first frame past t=5.15 clears the lock
		// and restores full scale.
		if(isHittedTarget&&Time.time-hitTime>.15f){
			isHittedTarget=false;
			hitTime=0;
			this.transform.localScale=new Vector3(1, 1, 1);
		}
	}
	
}
