namespace GoogleMobileAds.Api {
    /// <summary>
    /// Enumerate native ad custom template id types.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// User defined template id.
        /// </summary>
        CustomTemplate,
    }
}
