namespace GoogleMobileAds.Common
{
    using System.Collections.Generic;

    /// <summary>
    /// An interface for the CustomNativeTemplate object"/>.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {
        /// <summary>
        /// Returns the template id of the CustomNativeTemplate.
        /// </summary>
        /// <returns>The template id.</returns>
        string GetTemplateId();

        /// <summary>
        /// Gets the image with the given key as a byte array.
        /// </summary>
        /// <returns>The image byte array.</returns>
        byte[] GetImageByteArray(string key);

        /// <summary>
        /// Returns a list of all available asset names.
        /// </summary>
        /// <returns>The list of names.</returns>
        List<string> GetAvailableAssetNames();

        /// <summary>
        /// Gets the text given by the name.
        /// </summary>
        /// <returns>The text.</returns>
        string GetText(string key);

        /// <summary>
        /// Performs the click action given an asset name.
        /// </summary>
        /// <param name="assetName">Asset name.</param>
        void PerformClick(string assetName);

        /// <summary>
        /// Records the custom native template impression.
        /// </summary>
        void RecordImpression();
    }
}
