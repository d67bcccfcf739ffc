namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Holds all of the values to use for the ad type argument
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// The only value, so it is also the default.
        /// </summary>
        CustomTemplate
    }
}
