/*
 * Runs the stage-selection screen. On wake it reads the current mission, works out how many stages
 * are open, shows the saved point total and unlocks or locks each stage object. On start it plays
 * music, fades the screen in after 0.4 s and asks any object tagged Admob to show an interstitial.
 * Clicking an open stage stores its number, fades out and loads the play scene a second later.
 * Home goes to the main menu and Escape to mission selection.
 */
using UnityEngine;
using System.Collections;

public class StageSelectionUI : MonoBehaviour
{
	public GameObject[] stagesArray;
	public GameObject LeftArrow;
	public GameObject RightArrow;
	public GameObject stageRoot;
	public Camera stageCamera;
	public int cameraDistance = 700;
	public int currentIndex = 1;
	public GameObject startButton;
	public GameObject Loadingcam;
	public GameObject lockSprite;
	public UILabel points;
	private Mission CurrentMission;
	/// <summary>
	/// Stage objects whose array index is below this count are unlocked, and stageClicked refuses
	/// any stage number above it.
	/// </summary>
	private int unlockedStages = 1;
	private TweenPosition camTween;
	public TweenAlpha tweener;
	public AudioClip  btnClip;
	public AudioClip  swipeEffect;



	
	void Start ()
	{
		if(Constants.isMusicOn())
		{
			audio.Play();
		}

		tweener.gameObject.SetActive(true);
		Invoke("faderOut",0.4f);
        GameObject admob = GameObject.FindGameObjectWithTag("Admob");
		if (admob != null)
			admob.SendMessage("ShowInterstitial");

	}
	
	void Awake ()
	{
		CurrentMission = Singleton<MissionReader>.Instance.getCurrentMission();
		// If the selected mission is below the unlocked-mission count, 100 opens every stage in
		// the array; otherwise the stored stage count sets the limit.
		if(Singleton<GameController>.Instance.SelectedMission < Singleton<GameController>.Instance.getUnlockedMissions())
		{
			unlockedStages = 100;
		}
		else
			unlockedStages = Singleton<GameController>.Instance.getUnlockedStages();
		// With no saved total, the label shows 5000.
		int points_local =  PlayerPrefs.GetInt("totalPoints", 5000);

		points.text = points_local+string.Empty;

		StartCoroutine(InstantiateStages());
	}

	void faderOut()
	{
		tweener.enabled = true;
		tweener.Play(true);
	}

	void Update ()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel("MissionSelection");
			Resources.UnloadUnusedAssets();
		}
	}

	IEnumerator InstantiateStages()
	{
	   for(int i=0;i<stagesArray.Length ; i++)
	   {
			   if(i < unlockedStages)
			   {
				   stagesArray[i].collider.enabled = true;
				   stagesArray[i].GetComponent<StageItem>().hideLock();
			   }
			   else
			   {
				   stagesArray[i].GetComponent<StageItem>().showLock();
			   }
	   }
	   yield return new WaitForSeconds(0.2f);
	}

	public void stageClicked(int stageNumb)
	{
	   Debug.Log("unlockedStages "+unlockedStages);
	   if(stageNumb > unlockedStages)
		   return;
		// The number goes both to MissionReader and to PlayerPrefs, where TankAI reads it back on
		// Awake.
		Singleton<MissionReader>.Instance.setCurrentStage(stageNumb);
		PlayerPrefs.SetInt("stageNumb",stageNumb);
		dofade();
		// The one-second delay lets the fade that dofade just started play before the play scene
		// loads.
		Invoke("LoadWithDelay",1f);
		if(Constants.isSoundOn())
		{
			audio.PlayOneShot(btnClip);
		}
	}

	void dofade()
	{
		tweener.gameObject.SetActive(true);
		tweener.Play(false);
	}
	public void HomePressed()
	{
		if(Constants.isSoundOn())
		{
			audio.PlayOneShot(btnClip);
		}
		dofade();
		Invoke("HomeWithDelay",1);
	}

	void HomeWithDelay()
	{
		Application.LoadLevel("MainMenu");
		Resources.UnloadUnusedAssets();
	}

	void LoadWithDelay()
	{
		Application.LoadLevel("PlayScene");
		Resources.UnloadUnusedAssets();
	}
}
