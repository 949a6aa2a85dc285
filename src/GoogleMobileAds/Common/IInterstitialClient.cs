using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Platform-side interstitial contract. IsLoaded lets callers poll instead of waiting for
    /// OnAdLoaded before calling ShowInterstitial.
    /// </summary>
    public interface IInterstitialClient
    {
        event EventHandler<EventArgs> OnAdLoaded;

        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<EventArgs> OnAdOpening;

        event EventHandler<EventArgs> OnAdClosed;

        event EventHandler<EventArgs> OnAdLeavingApplication;

        /// <summary>
        ///   Creates an interstitial ad.
        /// </summary>
        void CreateInterstitialAd(string adUnitId);

        /// <summary>
        ///   Loads an interstitial ad.
        /// </summary>
        void LoadAd(AdRequest request);

        /// <summary>
        ///   Indicates if the interstitial ad has loaded.
        /// </summary>
        bool IsLoaded();

        /// <summary>
        ///   Displays the interstitial ad.
        /// </summary>
        void ShowInterstitial();

        /// <summary>
        ///   Destroys the interstitial ad.
        /// </summary>
        void DestroyInterstitial();
    }
}
