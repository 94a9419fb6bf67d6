using ElbeLor.GameEngine.Common;
using ElbeLor.Pandora.Core.UI;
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

    /// <summary>
    /// A watched video takes one from the day's allowance and flies VideoRewardMin to
    /// VideoRewardMax coins to the current scene's coin icon.
    /// </summary>
    protected void GiveVideoReward()
    {
        UserDataManager.Instance.GetService().videoLeft--;
        int reward = Random.Range(GeneralConfig.VideoRewardMin, GeneralConfig.VideoRewardMax + 1);
        Debug.Log(GetType().Name + " video reward " + reward);
        BaseUIManager sceneUI = SceneTransManager.Instance.currentSceneManager.sceneUI;
        TopCanvasManager.Instance.ShowRewardCoin(Vector3.zero, sceneUI.coinImg.transform.position, 0, reward, 3, EventID.UserDataChanged, sceneUI.coinImg.gameObject, true);
    }

    /// <summary>
    /// Saves the allowance and shows it in the stores.
    /// </summary>
    protected void RewardVideoClosed()
    {
        UserDataManager.Instance.Save();
        foreach (StoreList list in FindObjectsOfType<StoreList>())
        {
            list.UpdateList();
        }
    }
}
