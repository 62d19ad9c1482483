// Stand-in for the Google Mobile Ads SDK (ad service: plain stand-in). Ads are "loaded" at once;
// showing and hiding print one line on the host's output. An interstitial object shows one ad:
// once shown it loads no other, as in the SDK.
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
        bool loaded, shown;

        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request) => loaded = !shown;

        public void Show()
        {
            if (!loaded)
                return;
            loaded = false;
            shown = true;
            Host.show("ad: interstitial shown");
        }
    }
}
