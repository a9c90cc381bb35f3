using System;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // Defines the callback interface for GADAdLoader.
    public interface IAdLoaderClient
    {
        /// <summary>
        /// Raised when a load request fails; subscribers receive the failure details.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        /// <summary>
        /// Raised when a custom native template ad finishes loading.
        /// </summary>
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        // Calls `-[GADAdLoader loadRequest:]` on the underlying instance of
        // `GADAdLoader`. The ad unit ID is automatically supplied to the
        // underlying instance of `GADMultipleAdsAdLoaderDelegate`.
        void LoadAd(AdRequest request);
    }
}
