// Stand-in for the Google Mobile Ads service (not the SDK): there is no ad server here, so a
// loaded ad is a blank one. Only the members that the game's scripts use.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static string AppId { get; private set; }

        public static void Initialize(string appId)
        {
            AppId = appId;
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }

    // What a banner and an interstitial share: the events, the loading and the removal.
    public class Ad
    {
        protected readonly string adUnitId;
        protected bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        protected Ad(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            // Loading finishes within this call and raises OnAdLoaded at once, whereas the real
            // SDK loads over the network and raises it later.
            loaded = true;
            Debug.Log("ads: " + GetType().Name + " " + adUnitId + " loaded, blank");
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public void Destroy()
        {
            if (loaded)
            {
                Debug.Log("ads: " + GetType().Name + " " + adUnitId + " removed");
            }
            loaded = false;
        }

        protected void Open()
        {
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class BannerView : Ad
    {
        /// <summary>
        /// Size and position are ignored here.
        /// </summary>
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) : base(adUnitId)
        {
        }
    }

    public class InterstitialAd : Ad
    {
        public InterstitialAd(string adUnitId) : base(adUnitId)
        {
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            Debug.Log("ads: InterstitialAd " + adUnitId + " shown");
            Open();
        }
    }
}
