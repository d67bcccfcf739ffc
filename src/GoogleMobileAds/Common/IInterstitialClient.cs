using System;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Check IsLoaded before ShowInterstitial; LoadAd reports back only through OnAdLoaded or
    /// OnAdFailedToLoad.
    /// </summary>
    internal interface IInterstitialClient
    {
        // Interstitial ad fully loaded event.
        event EventHandler<EventArgs> OnAdLoaded;

        // Interstitial ad failed to load event.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Interstitial ad opened event.
        event EventHandler<EventArgs> OnAdOpening;

        // Interstitial ad closed event.
        event EventHandler<EventArgs> OnAdClosed;

        // Interstitial ad user left application event.
        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Creates an interstitial ad.
        void CreateInterstitialAd(string adUnitId);

        // Loads a new interstitial ad.
        void LoadAd(AdRequest request);

        // Returns a boolean value indicating if an ad has been fully loaded and ready to show.
        bool IsLoaded();

        // Shows the interstitial ad.
        void ShowInterstitial();

        // Destroys the interstitial ad.
        void DestroyInterstitial();
    }
}
