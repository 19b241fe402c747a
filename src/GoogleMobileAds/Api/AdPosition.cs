/*
 * Lists the screen positions at which a banner or native express ad can be placed.
 */
namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents positions for banner and native express ad units.
    /// </summary>
    public enum AdPosition
    {
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Center,
    }
}
