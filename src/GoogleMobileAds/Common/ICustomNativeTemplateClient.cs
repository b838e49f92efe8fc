/*
 * Gives access to a loaded custom native template ad: its template ID, its asset names, and text
 * or image bytes looked up by asset key, plus reporting of clicks and impressions.
 */
using System.Collections.Generic;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // Interface for CustomNativeTemplateAd based upon NativeTemplateFormat.
    public interface ICustomNativeTemplateClient
    {
        // CustomNativeTemplateAd

        string GetTemplateId();

        byte[] GetImageByteArray(string key);

        List<string> GetAvailableAssetNames();

        string GetText(string key);

        // Called when the custom native ad is clicked.
        void PerformClick(string assetName);

        // Called when the impression is counted for the ad.
        void RecordImpression();
    }
}
