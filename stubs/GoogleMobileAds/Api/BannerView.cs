// Stand-in for the ad plug-in's BannerView: a banner, through the platform's banner client.
namespace GoogleMobileAds.Api {
    using GoogleMobileAds.Common;

    public class BannerView {

        IGoogleMobileAdsBannerClient client = new StandInClient ();

        public BannerView (string adUnitId, AdSize adSize, AdPosition position) {
            client.CreateBannerView (adUnitId, adSize, position);
        }

        public void LoadAd (AdRequest request) {
            client.LoadAd (request);
        }

        public void Show () {
            client.ShowBannerView ();
        }
    }
}
