using UnityEngine;

/// <summary>
/// One ad network's adapter, driven by ElbeLorAdManager.
/// </summary>
public abstract class BaseAdManager : MonoBehaviour
{
    public abstract void RequestBanner();
    public abstract void RequestInterstitial();
    public abstract void RequestRewardVideo();
    public abstract void ShowBanner();
    public abstract void HideBanner();
    public abstract void DestroyBanner();
    public abstract void ShowInterstitial();
    public abstract void ShowRewardVideo();
    public abstract bool IsInterstitialLoaded();
    public abstract bool IsRewardVideoLoaded();
    public abstract bool IsBannerLoaded();

    protected void GiveVideoReward()
    {
        Debug.Log(GetType().Name + " video reward");
    }

    protected void RewardVideoClosed()
    {
        Debug.Log(GetType().Name + " video closed");
    }
}
