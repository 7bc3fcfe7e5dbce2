// Stand-in for the ad network's platform client: no network and no ad views. An ad loads at once,
// and the client prints what a phone would show ("ad banner UNIT shown", "ad interstitial UNIT shown").
namespace GoogleMobileAds.Common {
    using System;
    using GoogleMobileAds.Api;

    internal class StandInClient : IGoogleMobileAdsBannerClient, IGoogleMobileAdsInterstitialClient {

        string adUnitId;
        bool loaded;

        public void CreateBannerView (string adUnitId, AdSize adSize, AdPosition position) {
            this.adUnitId = adUnitId;
        }

        public void CreateInterstitialAd (string adUnitId) {
            this.adUnitId = adUnitId;
        }

        public void LoadAd (AdRequest request) {
            loaded = true;
        }

        public bool IsLoaded () {
            return loaded;
        }

        public void ShowBannerView () {
            Console.WriteLine ("ad banner " + adUnitId + " shown");
        }

        public void HideBannerView () {
            Console.WriteLine ("ad banner " + adUnitId + " hidden");
        }

        public void DestroyBannerView () {
            loaded = false;
        }

        // An interstitial shows only once it has loaded, and once.
        public void ShowInterstitial () {
            if (loaded) {
                loaded = false;
                Console.WriteLine ("ad interstitial " + adUnitId + " shown");
            }
        }

        public void DestroyInterstitial () {
            loaded = false;
        }
    }
}
