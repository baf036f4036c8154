using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // Defines a native app install ad client for all ad requests coming from an ad loader.
    public interface IAdLoaderClient
    {
        // Raised when an ad load fails. The event handler receives an argument of type
        // AdFailedToLoadEventArgs.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Raised when native custom template ads load. The event  handler receives an
        // argument of type CustomNativeEventArgs.
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        // Loads the ad with the given request.
        void LoadAd(AdRequest request);
    }
}
