namespace GoogleMobileAds.Common
{
    using System.Collections.Generic;

    /// <summary>
    /// Client for a CustomNativeTemplate ad.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {
        /// <summary>
        /// Gets the unique identifier for this native template ad.
        /// </summary>
        string GetTemplateId();

        /// <summary>
        /// Gets the requested image as a byte array from this instance's assets.
        /// </summary>
        /// <param name="key">The key for the requested image.</param>
        /// <returns>A byte array containing the asset, a platform-independent
        /// encoding of a <c>Texture2d</c>.</returns>
        byte[] GetImageByteArray(string key);

        /// <summary>
        /// Gets the names of all assets in this instance.
        /// </summary>
        /// <returns>Returns a list of available native template ad assets.</returns>
        List<string> GetAvailableAssetNames();

        /// <summary>
        /// Gets the value of the asset with the specified key, as an string.
        /// </summary>
        /// <param name="key">The key for the requested asset.</param>
        /// <returns>The asset associated with the provided key as string.</returns>
        string GetText(string key);

        /// <summary>
        /// Triggers the click event of the underlying native ad object, if
        /// applicable (currently ignored on iOS).
        /// </summary>
        /// <param name="assetName">The asset key to be sent to the underlying native ad.</param>
        void PerformClick(string assetName);

        /// <summary>
        /// Records an impression of the underlying native ad object.
        /// </summary>
        void RecordImpression();
    }
}
