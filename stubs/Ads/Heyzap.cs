// Stand-in for the Heyzap ads SDK (ad services are not rebuilt here; calls only print what was asked).
using UnityEngine;

public class HeyzapAds {
	public const int FLAG_NO_OPTIONS = 0;

	public static void start(string publisherId, int flags) {
		Debug.Log("[Heyzap stand-in] start with publisher id '" + publisherId + "' (flags " + flags + ") asked; no ad service is started here");
	}
}

public class HZInterstitialAd {
	public static void show(string tag) {
		Debug.Log("[Heyzap stand-in] interstitial '" + tag + "' asked; no ad is shown here");
	}
}
