namespace GoogleMobileAds.Common
{
    using System;
    using GoogleMobileAds.Api;

    // Defines an  interface for loading ads.
    public interface IAdLoaderClient
    {
        /// <summary>
        /// This event is called when an custom native ad is received.
        /// </summary>
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        /// <summary>
        /// Occurs when an ad failed to load. Arguments passed contains details of the reason.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// Loads a new custom native ad. 
        /// </summary>
        /// <param name="request">The ad request.</param>
        void LoadAd(AdRequest request);
    }
}
