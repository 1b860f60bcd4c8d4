// Stand-in for the Google Mobile Ads SDK (ad services are not rebuilt here; calls only print what was asked).
using System;
using UnityEngine;

namespace GoogleMobileAds.Api {
	public class BannerView {
	}

	public class InterstitialAd {
		string adUnitId;

		public InterstitialAd(string adUnitId) {
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request) {
			Debug.Log("[Google Mobile Ads stand-in] interstitial '" + adUnitId + "' load asked; no ad is loaded here");
		}
	}

	public enum Gender { Unknown, Male, Female }

	public class AdRequest {
		public const string TestDeviceSimulator = "SIMULATOR";

		/// <summary>
		/// Each builder call ignores its argument, and Build gives an empty request, whereas the
		/// SDK's builder keeps every setting.
		/// </summary>
		public class Builder {
			public Builder AddTestDevice(string deviceId) { return this; }
			public Builder AddKeyword(string keyword) { return this; }
			public Builder SetGender(Gender gender) { return this; }
			public Builder SetBirthday(DateTime birthday) { return this; }
			public Builder TagForChildDirectedTreatment(bool tagForChildDirectedTreatment) { return this; }
			public Builder AddExtra(string key, string value) { return this; }
			public AdRequest Build() { return new AdRequest(); }
		}
	}
}
