using System;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Two create overloads: one docks the view to an AdPosition, the other places it at x and y
    /// from the top-left corner in the current orientation, so the same coordinates land elsewhere
    /// after a rotation.
    /// </summary>
    internal interface INativeExpressAdClient
    {
        // Native express ad fully loaded event.
        event EventHandler<EventArgs> OnAdLoaded;

        // Native express ad failed to load event.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Native express ad opened event.
        event EventHandler<EventArgs> OnAdOpening;

        // Native express ad closed event.
        event EventHandler<EventArgs> OnAdClosed;

        // Native express ad user left application event.
        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Creates a native express ad view with a height and width specified in AdSize. The view
        // can be placed at the Top or Bottom of the screen programmatically.
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position);

        // Creates a native express ad view with a height and width specified in AdSize. The view
        // can be placed at the desired x and y coordinates programmatically, with 0,0 specifying
        // the top left corner of the screen in the current orientation.
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, int x, int y);

        // Makes a native express ad request.
        void LoadAd(AdRequest request);

        // Shows the native express ad on the screen.
        void ShowNativeExpressAdView();

        // Hides the native express ad on the screen.
        void HideNativeExpressAdView();

        // Destroys the native express ad.
        void DestroyNativeExpressAdView();
    }
}
