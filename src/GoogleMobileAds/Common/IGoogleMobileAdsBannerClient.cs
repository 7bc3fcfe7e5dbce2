namespace GoogleMobileAds.Common {
    using GoogleMobileAds.Api;

    // Interface for GoogleAds Plugin functionality to load banner ads.
    internal interface IGoogleMobileAdsBannerClient {
        /// <summary>
        /// The view must be created before LoadAd, show, hide or destroy calls use it.
        /// </summary>
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        void LoadAd(AdRequest request);

        void ShowBannerView();

        void HideBannerView();

        void DestroyBannerView();
    }
}
