namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Native ad type.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// Custom native ad type.
        /// </summary>
        CustomTemplate,
    }
}
