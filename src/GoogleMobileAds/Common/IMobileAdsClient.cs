namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Takes the application id, not an ad unit id.
    /// </summary>
    public interface IMobileAdsClient
    {

        /// <summary>
        ///   Initializes the GoogleMobileAds SDK.
        /// </summary>
        void Initialize(string appId);
    }
}
