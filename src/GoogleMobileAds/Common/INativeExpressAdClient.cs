using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Platform-side native express contract, shaped like IBannerClient. Creation takes either a
    /// preset AdPosition or x and y, and load results arrive only through the events.
    /// </summary>
    public interface INativeExpressAdClient
    {
        event EventHandler<EventArgs> OnAdLoaded;

        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<EventArgs> OnAdOpening;

        event EventHandler<EventArgs> OnAdClosed;

        event EventHandler<EventArgs> OnAdLeavingApplication;

        /// <summary>
        ///   Creates a native express ad view.
        /// </summary>
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position);

        /// <summary>
        ///   Creates a native express ad view at the specified position.
        /// </summary>
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, int x, int y);

        /// <summary>
        ///   Loads a native express ad.
        /// </summary>
        void LoadAd(AdRequest request);

        /// <summary>
        ///   Shows the ad.
        /// </summary>
        void ShowNativeExpressAdView();

        /// <summary>
        ///   Hides the ad.
        /// </summary>
        void HideNativeExpressAdView();

        /// <summary>
        ///   Destroys the ad.
        /// </summary>
        void DestroyNativeExpressAdView();
    }
}
