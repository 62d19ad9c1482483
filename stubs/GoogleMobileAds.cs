// Stand-in for the Google Mobile Ads SDK (ad service: plain stand-in). Ads are "loaded" at once;
// showing and hiding print one line on the host's output.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition { Top }

    public class BannerView
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

        public void LoadAd(AdRequest request) { }

        public void Show() => Host.show("ad: banner shown");

        public void Hide() => Host.show("ad: banner hidden");
    }

    public class InterstitialAd
    {
        bool loaded;

        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request) => loaded = true;

        public void Show()
        {
            if (!loaded)
                return;
            loaded = false;
            Host.show("ad: interstitial shown");
        }
    }
}
