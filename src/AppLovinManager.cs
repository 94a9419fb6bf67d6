/*
 * Connects the AppLovin plugin to BaseAdManager: Start sets the SDK key, initializes the SDK,
 * names the receiver of its events, and preloads an interstitial and a rewarded video. The plugin
 * reports back as event strings that onAppLovinEventReceived matches by text; close events notify
 * ElbeLorAdManager and load the next ad. Banner requests simply show the banner.
 */
using UnityEngine;
using System;

public class AppLovinManager : BaseAdManager
{
    private static AppLovinManager instance;
    public static AppLovinManager Instance { get { return instance; } }

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        Debug.Log("AppLovin start");
        AppLovin.SetSdkKey(AdsConfig.AppLovinAdsID);
        AppLovin.InitializeSdk();
        // Gives the name of the GameObject that gets the plugin's event strings, which arrive in
        // onAppLovinEventReceived.
        AppLovin.SetUnityAdListener("AppLovin");
        RequestInterstitial();
        RequestRewardVideo();
    }

    //Banner
    public override void RequestBanner()
    {
        ShowBanner();
    }

    //Inter
    public override void RequestInterstitial()
    {
        AppLovin.PreloadInterstitial();
    }

    public override void RequestRewardVideo()
    {
        AppLovin.LoadRewardedInterstitial(null);
    }

    public override void ShowBanner()
    {
        // Shows the banner with the two fixed placement arguments; HideBanner and DestroyBanner do
        // nothing, so it cannot be removed through this class.
        AppLovin.ShowAd(-10000, -50000);

    }

    public override void HideBanner()
    {

    }

    public override void DestroyBanner()
    {

    }

    public override void ShowInterstitial()
    {
        AppLovin.ShowInterstitial();
    }

    public override void ShowRewardVideo()
    {
        AppLovin.ShowRewardedInterstitial();
    }

    /// <summary>
    /// The interstitial checks and the rewarded checks are two separate if chains, so each event
    /// string is tested against both groups. Most checks use Contains, but the interstitial load
    /// failure needs an exact Equals match.
    /// </summary>
    void onAppLovinEventReceived(string ev)
    {
        if (ev.Contains("DISPLAYEDINTER"))
        {

        }
        else if (ev.Contains("HIDDENINTER"))
        {
            ElbeLorAdManager.Instance.InterstitialCloseCallback();
            AppLovin.PreloadInterstitial();

        }
        else if (ev.Contains("LOADEDINTER"))
        {
            Debug.Log("applovin interstitial loaded");
        }
        else if (ev.Equals("LOADINTERFAILED"))
        {
            Debug.Log("applovin interstitial load fail");
            Debug.Log("applovin interstitial load failed");
        }

        //rewarded video ad
        if (ev.Contains("REWARDAPPROVEDINFO"))
        {
            GiveVideoReward();

        }
        else if (ev.Contains("LOADEDREWARDED"))
        {
            Debug.Log("applovin reward video loaded");
        }
        else if (ev.Contains("LOADREWARDEDFAILED"))
        {
            Debug.Log("applovin reward video load failed");
        }
        else if (ev.Contains("HIDDENREWARDED"))
        {
            // Base close handling runs first, then the next rewarded ad is loaded, and last the
            // manager is told the video closed.
            RewardVideoClosed();
            AppLovin.LoadRewardedInterstitial(null);
            ElbeLorAdManager.Instance.RewardVideoCloseCallback();
        }
    }

    public override bool IsInterstitialLoaded()
    {
        return AppLovin.HasPreloadedInterstitial();
    }

    public override bool IsRewardVideoLoaded()
    {
        return AppLovin.IsIncentInterstitialReady(null);
    }

    public override bool IsBannerLoaded()
    {
        // Always true: RequestBanner shows the banner, which the plugin loads itself.
        return true;    
    }
}
