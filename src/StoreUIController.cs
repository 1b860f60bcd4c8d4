/*
 * Runs the store screen. It shows the saved points, health packs and sprays, and spends points on
 * one health pack or one spray, writing the new counts to PlayerPrefs at once. The points label
 * does not jump: Update counts it down from the shown value toward the new saved total at factor
 * points per second. Home and Back fade out, play a click and then load a scene after one second
 * through waitforSound.
 */
using UnityEngine;
using System.Collections;

public class StoreUIController : MonoBehaviour {

	public UILabel totalPointsLbl;
	public UILabel totalHealth;
	public UILabel totalSprays;

	private int totalPoints;
	private int totalPointsValue;
	public AudioClip  purchaseClip;
	public AudioClip  btnClip;
	private bool totalPointsTimer = false;
	private float factor;
	public GameObject Lock;
	public TweenAlpha tweener;
	// Use this for initialization
	void Start () {
		if(Constants.isMusicOn())
		{
			audio.Play();
		}
		totalPoints = PlayerPrefs.GetInt("totalPoints",500);
		totalPointsLbl.text = totalPoints+string.Empty;
		totalHealth.text = PlayerPrefs.GetInt("totalHealth",0) +string.Empty;
		totalSprays.text = PlayerPrefs.GetInt("totalSprays",0)+string.Empty;

		// At 300 points per second, a 300-point health purchase takes about a second to tick down
		// on the label.
		factor = 300;

		Singleton<GameController>.Instance.getUnlockedMissions();


		Invoke("faderOut",0.3f);
		 
	}
	void faderOut()
	{
		tweener.enabled = true;
		tweener.Play(true);
	}
	// Update is called once per frame
	void Update () {
		if(totalPointsTimer)
		{
			// Only a fall is animated; if the target is not below the shown value, the timer just
			// switches off.
			if(totalPoints > totalPointsValue )
			{
			   // MoveTowards never overshoots the target, and FloorToInt keeps the value whole:
			   // 500 toward 200 with a 0.02 s frame steps 6, giving 494.
			   totalPoints = Mathf.FloorToInt(Mathf.MoveTowards(totalPoints,totalPointsValue,Time.deltaTime*factor));
				totalPointsLbl.text = totalPoints+string.Empty;
			}
			else
			{
				totalPointsTimer = false; 
			}
        }	
     }	
	public void HealthBuy()
	{
		// The saved total is checked and paid from, not the counting-down label.
		if(PlayerPrefs.GetInt("totalPoints",500) >= 300)
		{
			if(Constants.isSoundOn())
			{
				audio.PlayOneShot(btnClip);
			}
			// For example, 800 saved points become 500.
			totalPointsValue = PlayerPrefs.GetInt("totalPoints",500) - 300;
			int health = PlayerPrefs.GetInt("totalHealth",0);
			health = health + 1;
			totalHealth.text = health+string.Empty;
			PlayerPrefs.SetInt("totalHealth",health);
			PlayerPrefs.SetInt("totalPoints",totalPointsValue);
			totalPointsTimer = true;
		}
		else
		{
			// The message prefab is parented to this object at its origin with unit scale;
			// RequireReceiver makes Unity log an error if nothing on it handles SetText.
			GameObject text = Instantiate(Resources.Load("NotEnoughText")) as GameObject; 
			text.transform.parent = transform;
			text.transform.localPosition = new Vector3(0,0,0);
			text.transform.localScale = new Vector3(1,1,1);
			text.SendMessage("SetText","not enough Points!!",SendMessageOptions.RequireReceiver);
		}
	}
	public void SprayBuy()
	{
		if(PlayerPrefs.GetInt("totalPoints",500) >= 500)
		{
			if(Constants.isSoundOn())
			{
				audio.PlayOneShot(btnClip);
			}
			// For example, 600 saved points become 400.
			totalPointsValue = PlayerPrefs.GetInt("totalPoints",500) - 200;
			int sprays = PlayerPrefs.GetInt("totalSprays",0);
			sprays = sprays + 1;
			totalSprays.text = sprays+string.Empty;
			PlayerPrefs.SetInt("totalSprays",sprays);
			PlayerPrefs.SetInt("totalPoints",totalPointsValue);
			totalPointsTimer = true;
		}
		else
		{
			GameObject text = Instantiate(Resources.Load("NotEnoughText")) as GameObject; 
			text.transform.parent = transform;
			text.transform.localPosition = new Vector3(0,0,0);
			text.transform.localScale = new Vector3(1,1,1);
			text.SendMessage("SetText","not enough Points!!",SendMessageOptions.RequireReceiver);
		}
	}

	public void HomePressed()
	{
		dofade();
		StartCoroutine(waitforSound(1));
	}
	public void BackPressed()
	{
		dofade();
		StartCoroutine(waitforSound(2));
	}
	IEnumerator waitforSound(int id)
	{
		if(Constants.isSoundOn())
		{
			audio.PlayOneShot(btnClip);
		}
		yield return new WaitForSeconds(1);
		// Id 1 loads the main menu and id 2 loads mission selection; any other id only waits.
		switch(id)
		{
		case 1:
			Application.LoadLevel("MainMenu");
			Resources.UnloadUnusedAssets();
			break;
		case 2:
			Application.LoadLevel("MissionSelection");
			Resources.UnloadUnusedAssets();
			break;
		}
	}
	void dofade()
	{
		tweener.gameObject.SetActive(true);
		tweener.Play(false);
	}
	int count = 0;
	public void HiddenPressed()
	{
		Debug.Log("pressed");
		// On the sixteenth press, 1000 is added to the saved total and the label, and the count
		// starts over; a running countdown then continues from the new value.
		count++;
		if(count > 15)
		{
			totalPoints = PlayerPrefs.GetInt("totalPoints",500);
		    totalPoints = totalPoints + 1000;
			PlayerPrefs.SetInt("totalPoints",totalPoints);
			totalPointsLbl.text = totalPoints+string.Empty;
			count = 0;
		}
	}
}
