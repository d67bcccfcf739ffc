using System;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;
using UnityEngine;

namespace CyneVik.Ads
{
    /// <summary>
    /// Full-screen ads: keeps one interstitial requested from the ad network and shows it when asked,
    /// asking for the next one after each show or miss.
    /// </summary>
    public class AdManager : SingletonPrefab<AdManager>
    {
        public string interstitialUnitId;

        private IInterstitialClient interstitial;
        private Action onInterstitialClosed;

        protected override void Awake()
        {
            base.Awake();

            // A duplicate is being destroyed by the base class and makes no client.
            if (Instance != this)
                return;

            interstitial = new NoFillInterstitialClient();
            interstitial.OnAdClosed += HandleInterstitialClosed;
            interstitial.CreateInterstitialAd(interstitialUnitId);
            RequestInterstitial();
        }

        private void OnDestroy()
        {
            if (interstitial != null)
            {
                interstitial.OnAdClosed -= HandleInterstitialClosed;
                interstitial.DestroyInterstitial();
            }
        }

        public void ShowFull(Action onClosed, Action onFailed)
        {
            if (interstitial != null && interstitial.IsLoaded())
            {
                onInterstitialClosed = onClosed;
                interstitial.ShowInterstitial();
            }
            else
            {
                RequestInterstitial();

                if (onFailed != null)
                    onFailed();
            }
        }

        // Quits once the ad closes, or at once when none is loaded.
        public void ShowBeforeExit()
        {
            ShowFull(Application.Quit, Application.Quit);
        }

        private void RequestInterstitial()
        {
            if (interstitial != null)
                interstitial.LoadAd(new AdRequest());
        }

        private void HandleInterstitialClosed(object sender, EventArgs args)
        {
            Action onClosed = onInterstitialClosed;
            onInterstitialClosed = null;

            RequestInterstitial();

            if (onClosed != null)
                onClosed();
        }
    }
}
