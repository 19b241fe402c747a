/*
 * Possible gender values that can be reported for a user.
 */
namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents possible gender values for a user.
    /// </summary>
    public enum Gender
    {
        Unknown,
        Male,
        Female
    }
}
