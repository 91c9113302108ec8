namespace GoogleMobileAds.Common
{
    using System;
    using GoogleMobileAds.Api;

    /// <summary>
    /// Client for an ad loader notification request.
    /// </summary>
    public interface IAdLoaderClient
    {
        /// <summary>
        /// Failure details arrive in AdFailedToLoadEventArgs. A loaded ad arrives through the event
        /// below.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<CustomNativeEventArgs>
            OnCustomNativeTemplateAdLoaded;

        /// <summary>
        /// Loads the ad.
        /// </summary>
        /// <param name="request">Represents a native ad loader request.</param>
        void LoadAd(AdRequest request);
    }
}
