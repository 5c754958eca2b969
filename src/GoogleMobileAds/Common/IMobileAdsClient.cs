namespace GoogleMobileAds.Common
{
    using System;
    using GoogleMobileAds.Api;

    using Random = System.Random;

    // Defines a client interface for receiving mobile ads events and accessing platform-specific
    // messaging stubs.
    public interface IMobileAdsClient
    {
        // Initializes the Google Mobile Ads SDK.
        void Initialize(string appId);

        // Sets the application's volume for rewarded video.
        void SetApplicationVolume(float volume);

        // Sets whether the application is mute for rewarded video.
        void SetApplicationMuted(bool muted);

        // Sets whether audio playback for rewarded video will be paused when the application
        // goes the background.
        void SetiOSAppPauseOnBackground(bool pause);
    }
}
