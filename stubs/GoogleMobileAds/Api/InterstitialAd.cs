// Stand-in for the ad plug-in's InterstitialAd: a full-screen ad, through the platform's
// interstitial client.
namespace GoogleMobileAds.Api {
    using GoogleMobileAds.Common;

    public class InterstitialAd {

        IGoogleMobileAdsInterstitialClient client = new StandInClient ();

        public InterstitialAd (string adUnitId) {
            client.CreateInterstitialAd (adUnitId);
        }

        public void LoadAd (AdRequest request) {
            client.LoadAd (request);
        }

        public bool IsLoaded () {
            return client.IsLoaded ();
        }

        public void Show () {
            client.ShowInterstitial ();
        }
    }
}
