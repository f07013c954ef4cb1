namespace GoogleMobileAds.Api
{

    /// <summary>
    /// With a single member, default(NativeAdType) is CustomTemplate.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// Enum describing the type of NativeAd.
        /// </summary>
        CustomTemplate
    }
}
