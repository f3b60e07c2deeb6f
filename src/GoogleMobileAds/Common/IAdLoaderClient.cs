using System;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// The load result arrives only through the events: one for a loaded custom ad and one for a
    /// failure.
    /// </summary>
    public interface IAdLoaderClient
    {
        // Load the native ad.
        void LoadAd(AdRequest request);

        // Load a custom native ad.
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        // Event fired when an ad request failed to load.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
    }
}
