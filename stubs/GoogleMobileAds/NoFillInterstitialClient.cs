// Stand-in for the ad network behind Google Mobile Ads, which is not rebuilt: an interstitial
// client that never fills, so no ad is ever loaded or paid for.
using System;
using GoogleMobileAds.Api;
using UnityEngine;

namespace GoogleMobileAds.Common
{
#pragma warning disable CS0067 // a network that never fills raises only OnAdFailedToLoad
    public class NoFillInterstitialClient : IInterstitialClient
    {
        string adUnitId;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public void CreateInterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            UnityHost.Remember("ad", "no fill");
            if (OnAdFailedToLoad != null)
                OnAdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = "No fill for ad unit " + adUnitId });
        }

        public bool IsLoaded()
        {
            return false;
        }

        public void ShowInterstitial()
        {
            UnityHost.Remember("ad", "shown");
        }

        public void DestroyInterstitial()
        {
            adUnitId = null;
        }
    }
#pragma warning restore CS0067
}
