/*
 * Client contract for loading ads: LoadAd takes a request, and the result comes back through
 * either a custom-native-template-loaded event or a failed-to-load event.
 */
using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // Interface for the AdLoader client.
    public interface IAdLoaderClient
    {
        // CustomNativeEventHandlers

        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        // AdLoader Interface

        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        void LoadAd(AdRequest request);
    }
}
