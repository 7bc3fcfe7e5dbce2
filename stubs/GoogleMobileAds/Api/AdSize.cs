// Stand-in for the ad plug-in's AdSize: the size of a banner.
namespace GoogleMobileAds.Api {

    public class AdSize {

        public static readonly AdSize Banner = new AdSize (320, 50);

        public int Width;
        public int Height;

        public AdSize (int width, int height) {
            Width = width;
            Height = height;
        }
    }
}
