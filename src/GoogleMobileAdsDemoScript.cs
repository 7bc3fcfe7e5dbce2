using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// The script on the "Add" object: keeps a banner and an interstitial ready for the play screen,
/// and opens the store pages behind its More Games and Rate Us buttons.
/// </summary>
public class GoogleMobileAdsDemoScript : MonoBehaviour {

	public string bannerUnitId;
	public string interstitialUnitId;
	public string moreGamesURL;
	public string rateUsURL;

	BannerView bannerView;
	InterstitialAd interstitial;

	// Awake, so the ads exist before any Start calls showIV.
	void Awake () {

		bannerView = new BannerView (bannerUnitId, AdSize.Banner, AdPosition.Bottom);
		bannerView.LoadAd (new AdRequest.Builder ().Build ());

		RequestInterstitial ();
	}

	void RequestInterstitial () {

		interstitial = new InterstitialAd (interstitialUnitId);
		interstitial.LoadAd (new AdRequest.Builder ().Build ());
	}

	public void showB () {

		bannerView.Show ();
	}

	// An interstitial shows once, so the next one is loaded after it.
	public void showIV () {

		if (interstitial.IsLoaded ()) {

			interstitial.Show ();
			RequestInterstitial ();
		}
	}

	public void MoreGamesLink () {

		Application.OpenURL (moreGamesURL);
	}

	public void RateUsLink () {

		Application.OpenURL (rateUsURL);
	}
}
