using UnityEngine;

public class LoadingBarController : MonoBehaviour {

	public UISlider slider;
	public UILabel percent;
	private float startTime;
	private float percentage;
	// Use this for initialization
	void Start () {
		startTime = Time.time;
		Singleton<MissionReader>.Instantiate();
		// Sets up default saved values on first launch. Note that MainMenuUIController uses
		// different defaults for the same keys: 500 points and 2 sprays. Whichever runs first
		// wins.
		PlayerPrefs.SetInt("isStageCleared", 0);
		
		if(!PlayerPrefs.HasKey("totalSprays"))
		{			
			PlayerPrefs.SetInt("totalSprays", 1);
		}
		
		if(!PlayerPrefs.HasKey("totalHealth"))
		{			
			PlayerPrefs.SetInt("totalHealth", 1);
		}
		
		if(!PlayerPrefs.HasKey("totalPoints"))
		{
			PlayerPrefs.SetInt("totalPoints", 0);
		}
			
	}

	/// <summary>
	/// The scene is loaded before unused assets are unloaded, which frees assets left behind by the
	/// loading scene.
	/// </summary>
	void StartScene () {
		Application.LoadLevel("MainMenu");
		Resources.UnloadUnusedAssets ();
	}
	
	// Update is called once per frame
	void Update () {
		if(percentage >= 1)
			return;
		// The bar fills over a fixed 2 seconds, then the main menu is loaded once.
		percentage = Mathf.Clamp01((Time.time - startTime) / 2f);
		slider.sliderValue = percentage;
		percent.text = (int)(percentage * 100) + "%";
		if(percentage >= 1)
			StartScene();
	}
}
