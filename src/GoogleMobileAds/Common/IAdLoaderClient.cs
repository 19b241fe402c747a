namespace GoogleMobileAds.Common
{
    using System;
    using GoogleMobileAds.Api;

    // This interface is required for unit testing.
    public interface IAdLoaderClient
    {
        /// <summary>
        /// Called when an ad request failed to load.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// Called when an AdLoader has successfully loaded a custom native ad format.
        /// </summary>
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        /// <summary>
        /// Starts loading a native ad.
        /// </summary>
        /// <param name="request">Request.</param>
        void LoadAd(AdRequest request);
    }
}
