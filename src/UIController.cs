/*
 * Drives the in-game HUD. It shows or hides the loading, touch-to-play, shoot button and ammo
 * warning objects, and updates the health, kill, time and ammo labels. It also spends saved health
 * packs and sprays and pauses the game. Startup reads the autoShoot and autoBuy keys, and the
 * zoom, gun-switch, bullet and spray actions are passed to the player's components or to
 * GameSceneController.
 */
using UnityEngine;

public class UIController : MonoBehaviour {
	
	public GameObject loading;
	public GameObject Show_touch_to_play;
	public UILabel playerHealth;
	public UILabel enemiesKilledCount;
	public UILabel time;
	public UILabel bulletsCount;
	public UILabel sprayCount;
	public UILabel healthCount;
	public UISlider player_health_slider;
	public GameObject ShootBtn;
	public GameObject warning;
	public TweenAlpha playerDamageEffect;
	public TweenAlpha playerDamageEffect1;
	private bool autoBuy;
	public GameObject sprayEffect;
	private bool sprayreturn = false;
	public AudioClip clickClip;
	public AudioClip sprayclip;
    public GameObject autoBuyTut;
    public GameObject healthBuyTut;
	public GameObject sprayTut;
	public GameObject fireTut;
	public GameObject changeGunTut;
	public GameObject GiftTut;
	void Awake()
	{
      // An autoShoot value of 0, which is also the default, shows the shoot button.
      if(PlayerPrefs.GetInt("autoShoot",0) == 0)
      {

		  ShowShootBtn();
		}
		else
		  HideShootBtn();
  }

void Start () 
{
	// A saved 0 turns auto-buy on; the default of 1 leaves it off.
	if(PlayerPrefs.GetInt("autoBuy",1) == 0)
	{
		autoBuy = true;
	}
	else
	   autoBuy = false;

	// With nothing saved, this screen shows 2 sprays and 1 health pack, while the store reads 0
	// for both.
	sprayCount.text = PlayerPrefs.GetInt("totalSprays",2)+string.Empty;
	healthCount.text = PlayerPrefs.GetInt("totalHealth",1)+string.Empty;
}

	public void ShowLoading()
	{
		loading.SetActive(true);
	}

	public void HideLoading()
	{
		loading.SetActive(false);
	}
	
	public void ShowShootBtn()
	{
		ShootBtn.SetActive(true);
	}
	public void HideShootBtn()
	{
		ShootBtn.SetActive(false);
	}
	
	public void ShowTouchToPlay()
	{
		Show_touch_to_play.SetActive(true);
	}
	
	public void HideTouchToPlay()
	{
		
		Show_touch_to_play.SetActive(false);
	}
	
	public void setPlayerHealth(int health)
	{
		// Health from 0 to 100 maps to the slider's 0 to 1, so 45 gives 0.45.
		player_health_slider.sliderValue = health/100f;
		playerHealth.text = health.ToString();
		// The integer range excludes 3, so each damage overlay is picked half the time.
		int i = Random.Range(1,3); 
		// Cancelling first means a quick series of hits keeps the overlay up until one second
		// after the last hit.
		CancelInvoke("disableDamage");
		if(i ==1)
		{
			playerDamageEffect.gameObject.SetActive(true);
			playerDamageEffect.enabled = true;
			playerDamageEffect.Play(true);
		}
		else
		{
			playerDamageEffect1.gameObject.SetActive(true);
			playerDamageEffect1.enabled = true;
			playerDamageEffect1.Play(true);
		}
		Invoke("disableDamage",1f);
    }
	void disableDamage()
	{
		playerDamageEffect.gameObject.SetActive(false);
		playerDamageEffect1.gameObject.SetActive(false);
	}
	public void setEnemiesKilled(int count)
	{
		enemiesKilledCount.text = count.ToString();
	}
	
	public void setTime(int t)
	{
		time.text = t.ToString() +string.Empty;
	}
	
public void Zoom()
{
	Singleton<GameController>.Instance.gameSceneController.Player.GetComponent<MyFpsController>().Zoom();   
}
public void SwitchGun()
{
	Singleton<GameController>.Instance.gameSceneController.Player.GetComponent<MyFpsController>().SwitchGun();

}
	public void setBullets(int count)
	{
		bulletsCount.text = count+string.Empty;
		// The warning is shown before auto-buy, whose bullets hide it again.
		if(count <= 0)
		{
			ShowAddBulletsDialog();
			if(autoBuy)
			{
			   AddBullets();
			}
		}
		else
		{
			HideAddBulletsDialog();
		}

	}
	public void AddBullets()
	{
		if(Constants.isSoundOn())
		{
			audio.PlayOneShot(clickClip);
		}
		Singleton<GameController>.Instance.gameSceneController.Player.GetComponent<GunHanddle>().addBullets();
	}

	public void ShowAddBulletsDialog()
	{
		warning.SetActive(true);
	}
	public void HideAddBulletsDialog()
	{
		warning.SetActive(false);
	}
	public void HealthPlusTapped()
    {
		if(Constants.isSoundOn())
		{
			audio.PlayOneShot(clickClip);
		}
		int health =  PlayerPrefs.GetInt("totalHealth",1);
		// A pack refills the player to 100 in both the scene controller and the HUD.
		if(health > 0)
		{
			Singleton<GameController>.Instance.gameSceneController.playerhealth = 100;
		   setPlayerHealth(100);
		   health--;
		   PlayerPrefs.SetInt("totalHealth",health);
		   healthCount.text = health+string.Empty;
		}
		else
		{
			GameObject text = Instantiate(Resources.Load("NotEnoughText")) as GameObject; 
			text.transform.parent = transform;
			text.transform.localPosition = new Vector3(0,0,0);
			text.transform.localScale = new Vector3(1,1,1);
			text.SendMessage("SetText","Medi pack is Empty!!",SendMessageOptions.RequireReceiver);
		}
	}
	public void SprayTapped()
	{
		// While sprayreturn is set, taps are ignored until waitForSpray runs 1.6 s later.
		if(sprayreturn)
			return;
		if(Constants.isSoundOn())
		{
			audio.PlayOneShot(clickClip);
		}
		int spray =  PlayerPrefs.GetInt("totalSprays",2);
		if(spray > 0)
		{
			sprayreturn = true;
		   sprayEffect.SetActive(true);
		   Invoke("waitForSpray",1.6f);
		   // The pack is used up on the tap, before the delayed spray reaches the enemies.
		   spray--;
		   PlayerPrefs.SetInt("totalSprays",spray);
		   sprayCount.text = spray+string.Empty;
		  
			if(Constants.isSoundOn())
			{
				audio.PlayOneShot(sprayclip);
			}
		}
		else
		{
			GameObject text = Instantiate(Resources.Load("NotEnoughText")) as GameObject; 
			text.transform.parent = transform;
			text.transform.localPosition = new Vector3(0,0,0);
			text.transform.localScale = new Vector3(1,1,1);
			text.SendMessage("SetText","Spray pack is Empty!!",SendMessageOptions.RequireReceiver);
		}
	}
	

void waitForSpray()
{

	Singleton<GameController>.Instance.gameSceneController.sprayOnAllEnemies();
sprayreturn = false;
}

	public void Pause()
	{
		if(Constants.isSoundOn())
		{
			audio.PlayOneShot(clickClip);
		}
		Singleton<GameController>.Instance.isPaused = true;
		HZInterstitialAd.show("default");
		// A time scale of 0 also stalls Invoke delays and deltaTime-based updates until it is
		// restored.
		Time.timeScale = 0;
		GameObject pause = Instantiate(Resources.Load("GamePaused")) as GameObject;
		pause.transform.parent = transform;
		pause.transform.localPosition = new Vector3(0,0,0);
		pause.transform.localScale = new Vector3(1,1,1);
	}
} 
