// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api): there is no ad network, so a
// requested ad loads at once, and showing it is written to the engine's log.
using UnityEngine;

namespace GoogleMobileAds.Api {

	/// <summary>
	/// A full-screen ad of one ad unit; it is used up when shown, until loaded again.
	/// </summary>
	public class InterstitialAd {
		readonly string adUnitId;
		bool loaded;

		public InterstitialAd (string adUnitId) {
			this.adUnitId = adUnitId;
		}

		public void LoadAd (AdRequest request) {
			loaded = true;
		}

		public bool IsLoaded () => loaded;

		public void Show () {
			Engine.Log ("interstitial ad " + adUnitId + " shown");
			loaded = false;
		}
	}

	/// <summary>
	/// What an ad is asked for with.
	/// </summary>
	public class AdRequest {

		/// <summary>
		/// Makes an AdRequest.
		/// </summary>
		public class Builder {
			public AdRequest Build () => new AdRequest ();
		}
	}
}
