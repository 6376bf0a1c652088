namespace GoogleMobileAds.Api
{
    using UnityEngine;

    /// <summary>
    /// NativeAdType specifies certain types of Native Ads to check for when passing into the AdLoader
    /// Builder, such as CustomTemplate.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// This is the only member, so it is 0, the default.
        /// </summary>
        CustomTemplate
    }
}
