namespace GoogleMobileAds.Common
{
    /// <summary>
    /// An interface for the MobileAds object.
    /// </summary>
    public interface IMobileAdsClient
    {
        /// <summary>
        /// Initializes the Google Mobile Ads SDK.
        /// </summary>
        /// <param name="appId">
        /// The App ID of this app.
        /// </param>
        void Initialize(
          string appId);
    }
}
