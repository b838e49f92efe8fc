/*
 * Screen anchor positions for placing an ad: the top and bottom edges, the four corners, or the
 * centre.
 */
using GoogleMobileAds.Common;
using GoogleMobileAds.Api.Mediation;


namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Center
    }
}
