// Stand-in for the Google Mobile Ads SDK types that src/ uses and lacks (not the real SDK): no
// network, nothing paid. A load succeeds at once; a shown ad opens, plays to its end and closes.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public const string TestDeviceSimulator = "SIMULATOR";

        public class Builder
        {
            /// <summary>
            /// The real SDK builder records test devices, keywords, the child-directed tag and
            /// extras into the request; here every argument is ignored and Build gives an empty
            /// request.
            /// </summary>
            public Builder AddTestDevice(string deviceId) => this;
            public Builder AddKeyword(string keyword) => this;
            public Builder TagForChildDirectedTreatment(bool tag) => this;
            public Builder AddExtra(string key, string value) => this;
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    public class CustomNativeEventArgs : EventArgs { }

    public class BannerView { }

    /// <summary>What both kinds of full-screen ad share here.</summary>
    public abstract class FullScreenAd
    {
        bool loaded;
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public bool IsLoaded() => loaded;

        /// <summary>
        /// Loading succeeds at once and OnAdFailedToLoad is never raised, unlike the real SDK,
        /// which loads over the network.
        /// </summary>
        protected void Load()
        {
            loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        protected void Play(string kind, Action playing)
        {
            loaded = false;
            Debug.Log("[Google Mobile Ads stand-in] " + kind + " shown");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            playing();
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class InterstitialAd : FullScreenAd
    {
        public InterstitialAd(string adUnitId) { }
        public void LoadAd(AdRequest request) => Load();
        public void Show() => Play("interstitial", () => { });
    }

    public class RewardBasedVideoAd : FullScreenAd
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId) => Load();

        public void Show() => Play("rewarded video", () =>
        {
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            OnAdRewarded?.Invoke(this, new Reward { Type = "coins", Amount = 1 });
        });
    }
}
