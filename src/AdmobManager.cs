/*
 * Wraps the Google Mobile Ads plugin behind BaseAdManager: Start preloads one interstitial and one
 * rewarded video, and RequestBanner builds and loads a bottom banner when asked. Each ad kind
 * subscribes its handlers before it loads, and the close handlers report to ElbeLorAdManager and
 * then start loading the next ad, so a new ad is requested after every close. Whether the banner
 * is showing is copied into ElbeLorAdManager.bannerActive, and the main scene layout is changed
 * through MainSceneUIManager. Interstitials are rebuilt on each request, while the rewarded video
 * uses the plugin's one shared instance, wired once.
 */
using UnityEngine;
using UnityEngine.UI;

using GoogleMobileAds;
using GoogleMobileAds.Api;
using UnityEngine.SceneManagement;
using ElbeLor.Pandora.Core.UI;
using ElbeLor.GameEngine.Common;

/// <summary>
/// AdMob adapter. It preloads interstitials and rewarded videos and reports closes and rewards to
/// ElbeLorAdManager.
/// </summary>
public class AdmobManager : BaseAdManager
{
    /// <summary>
    /// Null until RequestBanner runs; ShowBanner and HideBanner skip their work while it is null.
    /// </summary>
    BannerView bannerView;
    public RewardBasedVideoAd rewardVideoAd;
    public InterstitialAd interstitialAd;

    /// <summary>
    /// Set in Awake, so Instance is null for any caller that runs before this component wakes.
    /// </summary>
    private static AdmobManager instance;
    public static AdmobManager Instance { get { return instance; } }
    
    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        Debug.Log("admob manager start");
        // InitRewardedVideo must come before RequestRewardVideo, because the handlers have to be
        // attached before a load can report back.
        RequestInterstitial();
        InitRewardedVideo();
        RequestRewardVideo();
    }

    public override void RequestBanner()
    {
        Debug.Log("request admob banner");
        // A screen narrower than the design ratio gets the fixed-size Banner; an equal or wider
        // one gets SmartBanner, which the plugin sizes to the screen width.
        if(ScreenManager.AspectRatio < ScreenManager.DesignAspectRatio) { 
            bannerView = new BannerView(AdsConfig.AdmobBannerID, AdSize.Banner, AdPosition.Bottom);
        } else {
            bannerView = new BannerView(AdsConfig.AdmobBannerID, AdSize.SmartBanner, AdPosition.Bottom);
        }
        
        // Handlers are attached before LoadAd so that a load that finishes quickly still reaches
        // HandleBannerLoaded.
        bannerView.OnAdLoaded += HandleBannerLoaded;
        bannerView.OnAdFailedToLoad += HandleBannerFailedToLoad;
        bannerView.OnAdClosed += HandleBannerClosed;
        bannerView.OnAdLeavingApplication += HandleBannerLeftApplication;
        bannerView.LoadAd(CreateAdRequest());
    }

    private AdRequest CreateAdRequest()
    {
        return new AdRequest.Builder()
        .Build();
    }

    public override void ShowBanner()
    {
        if (bannerView != null)
        {
            bannerView.Show();
            ElbeLorAdManager.Instance.bannerActive = true;
            MainSceneUIManager.Instance.AdjustUIForBannerAd();
        }
    }

    public override void HideBanner()
    {
        if(bannerView != null)
        {
            bannerView.Hide();
            ElbeLorAdManager.Instance.bannerActive = false;
            MainSceneUIManager.Instance.ResetUIForBannerAd();
        }
    }

    /// <summary>
    /// bannerActive is cleared even when no banner exists, but the layout is only reset when there
    /// is a view to destroy.
    /// </summary>
    public override void DestroyBanner()
    {
        ElbeLorAdManager.Instance.bannerActive = false;
        if (bannerView != null)
        {
            bannerView.Destroy();
            MainSceneUIManager.Instance.ResetUIForBannerAd();
        }
    }

    public void HandleBannerLoaded(object sender, System.EventArgs args)
    {
		Debug.Log ("admob banner loaded current scene" + SceneManager.GetActiveScene ().name);
        // The analytics event is sent only when the manager does not already mark the banner
        // active, so a load that happens while it is active records nothing.
        if (!ElbeLorAdManager.Instance.bannerActive)
        {
            Umeng.Analytics.Event("BannerLoaded", "admob");
        }

        // A successful load counts as showing: the flag is set and the UI is shifted without
        // ShowBanner being called.
        ElbeLorAdManager.Instance.bannerActive = true;
        MainSceneUIManager.Instance.AdjustUIForBannerAd();
    }

    public void HandleBannerFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Debug.Log("admob failed to load " + args.Message.ToString());
    }

    public void HandleBannerClosed(object sender, System.EventArgs args)
    {

    }

    public void HandleBannerLeftApplication(object sender, System.EventArgs args)
    {
        // Leaving the app through the banner turns off the manager's showResumeInterstitial flag.
        ElbeLorAdManager.Instance.showResumeInterstitial = false;
        Debug.Log("admob banner leaving applicatioin");
    }

    public override void RequestInterstitial()
    {
        Debug.Log("request admob interstitial");
        // An interstitial object serves one ad, so each request destroys the old one and builds a
        // new one with fresh handlers.
        if (interstitialAd != null)
        {
            interstitialAd.Destroy();
        }
        interstitialAd = new InterstitialAd(AdsConfig.AdmobInterstitialID);
        interstitialAd.OnAdClosed += HandleInterstitialClosed;
        interstitialAd.OnAdFailedToLoad += HandleInterstitialLoadFail;
        interstitialAd.OnAdLoaded += HandleInterstitialLoaded;

        interstitialAd.LoadAd(CreateAdRequest());
    }

    public override void ShowInterstitial()
    {
        Debug.Log("Show Admob Interstitial");
        if (interstitialAd != null)
        {
            interstitialAd.Show();
        }
    }

    public void HandleInterstitialLoadFail(object sender, AdFailedToLoadEventArgs args)
    {
        Debug.Log("Admob Interstitial load fail " + args.Message);
    }

    /// <summary>
    /// The manager is told about the close first; the next interstitial is then requested, which
    /// destroys this object and builds a new one.
    /// </summary>
    public void HandleInterstitialClosed(object sender, System.EventArgs args)
    {
        ElbeLorAdManager.Instance.InterstitialCloseCallback();
        RequestInterstitial();
    }

	public void HandleInterstitialLoaded(object sender, System.EventArgs args) {
        Debug.Log ("Admob Interstitial loaded ");
	}

    void InitRewardedVideo()
    {
        Debug.Log("Init admob Rewarded Video");
        // RewardBasedVideoAd.Instance is shared, so this method must run only once; each further
        // call would add another copy of every handler.
        rewardVideoAd = RewardBasedVideoAd.Instance;
        rewardVideoAd.OnAdLoaded += HandleRewardBasedVideoLoaded;
        rewardVideoAd.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        rewardVideoAd.OnAdOpening += HandleRewardBasedVideoOpened;
        rewardVideoAd.OnAdStarted += HandleRewardBasedVideoStarted;
        rewardVideoAd.OnAdRewarded += HandleRewardBasedVideoRewarded;
        rewardVideoAd.OnAdClosed += HandleRewardBasedVideoClosed;
        rewardVideoAd.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;
    }


	public override void RequestRewardVideo () {
        Debug.Log("request admob reward video");
        // Uses the shared instance that InitRewardedVideo stored, so calling this first would
        // throw a NullReferenceException.
        rewardVideoAd.LoadAd(CreateAdRequest(), AdsConfig.AdmobRewardVideoID);

    }

	public override void ShowRewardVideo () {
        Debug.Log("show admob Rewarded Video");
        // When nothing is loaded the call only logs; it does not start a new load.
        if (rewardVideoAd.IsLoaded())
        {
            rewardVideoAd.Show();
        }
        else
        {
            print("Reward based video ad is not ready yet");
        }
    }

	public void HandleRewardBasedVideoLoaded(object sender, System.EventArgs args)
	{
        Debug.Log("admob reward video loaded");
	}

	public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
        Debug.Log("admob reward video fail to load " + args.Message.ToString());
	}

	public void HandleRewardBasedVideoOpened(object sender, System.EventArgs args)
	{
    }

	public void HandleRewardBasedVideoStarted(object sender, System.EventArgs args)
	{
    }

	/// <summary>
	/// The next video is requested first, then the base class's RewardVideoClosed runs, and last
	/// the manager's close callback.
	/// </summary>
	public void HandleRewardBasedVideoClosed(object sender, System.EventArgs args)
	{
		RequestRewardVideo ();
        RewardVideoClosed();
        ElbeLorAdManager.Instance.RewardVideoCloseCallback();
    }

	public void HandleRewardBasedVideoRewarded(object sender, Reward args) {
        Debug.Log("give admob video reward");
        GiveVideoReward();
    }

	public void HandleRewardBasedVideoLeftApplication(object sender, System.EventArgs args)
	{
    }

    /// <summary>
    /// Depends on Start having called RequestInterstitial; before that interstitialAd is null and
    /// this throws.
    /// </summary>
    public override bool IsInterstitialLoaded()
    {
        return interstitialAd.IsLoaded();
    }

    public override bool IsRewardVideoLoaded()
    {
        return rewardVideoAd.IsLoaded();
    }

    /// <summary>
    /// Returns true whether or not a banner was requested or loaded.
    /// </summary>
    public override bool IsBannerLoaded()
    {
        return true;
    }

    
}
