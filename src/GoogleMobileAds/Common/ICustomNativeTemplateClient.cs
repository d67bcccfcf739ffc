using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Callers must handle null from GetText; asset keys can be listed through
    /// GetAvailableAssetNames.
    /// </summary>
    internal interface ICustomNativeTemplateClient
    {
        // Return ad unit id of the ad.
        string GetTemplateId();

        // Returns a byte array representation of the image asset.
        byte[] GetImageByteArray(string key);

        // Returns a list of all the custom template ad's available asset names.
        List<string> GetAvailableAssetNames();

        // Gets the string value of a custom asset, for a given key. Could be null.
        string GetText(string key);

        // Stub to fire when a custom asset's click action is called.
        void PerformClick(string assetName);

        // Stub to fire when the native ad tells you to record a UI impression.
        void RecordImpression();
    }
}
