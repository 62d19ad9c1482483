using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.UI;
using Facebook.Unity;

public class AdManagement : MonoBehaviour
{
    private InterstitialAd interstitial;
    private AdRequest requestInterstitial;

    private BannerView bannerView;
    private AdRequest requestBanner;
    private string adUnitIdInterstitial = Constants.INTERSTITIAL_ANDROID;
    private string adUnitIdBanner = Constants.BANNER_ANDROID;
    private bool runOnce;
    public Text statusText;
    public Text gamelobby_ui_coinText;
    // Start is called before the first frame update
    void Start()
    {

        //make instance of banner
        bannerView = new BannerView(adUnitIdBanner, GoogleMobileAds.Api.AdSize.Banner, GoogleMobileAds.Api.AdPosition.Top);
        // The banner is loaded and hidden at once, so it appears only when showBanner is called.
        requestBanner = new AdRequest.Builder().Build();

        //make an instance of interstitial
        interstitial = new InterstitialAd(adUnitIdInterstitial);
        requestInterstitial = new AdRequest.Builder().Build();
        runOnce = true;
        loadInterstitialAd();

        bannerView.LoadAd(requestBanner);
        hideBanner();
    }


    public void hideBanner()
    {
        bannerView.Hide();
    }

    public void showBanner()
    {
        bannerView.Show();
    }


    public void ShowFullVideodAd()
    {
        

    }

    public void loadInterstitialAd()
    {
        interstitial.LoadAd(requestInterstitial);
        print("requestInterstitial..");
        
    }

    public void showInterstitialAd()
    {
        interstitial.Show();
        // A shown interstitial loads no other, so the next one is a new object, requested right
        // after showing with the same request, so one is loading for the next call.
        interstitial = new InterstitialAd(adUnitIdInterstitial);
        loadInterstitialAd();
        print("ad showing");
        
    }
}
