/*
 * Decides from saved user data whether each ad format may be shown. Interstitials and banners are
 * blocked by the remove-ads purchase, and reward videos are limited by the remaining video count.
 */
using ElbeLor.GameEngine.Common;

public static class GameAdManager
{
    public static bool IsShowInterstitial()
    {
        // The interstitial needs passed levels strictly above its start level, whereas the reward
        // video also accepts a count equal to its own start level.
        if (UserDataManager.Instance.GetService().removeAdPurchased
            || UserDataManager.Instance.GetUserPassedLevel() <= GeneralConfig.InterstitalStartLevel
            || !TimeManager.Instance.IsInterstitialCDExpired())
        {
            return false;
        }
        return true;
    }

    public static bool IsShowRewardVideo ()
    {
        if (UserDataManager.Instance.GetUserPassedLevel()  < GeneralConfig.RewardVideoStartLevel
            || UserDataManager.Instance.GetService().videoLeft <= 0)
        {
            return false;
        }
        return true;
    }

    public static bool IsShowBanner()
    {
        if (UserDataManager.Instance.GetService().removeAdPurchased
            || UserDataManager.Instance.GetService().sessionCount == 0
           )
        {
            return false;
        }

        return true;
    }
}
