/*
 * Gender options in the ads API: unknown, male or female.
 */
using GoogleMobileAds.Common;
using GoogleMobileAds.Api.Mediation;

namespace GoogleMobileAds.Api
{ 
    public enum Gender
    {
        Unknown,
        Male,
        Female
    }
}
