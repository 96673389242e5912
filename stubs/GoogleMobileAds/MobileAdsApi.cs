// Stand-in for the rest of the Google Mobile Ads SDK (the types beside src/GoogleMobileAds/ that
// the scripts call), not its source. Nothing is fetched: a blank ad "loads" on the next frame, or
// fails when the ad unit id is null or empty; showing and hiding print a line.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId) { }
    }

    public class AdRequest
    {
        public const string TestDeviceSimulator = "SIMULATOR";

        public class Builder
        {
            public Builder AddTestDevice(string deviceId) { return this; }
            public Builder AddExtra(string key, string value) { return this; }
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public enum AdPosition { Top, Bottom, TopLeft, TopRight, BottomLeft, BottomRight, Center }

    public class RewardBasedVideoAd { }

    public class CustomNativeEventArgs : EventArgs { }

    /// <summary>What the banner and the interstitial share: the ad unit, the events and loading.</summary>
    public abstract class AdBase
    {
        protected readonly string _adUnitId;
        protected bool _loaded, _destroyed;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        protected AdBase(string adUnitId) { _adUnitId = adUnitId; }

        /// <summary>The result comes on the next frame, so handlers attached after LoadAd see it.</summary>
        public void LoadAd(AdRequest request)
        {
            UnityHost.OnNextFrame(() =>
            {
                if (_destroyed) return;
                if (string.IsNullOrEmpty(_adUnitId))
                {
                    OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "Invalid ad unit id" });
                    return;
                }
                _loaded = true;
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            });
        }

        public void Destroy() { _destroyed = true; _loaded = false; }

        protected void RaiseOpenedAndClosed()
        {
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class BannerView : AdBase
    {
        private bool _hidden;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) : base(adUnitId) { }

        /// <summary>On screen: loaded, not hidden and not destroyed.</summary>
        public bool IsVisible { get { return _loaded && !_hidden && !_destroyed; } }

        public void Show() { _hidden = false; UnityHost.Print("Ad banner " + _adUnitId + " shown"); }

        public void Hide() { _hidden = true; UnityHost.Print("Ad banner " + _adUnitId + " hidden"); }
    }

    public class InterstitialAd : AdBase
    {
        public InterstitialAd(string adUnitId) : base(adUnitId) { }

        public bool IsLoaded() { return _loaded && !_destroyed; }

        /// <summary>Shows a loaded ad (once: it is then used up); the user closes it on the next frame.</summary>
        public void Show()
        {
            if (!IsLoaded()) return;
            _loaded = false;
            UnityHost.Print("Ad interstitial " + _adUnitId + " shown");
            UnityHost.OnNextFrame(RaiseOpenedAndClosed);
        }
    }
}
