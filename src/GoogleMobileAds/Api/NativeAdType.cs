/*
 * Enumerates the native ad types; CustomTemplate is the only value defined.
 */
namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Describes the native ad types.
    /// </summary>
    /// <remarks> Please refer to the <a href="https://developers.google.com/admob/ios/native/start">
    /// native documentation</a> guide for details on the differences between each ad type.
    /// </remarks>
    public enum NativeAdType
    {
        /// <summary>
        /// As the sole member, it has the underlying value 0.
        /// </summary>
        CustomTemplate
    }
}
