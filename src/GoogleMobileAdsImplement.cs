using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;

using System;

public class GoogleMobileAdsImplement : MonoBehaviour
{
	void Start(){
		// Keeps the device screen from dimming or locking while this object exists in the running
		// game.
		Screen.sleepTimeout = SleepTimeout.NeverSleep; 
		RequestInterstitial ();
	}
    
	/// <summary>
	/// Static, so it outlives scene loads: the first instance to reach Awake sets it and keeps
	/// itself, and any copy of this object in a later loaded scene sees it already true and
	/// destroys itself, leaving a single ad object.
	/// </summary>
	private static bool objCreated = false;
    
    void Awake()
    {
        if (!objCreated)
        {
            // Stops Unity from destroying this object when a new scene is loaded.
            DontDestroyOnLoad(gameObject);
            objCreated = true;
        }
        else
        {
            Destroy(gameObject);
        }
      
      
    }

	void InitBannerForSingleObj(){
	}

    /// <summary>
    /// Sent with each request built by createAdRequest as the "color_bg" extra; being public, it
    /// can be changed in the Inspector.
    /// </summary>
    public string adBackgroundColor ="9B30FF";
    
	private BannerView bannerView;
	private InterstitialAd interstitial;

    /// <summary>
    /// Starts Heyzap on every call before showing its "default" interstitial, so this path doesn't
    /// go through the AdMob interstitial field.
    /// </summary>
    public void ShowInterstitial(){
        
		print("Heyzap Ads, Interstitial Ads !");
        HeyzapAds.start("***REMOVED***",HeyzapAds.FLAG_NO_OPTIONS);
		// Call show method to display an ad where you need it.
        HZInterstitialAd.show("default");
        
	}


    public void ShowBanner(){
    }

	public void HideBanner(){
	}

	private void RequestBanner(){
	}

	private void RequestInterstitial(){
	}

	private AdRequest createAdRequest()
	{
		// Each call builds a new request that marks the simulator and one listed device as test
		// devices, adds the keyword "game" and fixed gender and birthday targeting, and tags it as
		// not child-directed.
		return new AdRequest.Builder()
			.AddTestDevice(AdRequest.TestDeviceSimulator)
			.AddTestDevice("0123456789ABCDEF0123456789ABCDEF")
			.AddKeyword("game")
			.SetGender(Gender.Male)
			.SetBirthday(new DateTime(1985, 1, 1))
			.TagForChildDirectedTreatment(false)
			.AddExtra("color_bg", adBackgroundColor)
			.Build();
	}


	#region Banner callback handlers

	/// <summary>
	/// The banner handlers only log the event they received.
	/// </summary>
	public void HandleAdLoaded(object sender, EventArgs args)
	{
		print("Admob- HandleAdLoaded event received.");
	}

	public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print("Admob- HandleFailedToReceiveAd event received with message: " + args.Message);
	}

	public void HandleAdOpened(object sender, EventArgs args)
	{
		print("Admob- HandleAdOpened event received");
	}

	void HandleAdClosing(object sender, EventArgs args)
	{
		print("Admob- HandleAdClosing event received");
	}

	public void HandleAdClosed(object sender, EventArgs args)
	{
		print("Admob- HandleAdClosed event received");
	}

	public void HandleAdLeftApplication(object sender, EventArgs args)
	{
		print("Admob- HandleAdLeftApplication event received");
	}

	#endregion

	#region Interstitial callback handlers

	/// <summary>
	/// The interstitial handlers log their event, and only the closed handler does more.
	/// </summary>
	public void HandleInterstitialLoaded(object sender, EventArgs args)
	{
		print("Admob- HandleInterstitialLoaded event received.");
	}

	public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print("Admob- HandleInterstitialFailedToLoad event received with message: " + args.Message);
	}

	public void HandleInterstitialOpened(object sender, EventArgs args)
	{
		print("Admob- HandleInterstitialOpened event received");
	}

	void HandleInterstitialClosing(object sender, EventArgs args)
	{
		print("Admob- HandleInterstitialClosing event received");
	}

	public void HandleInterstitialClosed(object sender, EventArgs args)
	{
		print("Admob- HandleInterstitialClosed event received");
        // Loads a new ad as soon as one closes, so another is ready before the next show.
        interstitial.LoadAd(createAdRequest());
	}

	public void HandleInterstitialLeftApplication(object sender, EventArgs args)
	{
		print("Admob- HandleInterstitialLeftApplication event received");
	}
	#endregion
}
