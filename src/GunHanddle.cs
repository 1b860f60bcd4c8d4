using UnityEngine;

/// <summary>
/// The player's guns: fires the current gun at most once per fire interval while it has bullets,
/// switches between unlocked guns, zooms the FPS camera and buys bullet packs for points.
/// Bullets are saved per gun under PlayerPrefs "Gun<index>bullets".
/// </summary>
public class GunHanddle : MonoBehaviour {

	public GameObject[] guns;
	public GameObject[] muzzles;
	public AimController aimController;
	public Camera fpsCam;
	public float fireInterval = 0.15f;
	public float zoomedFieldOfView = 20;
	private float normalFieldOfView;
	private float nextFireTime;
	private UIController uiController;

	void Start () {
		normalFieldOfView = fpsCam.fieldOfView;
		uiController = GameObject.FindGameObjectWithTag("UIRoot").GetComponent<UIController>();
		ShowCurrentGun();
	}

	public void Shoot () {
		if(Time.time < nextFireTime)
			return;
		nextFireTime = Time.time + fireInterval;
		int gunIndex = Singleton<WeaponManager>.Instance.currentWeapon;
		int bullets = PlayerPrefs.GetInt("Gun"+gunIndex+"bullets", 200);
		if(bullets <= 0)
		{
			uiController.setBullets(0);
			return;
		}
		bullets--;
		PlayerPrefs.SetInt("Gun"+gunIndex+"bullets", bullets);
		// The stage's first shot starts the enemies moving.
		GameSceneController gameSceneController = Singleton<GameController>.Instance.gameSceneController;
		if(!gameSceneController.isOnceFired)
		{
			gameSceneController.GetAndMoveEnemiesWhenFired();
		}
		aimController.ShootFromGun();
		muzzles[gunIndex].SetActive(true);
		uiController.setBullets(bullets);
	}

	public void Zoom () {
		GameController gameController = Singleton<GameController>.Instance;
		gameController.zooming = !gameController.zooming;
		fpsCam.fieldOfView = gameController.zooming ? zoomedFieldOfView : normalFieldOfView;
	}

	/// <summary>
	/// Moves to the next unlocked gun, wrapping round; gun 0 is always unlocked.
	/// </summary>
	public void SwitchGun () {
		int gunIndex = Singleton<WeaponManager>.Instance.currentWeapon;
		do
		{
			gunIndex = (gunIndex + 1) % guns.Length;
		} while(gunIndex != 0 && PlayerPrefs.GetInt("unlockedGuns"+gunIndex, 0) != 1);
		Singleton<WeaponManager>.Instance.setCurrentWeapon(gunIndex);
		ShowCurrentGun();
	}

	void ShowCurrentGun () {
		int gunIndex = Singleton<WeaponManager>.Instance.currentWeapon;
		for(int i = 0; i < guns.Length; i++)
		{
			guns[i].SetActive(i == gunIndex);
		}
		uiController.setBullets(PlayerPrefs.GetInt("Gun"+gunIndex+"bullets", 200));
	}

	/// <summary>
	/// Buys one pack of the current gun's bullets at the weapon screen's pack size and price.
	/// </summary>
	public void addBullets () {
		int gunIndex = Singleton<WeaponManager>.Instance.currentWeapon;
		int price = WeaponSelectionUI.GetCurrentGunBulletsPrice(gunIndex);
		int totalPoints = PlayerPrefs.GetInt("totalPoints", 0);
		if(totalPoints < price)
		{
			// setBullets is not called here: with auto-buy on, setBullets(0) would buy again.
			GameObject text = Instantiate(Resources.Load("NotEnoughText")) as GameObject;
			text.transform.parent = uiController.transform;
			text.transform.localPosition = new Vector3(0,0,0);
			text.transform.localScale = new Vector3(1,1,1);
			text.SendMessage("SetText","not Enough Points!!",SendMessageOptions.DontRequireReceiver);
			return;
		}
		PlayerPrefs.SetInt("totalPoints", totalPoints - price);
		int bullets = PlayerPrefs.GetInt("Gun"+gunIndex+"bullets", 200) + WeaponSelectionUI.GetCurrentGunBulletsToBeAdd(gunIndex);
		PlayerPrefs.SetInt("Gun"+gunIndex+"bullets", bullets);
		uiController.setBullets(bullets);
	}
}
