/*
 * Handles the menu buttons. Each one unpauses the game and then starts a coroutine that plays the
 * click sound if sound is on and waits 0.1 s. It then destroys this object (id 1), loads MainMenu
 * (2) or PlayScene (3), and unloads unused assets.
 */
using UnityEngine;
using System.Collections;

public class CommonUIController : MonoBehaviour {
	public AudioClip clickClip;

	// Use this for initialization
	void Start () {
		
	}
	
	public void Replay(){
		Singleton<GameController>.Instance.isPaused=false;
		// Time scale is restored first because WaitForSeconds counts scaled time and would never
		// finish at scale 0.
		Time.timeScale=1.0f;
		StartCoroutine(waitforSound(3));
	}
	
	public void Home(){
		Singleton<GameController>.Instance.isPaused=false;
		Time.timeScale=1.0f;
		StartCoroutine(waitforSound(2));
	}
	
	public void Resume(){
		Singleton<GameController>.Instance.isPaused=false;
		Time.timeScale=1.0f;
		StartCoroutine(waitforSound(1));
	}
	
	IEnumerator waitforSound(int id){
		if(Constants.isSoundOn()){
			audio.PlayOneShot(clickClip);
		}
		yield return new WaitForSeconds(0.1f);
		switch(id){
		case 1:
			Destroy(this.gameObject);			
			Resources.UnloadUnusedAssets();
			break;
		case 2:
			Application.LoadLevel("MainMenu");
			Resources.UnloadUnusedAssets();
			break;
		case 3:
			Application.LoadLevel("PlayScene");
			Resources.UnloadUnusedAssets();
			break;
		}
	}
}
