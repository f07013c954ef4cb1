namespace GoogleMobileAds.Common
{
    using System;
    using GoogleMobileAds.Api;

    /// <summary>
    /// The AdLoader client protocol E.g. any AdLoader client platform implementation must implement
    /// this protocol.
    /// </summary>
    public interface IAdLoaderClient
    {
        /// <summary>
        /// Occurs when a Custom Native template ad is loaded.
        /// </summary>
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        /// <summary>
        /// Occurs when a Custom Native template ad fails to load.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// Loads the NativeCustomTemplate ad.
        /// </summary>
        /// <param name="request">Ad request.</param>
        void LoadAd(AdRequest request);
    }
}
