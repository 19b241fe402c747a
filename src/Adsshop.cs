/*
 * Loads one interstitial ad when the object starts, and shows it from GameOver if loading has
 * finished. Start initializes the Mobile Ads SDK and then calls RequestInterstitial, which creates
 * the ad, attaches handlers that only print to the log, and sends a load request. OnDestroy
 * releases the ad.
 */
using System;
using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class Adsshop : MonoBehaviour
{
    /// <summary>
    /// Created in Start, so GameOver and OnDestroy rely on Start having run first; until then this
    /// is null.
    /// </summary>
    private InterstitialAd interstitial;

    public Adsshop()
    {}

    public void Start()
    {
		string appId = "YOUR_ADMOB_APP_ID";
		MobileAds.Initialize(appId);

		RequestInterstitial();
    }

    private void RequestInterstitial()
    {
        string adUnitId = "ca-app-pub-3940256099942544/1033173712";

        // The handlers are attached before LoadAd so that the load result events reach them.
        interstitial = new InterstitialAd(adUnitId);
        interstitial.OnAdLoaded += HandleOnAdLoaded;
        interstitial.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        interstitial.OnAdOpening += HandleOnAdOpened;
        interstitial.OnAdClosed += HandleOnAdClosed;
        interstitial.OnAdLeavingApplication += HandleOnAdLeavingApplication;

        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);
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

    public void GameOver()
    {
        // If the load is still pending or has failed, the call does nothing and no ad appears.
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
	}

    public void OnDestroy()
    {
        interstitial.Destroy();
    }

}
