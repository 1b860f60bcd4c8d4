/*
 * Runs the main menu's intro and exit animations and its button actions. Start plays music, seeds
 * missing preferences and fades in after 0.6 s. The buttons slide in 0.8 s after the fade, and a
 * banner is requested 4 s after it. Play reverses the buttons, fades out and then loads
 * MissionSelection.
 */
using UnityEngine;
using System.Collections;

public class MainMenuUIController : MonoBehaviour {

	public TweenAlpha tweener;
	public TweenPosition[] arrayOfAnims;
	public AudioClip clickClip;

	// Use this for initialization
	void Start () {

		if(Constants.isMusicOn()){
			audio.Play();
		}
		SetInitialPrefs ();
		Invoke ("faderOut", 0.6f);

	}

	void SetInitialPrefs () {

		// Defaults are written only when a key is absent, so values already saved, such as those
		// set by the loading screen, are kept.
		if(!PlayerPrefs.HasKey("totalPoints"))
		{
			PlayerPrefs.SetInt("totalPoints",500);
		}
		
		if(!PlayerPrefs.HasKey("totalHealth"))
		{
			PlayerPrefs.SetInt("totalHealth",1);
		}
		
		if(!PlayerPrefs.HasKey("totalSprays"))
		{
			PlayerPrefs.SetInt("totalSprays",2);
		}
	}

	void faderOut () {
		
		tweener.enabled = true;
		tweener.Play (true);
		
		StartCoroutine(PlayForwardBtnsAnimation ());

		Invoke ("showBanner",4f);
	}
	void showBanner () {

		GameObject obj = GameObject.FindGameObjectWithTag("Admob");
		if (obj != null)
		{
			obj.SendMessage("ShowBanner");
		}
	}
	
	IEnumerator PlayForwardBtnsAnimation () {
		yield return new WaitForSeconds (0.8f);
		for(int i = 0; i < arrayOfAnims.Length; i++)
		{
			arrayOfAnims[i].enabled = true;
			arrayOfAnims[i].Play (true);
		}
	}
	
	/// <summary>
	/// Exit order: the buttons reverse, 0.5 s later the fader reverses, and 1 s after that the
	/// mission selection scene loads.
	/// </summary>
	IEnumerator PlayBackBtnsAnimation () {
		for(int i = 0; i < arrayOfAnims.Length; i++)
		{
			arrayOfAnims[i].enabled = true;
			arrayOfAnims[i].Play (false);
		}
		yield return new WaitForSeconds (0.5f);
		tweener.Play (false);
		yield return new WaitForSeconds (1f);
		PlayFaderCompleteCB ();
	}
	
	public void Play () {
		if (Constants.isSoundOn()){
			audio.PlayOneShot(clickClip);
		}
		
		StartCoroutine (PlayBackBtnsAnimation ());
	}

	public void PlayFaderCompleteCB () {
		Application.LoadLevel("MissionSelection");	
	}

	
	public void ratePressed () {
		StartCoroutine(waitforSound (2));
	}
	
	
	public void settingPressed () {
		StartCoroutine(waitforSound (1));
	}
	
	
	public void moreGamesPressed () {
		StartCoroutine(waitforSound (3));
	}

	/// <summary>
	/// The 0.2 s pause lets the click sound start before the action. Id 1 opens the settings
	/// overlay as a child of this menu, and ids 2 and 3 open store pages.
	/// </summary>
	IEnumerator waitforSound(int id){
		if (Constants.isSoundOn()){
			audio.PlayOneShot(clickClip);
		}
		yield return new WaitForSeconds (0.2f);
		switch(id){
		case 1:
			GameObject settings = Instantiate(Resources.Load("Settings")) as GameObject;
			settings.transform.parent = this.transform;
			settings.transform.localPosition =new Vector3(0,0,0);
			settings.transform.localScale = new Vector3(1,1,1);
			break;
		case 2:
			Application.OpenURL("https://play.google.com/store/apps/developer?id=Allevia+Games");
			break;
		case 3:
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.alleviagames.modern.action.sniper.combat3ds");
			break;
		}
	}
}
