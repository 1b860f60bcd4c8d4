/*
 * Drives a weapon shop screen in which arrow buttons step one index through parallel arrays of gun
 * and spec objects, and per-index switch tables give each gun's name, price, bullet pack size and
 * bullet pack price. Points, unlock flags and bullet counts are kept in PlayerPrefs keyed by gun
 * index, so each purchase reads the stored points, checks the cost, writes the new totals and then
 * refreshes the buttons and labels. After a purchase, Update counts the displayed points down
 * toward the stored balance. Back and Home fade the screen out, play a click and load another
 * scene one second later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WeaponSelectionUI : MonoBehaviour
{
	public GameObject[] guns;
	/// <summary>
	/// Indexed with gunIndex, the same value used for guns, so it needs at least as many entries as
	/// guns.
	/// </summary>
	public GameObject[] specs;
	public GameObject bulletsBuybtn;
	public UILabel gunName;
	public UILabel price;
	public UILabel totalPointsLbl;
	public UILabel totalBulletsCount;
	public UILabel bulletsInItem;
	public UILabel bulletsBuyPrice;

	private int gunIndex;
	private int totalPoints = 0;
	/// <summary>
	/// Target for the points-label countdown in Update, while totalPoints holds the value currently
	/// shown.
	/// </summary>
	private int totalPointsValue = 0;	//reduced from points

	public TweenAlpha tweener;
	public GameObject leftArrow;
	public GameObject rightArrow;

	public GameObject buyBtn;
	public GameObject selectBtn;

	/// <summary>
	/// Set by each purchase, and Update clears it once the shown total is no longer above the
	/// target.
	/// </summary>
	bool totalPointsTimer = false;

	public AudioClip clickClip;

	// Use this for initialization
	void Start () 
	{
		if(Constants.isMusicOn())
		{
			audio.Play();
		}

		// Gun 0 is marked owned on every start, so ShowBuyBtns never offers it for sale (its price
		// is 0 anyway).
		PlayerPrefs.SetInt ("unlockedGuns0", 1);
		totalPoints = PlayerPrefs.GetInt("totalPoints", 500);
		totalPointsLbl.text = totalPoints+"";

		ShowBuyBtns ();
		// Starts the fade-in 0.2 seconds after the screen starts.
		Invoke ("faderOut", 0.2f);
	}

	void faderOut()
	{
		tweener.enabled = true;
		tweener.Play( true );
	}

	void HideAllGuns()
	{
		for(int i=0;i < guns.Length; i++)
		{
			guns[i].SetActive(false);
		}
	}

	void ShowGunAtCurrentIndex()
	{
		HideAllGuns ();
		guns [gunIndex].SetActive (true);
		gunName.text = GetCurrentGunName ();
		price.text = GetCurrentGunPrice ()+" $";
	}

	void HideAllSpecs()
	{
		for(int i=0;i < specs.Length; i++)
		{
			specs[i].SetActive(false);
		}
	}

	void ShowSpecsAtCurrentIndex()
	{
		HideAllSpecs ();
		specs [gunIndex].SetActive (true);
	}
	public void LeftPressed()
	{
		if(gunIndex > 0)
		{
			gunIndex --;
			ShowGunAtCurrentIndex();
			ShowSpecsAtCurrentIndex();
			ShowBuyBtns();
		}
		else
		{
		}
	}

	public void RightPressed()
	{
		// Stops at the last gun with no wrap-around, and LeftPressed likewise stops at 0.
		if(gunIndex < guns.Length - 1)
		{
			gunIndex ++;
			ShowGunAtCurrentIndex();
			ShowSpecsAtCurrentIndex();
			ShowBuyBtns();
		}
		else
		{
		}
	}

	public void BuyPressed()
	{
		int gunPrice = GetCurrentGunPrice ();
		// Reads the stored balance, not the animated label value, so buying during the countdown
		// uses the real total.
		totalPoints = PlayerPrefs.GetInt("totalPoints", 100);
		// For example, 3500 points against gun 1 at 3000 leaves 500 and stores "unlockedGuns1" as
		// 1.
		if(totalPoints - gunPrice >= 0)
		{
			if(Constants.isSoundOn())	audio.PlayOneShot( clickClip );

			PlayerPrefs.SetInt("totalPoints", totalPoints - gunPrice);
			PlayerPrefs.SetInt("unlockedGuns"+gunIndex, 1);
			totalPointsValue=totalPoints - gunPrice;
			totalPointsTimer=true;
			buyBtn.SetActive( false );
			bulletsBuybtn.SetActive( true );
			setBulletsBuyBtn();
		}
		else
		{
			// Loads the NotEnoughText prefab and places it at this object's origin at unit scale,
			// and SetText is sent without requiring a receiver.
			GameObject text = Instantiate(Resources.Load("NotEnoughText")) as GameObject;
			text.transform.parent = transform;
			text.transform.localPosition = new Vector3(0, 0, 0);
			text.transform.localScale = new Vector3(1, 1, 1);
			text.SendMessage("SetText", "not sufficient Points!!", SendMessageOptions.DontRequireReceiver);
		}
	}

	public void ShowBuyBtns()
	{
		bool buyBtnsShow = true;
		// A stored 1 under "unlockedGuns" plus the index, such as "unlockedGuns2", means the gun
		// is owned and only its bullet pack is offered.
		if(PlayerPrefs.GetInt("unlockedGuns"+gunIndex, 0)==1)	buyBtnsShow = false;
		
		if(buyBtnsShow)
		{
			buyBtn.SetActive( true );
			bulletsBuybtn.SetActive( false );
			price.enabled = true;
		}
		else
		{
			bulletsBuybtn.SetActive( true );
			buyBtn.SetActive( false );
			setBulletsBuyBtn();
			price.enabled = false;
		}

	}

	void setBulletsBuyBtn()
	{
		// With no stored count, 200 bullets are shown.
		int bulletsPresent = PlayerPrefs.GetInt("Gun"+gunIndex+"bullets", 200);
		bulletsInItem.text = ""+GetCurrentGunBulletsToBeAdd();
		totalBulletsCount.text = ""+bulletsPresent;
		bulletsBuyPrice.text = "$ "+GetCurrentGunBulletsPrice();
	}

	public int GetCurrentGunPrice()
	{
		int gunPrice = 0;
		// Any index outside 0 to 4 falls through and gives 0, and the other lookup tables do the
		// same.
		switch(gunIndex)
		{
			case 0:
				gunPrice = 0;
				break;
			case 1:
				gunPrice = 3000;
				break;
			case 2:
				gunPrice = 5000;
				break;
			case 3:
				gunPrice = 8000;
				break;
			case 4:
				gunPrice = 120000;
				break;
		}
		return gunPrice;
	}

	public string GetCurrentGunName()
	{
		string gunNameString = string.Empty;
		switch(gunIndex)
		{
			case 0:
				gunNameString = "Pistol";
				break;
			case 1:
				gunNameString = "M 24-Semi";
				break;
			case 2:
				gunNameString = "M 16";
				break;
			case 3:
				gunNameString = "Pump Action";
				break;
			case 4:
				gunNameString = "Treekhi";
				break;
		}
		return gunNameString;
	}

	public int GetCurrentGunBulletsToBeAdd() { return GetCurrentGunBulletsToBeAdd(gunIndex); }
	/// <summary>
	/// The static overload returns the pack size for any index without needing an instance.
	/// </summary>
	public static int GetCurrentGunBulletsToBeAdd(int gunIndex)
	{
		int bullets = 0;
		switch(gunIndex)
		{
			case 0:
				bullets = 300;
				break;
			case 1:
				bullets = 60;
				break;
			case 2:
				bullets = 80;
				break;
			case 3:
				bullets = 80;
				break;
			case 4:
				bullets = 90;
				break;
		}
		return bullets;
	}

	public int GetCurrentGunBulletsPrice() { return GetCurrentGunBulletsPrice(gunIndex); }
	public static int GetCurrentGunBulletsPrice(int gunIndex)
	{
		int bulletPrice = 0;
		switch(gunIndex)
		{
			case 0:
				bulletPrice = 5;
				break;
			case 1:
				bulletPrice = 20;
				break;
			case 2:
				bulletPrice = 40;
				break;
			case 3:
				bulletPrice = 80;
				break;
			case 4:
				bulletPrice = 100;
				break;
		}
		return bulletPrice;
	}

	public void BulletsBuyPressed()
	{
		totalPoints = PlayerPrefs.GetInt ("totalPoints", 100);
		if (totalPoints - GetCurrentGunBulletsPrice ()>=0) 
		{
			int bulletsPresent = PlayerPrefs.GetInt("Gun"+gunIndex+"bullets", 200);
			// For example, gun 2 with the default 200 bullets becomes 280, and 40 points are
			// taken.
			bulletsPresent += GetCurrentGunBulletsToBeAdd();
			PlayerPrefs.SetInt("Gun"+gunIndex+"bullets", bulletsPresent);
			PlayerPrefs.SetInt("totalPoints", totalPoints - GetCurrentGunBulletsPrice ());
			totalPointsTimer=true;
			totalPointsValue=totalPoints - GetCurrentGunBulletsPrice ();
			setBulletsBuyBtn();
			
			if(Constants.isSoundOn())	audio.PlayOneShot( clickClip );
		}
		else 
		{
			GameObject text = Instantiate(Resources.Load("NotEnoughText")) as GameObject;
			text.transform.parent = transform;
			text.transform.localPosition = new Vector3(0, 0, 0);
			text.transform.localScale = new Vector3(1, 1, 1);
			text.SendMessage("SetText", "not Enough Points!!", SendMessageOptions.DontRequireReceiver);
		}
	}

	public void BackPressed()
	{
		dofade ();
		StartCoroutine (waitforSound (1));
	}

	/// <summary>
	/// An id of 1 loads MissionSelection and 2 loads MainMenu, while any other id only plays the
	/// click and waits.
	/// </summary>
	IEnumerator waitforSound(int id)
	{
		if(Constants.isSoundOn())	audio.PlayOneShot( clickClip );
		
		// The one-second wait lets the click and the fade-out play before the scene changes.
		yield return new WaitForSeconds(1f);
		
		if (id == 1)
		{
			Application.LoadLevel ("MissionSelection") ;
			Resources.UnloadUnusedAssets ();
		}
		else if (id == 2)
		{
			Application.LoadLevel ("MainMenu") ;
			Resources.UnloadUnusedAssets ();
		}
	}

	void dofade()
	{
		tweener.gameObject.SetActive (true);
		tweener.Play( false );
	}

	public void HomePressed()
	{
		dofade ();
		StartCoroutine (waitforSound (2));
	}

	void Update()
	{
		// Moves the shown total toward the target at 3000 points per second, floored to an int, so
		// going from 1000 to 500 with 0.02-second frames drops 60 per frame.
		if(totalPointsTimer == true && totalPoints > totalPointsValue)
		{
			totalPoints = Mathf.FloorToInt(Mathf.MoveTowards( totalPoints, totalPointsValue, Time.deltaTime*3000));
			totalPointsLbl.text = totalPoints + "";
		}
		else
		{
			totalPointsTimer=false;
		}		
	}
}
