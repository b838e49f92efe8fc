/*
 * Client contract for initializing mobile ads with an app ID.
 */
using UnityEngine;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    public interface IMobileAdsClient
    {
        // MobileAds Client

        void Initialize(string appId);
    }
}
