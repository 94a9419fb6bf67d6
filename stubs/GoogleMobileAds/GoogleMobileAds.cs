// Stand-in for the Google Mobile Ads SDK (pre-v6 API, an ad service): a load always succeeds, and a
// shown ad raises its events in the SDK's order as if watched to the end. Events come a frame later.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public enum AdPosition { Bottom }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class Reward : EventArgs { }

    public abstract class AdBase
    {
        protected bool loaded;
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        protected void Later(Action a) { Engine.nextFrame.Add(a); }
        protected void Raise(EventHandler<EventArgs> e) { e?.Invoke(this, EventArgs.Empty); }

        protected void Load(string unitId)
        {
            Debug.Log("Admob load " + unitId);
            Later(() => { loaded = true; Raise(OnAdLoaded); });
        }

        protected void Open(Action middle)
        {
            loaded = false;
            Later(() => { Raise(OnAdOpening); middle?.Invoke(); Raise(OnAdClosed); });
        }

        public bool IsLoaded() { return loaded; }
        /// <summary>
        /// Destroy here only clears the loaded flag, so the same object can load again. In the SDK,
        /// a destroyed ad must not be used again.
        /// </summary>
        public void Destroy() { loaded = false; }
    }

    public class BannerView : AdBase
    {
        readonly string unitId;
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { unitId = adUnitId; }
        public void LoadAd(AdRequest request) { Load(unitId); }
        /// <summary>
        /// Show and Hide only log in this stub. The SDK actually displays and hides the banner.
        /// </summary>
        public void Show() { Debug.Log("Admob banner shown"); }
        public void Hide() { Debug.Log("Admob banner hidden"); }
    }

    public class InterstitialAd : AdBase
    {
        readonly string unitId;
        public InterstitialAd(string adUnitId) { unitId = adUnitId; }
        public void LoadAd(AdRequest request) { Load(unitId); }
        public void Show() { if (loaded) Open(null); }
    }

    public class RewardBasedVideoAd : AdBase
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId) { Load(adUnitId); }

        public void Show()
        {
            if (loaded) Open(() => { Raise(OnAdStarted); OnAdRewarded?.Invoke(this, new Reward()); });
        }
    }
}
