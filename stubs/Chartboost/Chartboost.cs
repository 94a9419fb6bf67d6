// Stand-in for the Chartboost SDK (an ad service): caching succeeds, a shown ad raises display,
// completion, close and dismiss in turn, and the SDK caches the next one itself.
using System;
using UnityEngine;

namespace ChartboostSDK
{
    public class CBLocation
    {
        readonly string name;
        CBLocation(string name) { this.name = name; }
        public static readonly CBLocation Default = new CBLocation("Default");
        public override string ToString() { return name; }
    }

    public enum CBImpressionError { Internal, NoAdFound }
    public enum CBClickError { Internal }

    public static class Chartboost
    {
        static bool interstitial, video;

#pragma warning disable 67
        public static event Action<bool> didInitialize;
        public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial, didFailToLoadRewardedVideo;
        public static event Action<CBLocation> didDismissInterstitial, didCloseInterstitial, didClickInterstitial, didCacheInterstitial, didDisplayInterstitial;
        public static event Action<CBLocation> didDismissRewardedVideo, didCloseRewardedVideo, didClickRewardedVideo, didCacheRewardedVideo, didDisplayRewardedVideo, willDisplayVideo;
        public static event Func<CBLocation, bool> shouldDisplayInterstitial, shouldDisplayRewardedVideo;
        public static event Action<CBLocation, CBClickError> didFailToRecordClick;
        public static event Action<CBLocation, int> didCompleteRewardedVideo;
        public static event Action didPauseClickForConfirmation;
#pragma warning restore 67

        static void Later(Action a) { Engine.nextFrame.Add(a); }

        public static void cacheInterstitial(CBLocation location) { Later(() => { interstitial = true; didCacheInterstitial?.Invoke(location); }); }
        public static void cacheRewardedVideo(CBLocation location) { Later(() => { video = true; didCacheRewardedVideo?.Invoke(location); }); }
        /// <summary>
        /// One flag serves every location in this stub, so caching at any location makes this true
        /// for all of them. The Chartboost SDK keeps its cache per location.
        /// </summary>
        public static bool hasInterstitial(CBLocation location) { return interstitial; }
        public static bool hasRewardedVideo(CBLocation location) { return video; }

        public static void showInterstitial(CBLocation location)
        {
            if (!interstitial || shouldDisplayInterstitial != null && !shouldDisplayInterstitial(location)) return;
            interstitial = false;
            Later(() =>
            {
                didDisplayInterstitial?.Invoke(location);
                didCloseInterstitial?.Invoke(location);
                didDismissInterstitial?.Invoke(location);
                cacheInterstitial(location);
            });
        }

        public static void showRewardedVideo(CBLocation location)
        {
            if (!video || shouldDisplayRewardedVideo != null && !shouldDisplayRewardedVideo(location)) return;
            video = false;
            Later(() =>
            {
                willDisplayVideo?.Invoke(location);
                didDisplayRewardedVideo?.Invoke(location);
                // The reward amount is always 1 here, whatever the location. The SDK passes the
                // amount set for that location.
                didCompleteRewardedVideo?.Invoke(location, 1);
                didCloseRewardedVideo?.Invoke(location);
                didDismissRewardedVideo?.Invoke(location);
                cacheRewardedVideo(location);
            });
        }
    }
}
