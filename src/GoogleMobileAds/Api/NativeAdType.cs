namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the possible native ad types.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// Custom template.
        /// </summary>
        CustomTemplate
    }
}
