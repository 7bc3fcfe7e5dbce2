namespace GoogleMobileAds.Common {
    using GoogleMobileAds.Api;

    // Interface for GoogleAds Plugin functionality to load interstitial ads.
    internal interface IGoogleMobileAdsInterstitialClient {
        /// <summary>
        /// Create first, then LoadAd; check IsLoaded before ShowInterstitial.
        /// </summary>
        void CreateInterstitialAd(string adUnitId);

        void LoadAd(AdRequest request);

        bool IsLoaded();

        void ShowInterstitial();

        void DestroyInterstitial();
    }
}
