using GoogleMobileAds;
using GoogleMobileAds.Api;
using System;
using UnityEngine;

public class GoogleAds : MonoBehaviour
{
    [Serializable]
    private struct AdUnitId
    {
        public string BannerId;

        public string InterstitialId;
    }

    static BannerView bannerView;
    static InterstitialAd interstitial = null;

    [SerializeField]
    AdUnitId android;

    [SerializeField]
    AdUnitId iOS;

    [SerializeField]
    bool isShowBanner;

    static bool bannerLoaded=false;
    static bool interstitialLoaded = false;

    void Start()
    {
        if(!bannerLoaded)
        {
            bannerLoaded = true;
            RequestBanner();
        }

        if (!interstitialLoaded)
        {
            interstitialLoaded = true;
            RequestInterstitial();
        }

        if (isShowBanner)
            bannerView.Show();

        else
            bannerView.Hide();
    }

    public void ShowInterstitial()
    {
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }


    private void RequestBanner()
    {
        #if UNITY_ANDROID
        string adUnitId = android.BannerId;
        #else
        string adUnitId = iOS.BannerId;
        #endif

        // Create a 320x50 banner at the bottom of the screen.
        bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);
        // Register for ad events.
        bannerView.AdLoaded += HandleAdLoaded;
        bannerView.AdFailedToLoad += HandleAdFailedToLoad;
        bannerView.AdOpened += HandleAdOpened;
        bannerView.AdClosing += HandleAdClosing;
        bannerView.AdClosed += HandleAdClosed;
        bannerView.AdLeftApplication += HandleAdLeftApplication;
        // Load a banner ad.
        bannerView.LoadAd(CreateAdRequest());
    }

    private void RequestInterstitial()
    {
        #if UNITY_ANDROID
        string adUnitId = android.InterstitialId;
        #else
        string adUnitId = iOS.InterstitialId;
        #endif

        // Initialize an InterstitialAd.
        interstitial = new InterstitialAd(adUnitId);

        // Called when an ad request has successfully loaded.
        interstitial.AdLoaded += HandleInterstitialLoaded;
        // Called when an ad request failed to load.
        interstitial.AdFailedToLoad += HandleInterstitialFailedToLoad;
        // Called when an ad is shown.
        interstitial.AdOpened += HandleInterstitialOpened;
        // Called when the ad is closing.
        interstitial.AdClosing += HandleInterstitialClosing;
        // Called when the ad is closed.
        interstitial.AdClosed += HandleInterstitialClosed;
        // Called when the ad click caused the user to leave the application.
        interstitial.AdLeftApplication += HandleInterstitialLeftApplication;
        // Load an interstitial ad.
        interstitial.LoadAd(CreateAdRequest());
    }

    // Returns a default ad request.
     public AdRequest CreateAdRequest()
    {
        return new AdRequest.Builder().Build();
    }

    #region Banner callback handlers

    public void HandleAdLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdLoaded event received.");
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print("HandleFailedToReceiveAd event received with message: " + args.Message);
    }

    public void HandleAdOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdOpened event received");
    }

    void HandleAdClosing(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdClosing event received");
    }

    public void HandleAdClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdClosed event received");
    }

    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdLeftApplication event received");
    }

    #endregion

    #region Interstitial callback handlers

    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialLoaded event received.");
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialFailedToLoad event received with message: " + args.Message);
        // The next Start requests another.
        interstitialLoaded = false;
    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialOpened event received");
    }

    void HandleInterstitialClosing(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialClosing event received");
    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialClosed event received");
        // An interstitial shows once; the next Start requests another.
        interstitialLoaded = false;
    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialLeftApplication event received");
    }

    #endregion

}
