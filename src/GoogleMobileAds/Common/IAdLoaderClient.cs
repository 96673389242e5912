namespace GoogleMobileAds.Common
{
    using System;
    using GoogleMobileAds.Api;

    /// <summary>
    /// Defines an interface for loading ads and listening to ad events for Unity's cross platform
    /// API.
    /// </summary>
    public interface IAdLoaderClient
    {
        /// <summary>
        /// Called when an ad fails to load.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// Called when an ad has been loaded.
        /// </summary>
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        /// <summary>
        /// Loads a new ad.
        /// </summary>
        void LoadAd(AdRequest request);
    }
}
