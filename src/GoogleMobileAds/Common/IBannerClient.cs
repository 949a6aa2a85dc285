using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Platform-side banner contract. LoadAd returns nothing, so success or failure arrives only
    /// through OnAdLoaded or OnAdFailedToLoad.
    /// </summary>
    public interface IBannerClient
    {
        event EventHandler<EventArgs> OnAdLoaded;

        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<EventArgs> OnAdOpening;

        event EventHandler<EventArgs> OnAdClosed;

        /// <summary>
        /// Raised separately from OnAdClosed.
        /// </summary>
        event EventHandler<EventArgs> OnAdLeavingApplication;

        /// <summary>
        ///   Creates a banner view.
        /// </summary>
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        /// <summary>
        ///   Creates a banner view at the specified position.
        /// </summary>
        void CreateBannerView(string adUnitId, AdSize adSize, int x, int y);

        /// <summary>
        ///   Loads a banner ad.
        /// </summary>
        void LoadAd(AdRequest request);

        /// <summary>
        ///   Shows the ad.
        /// </summary>
        void ShowBannerView();

        /// <summary>
        ///   Hides the ad.
        /// </summary>
        void HideBannerView();

        /// <summary>
        ///   Destroys the ad.
        /// </summary>
        void DestroyBannerView();
    }
}
