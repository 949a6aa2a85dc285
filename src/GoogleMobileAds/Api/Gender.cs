namespace GoogleMobileAds.Api
{
    /// <summary>
    ///   Gender of the user for audience targeting.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown is 0, so it is the enum's default value.
        /// </summary>
        Unknown = 0,
        Male = 1,
        Female = 2
    }
}
