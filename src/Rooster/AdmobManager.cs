using GoogleMobileAds.Api;

namespace Rooster
{
    /// <summary>
    /// Banner and interstitial ads. An interstitial shows only once it has loaded, and a shown one
    /// needs a new request.
    /// </summary>
    public class AdmobManager : Singleton<AdmobManager>
    {
        public string bannerId;

        public string interstitialId;

        private BannerView banner;

        private InterstitialAd interstitial;

        public void ShowBanner()
        {
            if (banner == null)
            {
                banner = new BannerView(bannerId, AdSize.Banner, AdPosition.Bottom);
                banner.LoadAd(new AdRequest.Builder().Build());
            }
            banner.Show();
        }

        public void RequestInterstitial()
        {
            interstitial = new InterstitialAd(interstitialId);
            interstitial.LoadAd(new AdRequest.Builder().Build());
        }

        public void ShowInterstitial()
        {
            if (interstitial == null || !interstitial.IsLoaded())
            {
                return;
            }
            interstitial.Show();
            interstitial = null;
        }
    }
}
