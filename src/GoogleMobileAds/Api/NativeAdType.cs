/*
 * Native ad formats; CustomTemplate is the only one defined.
 */
using GoogleMobileAds.Common;


namespace GoogleMobileAds.Api
{
    public enum NativeAdType
    {
        CustomTemplate
    }
}
