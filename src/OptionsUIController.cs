/*
 * Drives the options panel: the sensitivity slider and the music, sound and auto-buy toggles, all
 * kept in PlayerPrefs. Each toggle flips its key between 0 and 1 and swaps its sprite. Music also
 * stops or plays the UIRoot AudioSource found in Start.
 */
using UnityEngine;

public class OptionsUIController : MonoBehaviour {

	public UISprite Music;
	public UISprite Sound;
	public UISprite autoBuy;
	public UISlider slider;
	public TweenPosition music;
	public TweenPosition sound;
	public TweenPosition sliderTween;
	public AudioClip clickClip;
	public AudioSource source;
	void OnEnable() {
	}
	void Awake() {
		slider.sliderValue = PlayerPrefs.GetFloat ("sensitivity", 0f);
	}
	void Start() {
	source = GameObject.FindGameObjectWithTag ("UIRoot").GetComponent<AudioSource> ();
	setBtns ();
	}

	private void setBtns() {
		// A missing key is saved as 0 and shown On, and a stored 1 shows Off, so 0 means on for
		// music and sound.
		if(!PlayerPrefs.HasKey("music")) {
			PlayerPrefs.SetInt ("music", 0);
			Music.spriteName = "btnOn";
		}
		else if(PlayerPrefs.GetInt("music") == 1) {
			Music.spriteName = "btnOff";
		}
		else if(PlayerPrefs.GetInt("music") == 0) {
			Music.spriteName = "btnOn";
		}
			
		
		if(!PlayerPrefs.HasKey("sound")) {
			PlayerPrefs.SetInt ("sound", 0);
			Sound.spriteName = "btnOn";
		}
		else if(PlayerPrefs.GetInt("sound") == 1) {
			Sound.spriteName = "btnOff";
		}
		else if(PlayerPrefs.GetInt("sound") == 0) {
			Sound.spriteName = "btnOn";
		}

		// Auto-buy defaults the other way: a missing key is saved as 1 and shown Off.
		if(!PlayerPrefs.HasKey("autoBuy")) {
			PlayerPrefs.SetInt ("autoBuy", 1);
			autoBuy.spriteName = "btnOff";
		}
		else if(PlayerPrefs.GetInt("autoBuy") == 1) {
			autoBuy.spriteName = "btnOff";
		}
		else if(PlayerPrefs.GetInt("autoBuy") == 0) {
			autoBuy.spriteName = "btnOn";
		}
	}

	public void MusicClicked() {
		// Only 0 and 1 toggle; any other stored value leaves the sprite, key and audio unchanged.
		if(PlayerPrefs.GetInt("music") == 0) {
			Music.spriteName = "btnOff";
			PlayerPrefs.SetInt ("music", 1);
			source.Stop();
		}
		else if(PlayerPrefs.GetInt("music") == 1) {
			Music.spriteName = "btnOn";
			PlayerPrefs.SetInt ("music", 0);
			source.Play();
		}
	}

	public void autoBuyClicked() {
		if(PlayerPrefs.GetInt("autoBuy") == 0) {
			autoBuy.spriteName = "btnOff";
			PlayerPrefs.SetInt ("autoBuy", 1);
		}
		else if(PlayerPrefs.GetInt("autoBuy") == 1) {
			autoBuy.spriteName = "btnOn";
			PlayerPrefs.SetInt ("autoBuy", 0);
		}
	}
	public void SoundClicked()
	{
		
		if(PlayerPrefs.GetInt("sound") == 0) {
			Sound.spriteName = "btnOff";
			PlayerPrefs.SetInt ("sound", 1);
		}
		else if(PlayerPrefs.GetInt("sound") == 1) {
			Sound.spriteName = "btnOn";
			PlayerPrefs.SetInt ("sound", 0);
		}
	}

	public void OnSliderChange() {
		// This key is the sensitivity the touch-look speed reads.
		PlayerPrefs.SetFloat ("sensitivity" , slider.sliderValue);
	}

	public void BackPressed()
	{
		if(Constants.isSoundOn()) audio.PlayOneShot(clickClip);
		// The panel is destroyed 0.15 s later, so the click starts before it goes.
		Destroy(gameObject, 0.15f);
		Resources.UnloadUnusedAssets();
	}
}
