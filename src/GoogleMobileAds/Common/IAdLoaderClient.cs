using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// LoadAd returns nothing; the outcome arrives only through the two events.
    /// </summary>
    internal interface IAdLoaderClient
    {
        // Native custom template ad loaded event.
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        // Native custom template ad failed to load event.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Loads the ad with the given AdRequest.
        void LoadAd(AdRequest request);
    }
}
