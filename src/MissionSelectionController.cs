/*
 * Runs the mission-selection screen: shows the saved points, opens the first unlockedMissions
 * entries of MissionArray and plays the fader. Picking a mission stores it in the mission reader,
 * sets the game mode, plays the fader backward and loads stage selection one second later. The
 * home, store and weapon buttons fade the same way and load their scenes from a one-second
 * coroutine. Escape goes to the main menu at once.
 */
using UnityEngine;
using System.Collections;

public class MissionSelectionController : MonoBehaviour {

	public GameObject[] MissionArray;
	public TweenAlpha tweener;
	public UILabel points;
	public AudioClip clickClip;
	public int unlockedMissions = 1;

	void Awake () {
		if(Singleton<MissionReader>.Instance != null) {
		}
	}
	
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)) {
			Application.LoadLevel("MainMenu");
			Resources.UnloadUnusedAssets();
		}
	}
	

	void Start() {
		if(Constants.isMusicOn()) audio.Play();
		tweener.gameObject.SetActive(true);

		int totalPoints = PlayerPrefs.GetInt("totalPoints", 0);
		points.text = totalPoints + string.Empty;
		LoadMissions();

		// The fader plays forward 0.6 s after Start, once points and locks are set; every leaving
		// path plays it backward.
		Invoke ("faderOut", 0.6f);
	}

	private void faderOut() {
		tweener.enabled = true;
		tweener.Play (true);
	}

	void LoadMissions() {
		unlockedMissions = Singleton<GameController>.Instance.getUnlockedMissions();
		for(int i=0;i<MissionArray.Length;i++)
		{

			// Entries below the unlocked count get their collider enabled and lock hidden, and
			// later ones show the lock. With 2 unlocked, entries 0 and 1 open.
			if(i < unlockedMissions) {
				MissionArray[i].collider.enabled = true;
				MissionArray[i].GetComponent<ItemClick>().hideLock();
			}
			else {
				MissionArray[i].GetComponent<ItemClick>().showLock();
			}
		}
	}

	public void MissionClicked(int missionNumber) {
		// Numbers up to and including unlockedMissions pass: with 2 unlocked, 1 and 2 are accepted
		// and 3 returns.
		if(missionNumber > unlockedMissions)
			return;
		
		 Singleton<MissionReader>.Instance.setCurrentMission(missionNumber);
		if(Constants.isSoundOn()) audio.PlayOneShot (clickClip);
		CampaignClicked ();
	}
	
	public void CampaignClicked()
	{
		Singleton<GameController>.Instance.SetGameMode(0);
		DoFade ();
	}
	
	public void TimeModeClicked()
	{
		Singleton<GameController>.Instance.SetGameMode(1);
		DoFade ();
	}
	
	public void SurvivalModeClicked()
	{
		Singleton<GameController>.Instance.SetGameMode(2);
		DoFade ();
	}

	void DoFade ()
	{
		tweener.gameObject.SetActive(true);
		tweener.Play(false);
		// The scene loads after one second, which leaves the backward fade time to play.
		Invoke ("changeScene",1.0f);
	}

	public void changeScene() {
		Application.LoadLevel("StageSelectionScene");
		Resources.UnloadUnusedAssets();
	}

/// <summary>
/// Codes 1, 2 and 3 load the store, weapon selection and main menu; any other code only plays the
/// click.
/// </summary>
IEnumerator waitforSound(int id) {
		if(Constants.isSoundOn()) audio.PlayOneShot (clickClip);
		yield return new WaitForSeconds(1.0f);
		if(id == 1) {
			Application.LoadLevel("Store");
			Resources.UnloadUnusedAssets();
		}
		else if(id == 2) {
			Application.LoadLevel("WeaponSelection");
			Resources.UnloadUnusedAssets();
		}
			else if(id == 3){
			Application.LoadLevel("MainMenu");
			Resources.UnloadUnusedAssets();
		}
	}

	public void homePressed() {
				tweener.gameObject.SetActive(true);
				tweener.Play(false);
				StartCoroutine(waitforSound (3));
		}
	
		public void StorePressed ()
		{
				tweener.gameObject.SetActive(true);
				tweener.Play (false);
				StartCoroutine(waitforSound (1));
		}
	
		public void WeaponSelectionPressed ()
		{
				tweener.gameObject.SetActive(true);
				tweener.Play (false);
				StartCoroutine(waitforSound (2));
		}
}
