namespace GoogleMobileAds.Common
{
    // This interface is required for unit testing.
    public interface IMobileAdsClient
    {
        // Called to initialize the AdMob SDK with the given appId.
        void Initialize(string appId);

        // Called to set the application volume.
        void SetApplicationVolume(float volume);

        // Called to mute the application.
        void SetApplicationMuted(bool muted);

        // Called to set whether the app should pause on background.
        void SetiOSAppPauseOnBackground(bool pause);
    }
}
