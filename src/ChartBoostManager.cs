/*
 * Connects Chartboost to BaseAdManager for interstitials and rewarded videos only, all at
 * CBLocation.Default. Start attaches every SDK delegate and then caches one interstitial and one
 * rewarded video; the Request methods are empty, so Start holds the only explicit cache calls.
 * Dismissal and close delegates notify ElbeLorAdManager, and completion of a rewarded video grants
 * the reward through the base class. Banner calls do nothing or only log, and IsBannerLoaded is
 * always false.
 */
using UnityEngine;
using ChartboostSDK;

public class ChartBoostManager : BaseAdManager
{

    private static ChartBoostManager instance;
    public static ChartBoostManager Instance { get { return instance; } }

    void Awake() {
        instance = this;
    }

    void Start()
    {
        Debug.Log("Chartboost ads start");

        // Delegates are attached before the cache calls so that cache results and failures reach
        // the handlers.
        SetupDelegates();

        Chartboost.cacheInterstitial(CBLocation.Default);
        Chartboost.cacheRewardedVideo(CBLocation.Default);
    }

    void SetupDelegates()
    {
        Chartboost.didInitialize += didInitialize;

        Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
        Chartboost.didDismissInterstitial += didDismissInterstitial;
        Chartboost.didCloseInterstitial += didCloseInterstitial;
        Chartboost.didClickInterstitial += didClickInterstitial;
        Chartboost.didCacheInterstitial += didCacheInterstitial;
        Chartboost.shouldDisplayInterstitial += shouldDisplayInterstitial;
        Chartboost.didDisplayInterstitial += didDisplayInterstitial;

        Chartboost.didFailToRecordClick += didFailToRecordClick;

        Chartboost.didFailToLoadRewardedVideo += didFailToLoadRewardedVideo;
        Chartboost.didDismissRewardedVideo += didDismissRewardedVideo;
        Chartboost.didCloseRewardedVideo += didCloseRewardedVideo;
        Chartboost.didClickRewardedVideo += didClickRewardedVideo;
        Chartboost.didCacheRewardedVideo += didCacheRewardedVideo;
        Chartboost.shouldDisplayRewardedVideo += shouldDisplayRewardedVideo;
        Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
        Chartboost.didDisplayRewardedVideo += didDisplayRewardedVideo;

        Chartboost.didPauseClickForConfirmation += didPauseClickForConfirmation;
        Chartboost.willDisplayVideo += willDisplayVideo;
    }

    #region Delegate methods

    public void didInitialize(bool status)
    {
    }

    /// <summary>
    /// The error argument is not used; the log shows only the location.
    /// </summary>
    public void didFailToLoadInterstitial(CBLocation location, CBImpressionError error)
    {
        Debug.Log("chartboost didCacheInterstitial: " + location);
    }

    /// <summary>
    /// The manager's interstitial close callback is raised here on dismissal; didCloseInterstitial
    /// only logs.
    /// </summary>
    public void didDismissInterstitial(CBLocation location)
    {
        Debug.Log("chartboost didDismissInterstitial: " + location);
        ElbeLorAdManager.Instance.InterstitialCloseCallback();

    }

    public void didCloseInterstitial(CBLocation location)
    {
        Debug.Log("chartboost didCloseInterstitial: " + location);
    }

    public void didClickInterstitial(CBLocation location)
    {
    }

    public void didCacheInterstitial(CBLocation location)
    {
        Debug.Log("chartboost didCacheInterstitial: " + location);
    }

    public void didDisplayInterstitial(CBLocation location)
    {
    }

    public void didFailToRecordClick(CBLocation location, CBClickError error)
    {
    }

    public void didFailToLoadRewardedVideo(CBLocation location, CBImpressionError error)
    {
        Debug.Log("chartboost didFailToLoadRewardedVideo: " + error.ToString());
    }

    /// <summary>
    /// Both this handler and didCloseRewardedVideo raise the manager's reward video close callback.
    /// </summary>
    public void didDismissRewardedVideo(CBLocation location)
    {
        Debug.Log("chartboost didDismissRewardedVideo: " + location);
        ElbeLorAdManager.Instance.RewardVideoCloseCallback();
    }

    public void didCloseRewardedVideo(CBLocation location)
    {
        ElbeLorAdManager.Instance.RewardVideoCloseCallback();
    }

    public void didClickRewardedVideo(CBLocation location)
    {
    }

    public void didCacheRewardedVideo(CBLocation location)
    {
        Debug.Log("chartboost didCacheRewardedVideo: " + location);
    }

    /// <summary>
    /// The reward amount argument is ignored. GiveVideoReward runs before RewardVideoClosed, and
    /// the manager's close callback comes from the dismiss and close handlers instead.
    /// </summary>
    public void didCompleteRewardedVideo(CBLocation location, int reward)
    {
        Debug.Log("Chartboost didCompleteRewardedVideo: " + location);
        GiveVideoReward();
        RewardVideoClosed();
    }

    public void didDisplayRewardedVideo(CBLocation location)
    {
    }

    public void didPauseClickForConfirmation()
    {
    }

    void willDisplayVideo(CBLocation location)
    {

    }
    #endregion

    //banner
    public override void RequestBanner()
    {

    }


    /// <summary>
    /// Empty, like RequestRewardVideo, so after Start nothing here asks the SDK to cache new ads.
    /// </summary>
    public override void RequestInterstitial()
    {

    }

    //RewardVideoAd
    public override void RequestRewardVideo()
    {

    }


    //banner
    public override void ShowBanner()
    {
        Debug.Log("error, chartboost do not support banner");
    }

    public override void HideBanner()
    {

    }

    public override void DestroyBanner()
    {

    }


    public override void ShowInterstitial()
    {
        Debug.Log("Chartboost ShowInterstitial!");
        Chartboost.showInterstitial(CBLocation.Default);

    }

    public override void ShowRewardVideo()
    {
        Chartboost.showRewardedVideo(CBLocation.Default);
    }


    //interstitial check
    public bool shouldDisplayInterstitial(CBLocation location)
    {
        return Chartboost.hasInterstitial(CBLocation.Default);
    }


    /// <summary>
    /// Same rule as shouldDisplayInterstitial: the location argument is ignored and only the
    /// Default cache is checked.
    /// </summary>
    public bool shouldDisplayRewardedVideo(CBLocation location)
    {
        return Chartboost.hasRewardedVideo(CBLocation.Default);
    }


    public override bool IsInterstitialLoaded()
    {
        if (Chartboost.hasInterstitial(CBLocation.Default))
            return true;
        return false;
    }

    public override bool IsRewardVideoLoaded()
    {
        if (Chartboost.hasRewardedVideo(CBLocation.Default))
            return true;
        return false;
    }

    public override bool IsBannerLoaded()
    {
        return false;
    }

}
