namespace GoogleMobileAds.Common
{
    using System.Collections.Generic;

    /// <summary>
    /// AdmobUnitySdk Custom Native template client protocol. NativeCustomtemplate will use this
    /// protocol to transceive messages between C# runtime and platform specific
    /// implementation.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {
        /// <summary>
        /// Gets the template identifier.
        /// </summary>
        /// <returns>The template identifier.</returns>
        string GetTemplateId();

        /// <summary>
        /// Returns the byte array.
        /// </summary>
        /// <returns>The byte array.</returns>
        /// <param name="key">Key.</param>
        byte[] GetImageByteArray(string key);

        /// <summary>
        /// Gets the available asset names.
        /// </summary>
        /// <returns>The available asset names.</returns>
        List<string> GetAvailableAssetNames();

        /// <summary>
        /// Gets the text.
        /// </summary>
        /// <returns>The text.</returns>
        /// <param name="key">Key.</param>
        string GetText(string key);

        /// <summary>
        /// Performs the click.
        /// </summary>
        /// <param name="assetName">Asset name.</param>
        void PerformClick(string assetName);

        /// <summary>
        /// Records the impression.
        /// </summary>
        void RecordImpression();
    }
}
