/*
 * Shows a standard-size banner ad at the top of the screen while this object holds it. Start
 * initializes the Mobile Ads SDK and calls RequestBanner, which builds the view, attaches handlers
 * that only log, and loads an ad. End destroys the view; goApplications calls it on an object
 * named "Banner" before it switches scenes.
 */
using System;
using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class BannerResult : MonoBehaviour
{
    private BannerView bannerView;
    public BannerResult()
    {
    }

    public void Start()
    {
		string appId = "YOUR_ADMOB_APP_ID";
		MobileAds.Initialize(appId);
        this.RequestBanner();
    }
    private  void RequestBanner()
    {
		string adUnitId = "YOUR_BANNER_AD_UNIT_ID";

		// The view's size and screen position are fixed here, before any ad has loaded into it.
		bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Top);

        bannerView.OnAdLoaded += HandleOnAdLoaded;
        bannerView.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        bannerView.OnAdOpening += HandleOnAdOpened;
        bannerView.OnAdClosed += HandleOnAdClosed;
        bannerView.OnAdLeavingApplication += HandleOnAdLeavingApplication;

        AdRequest request = new AdRequest.Builder().Build();

        bannerView.LoadAd(request);
    }

    public void HandleOnAdLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdLoaded event received");
    }

    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print(
            "HandleFailedToReceiveAd event received with message: "
			                    + args.Message);
    }

    public void HandleOnAdOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdOpened event received");
    }

    public void HandleOnAdClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdClosed event received");
    }

    public void HandleOnAdLeavingApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdLeavingApplication event received");
    }

    /// <summary>
    /// Relies on Start having created the view, because bannerView is null until then.
    /// </summary>
    public void End()
    {
		bannerView.Destroy ();
    }


}
