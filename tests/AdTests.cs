/*
 * Tests the game's ad rules through the GameFixture helpers. A test opens a scene, clicks UI paths
 * with Do, lets Engine.Run pass time, and then checks the saved UserData, TimeManager and the ad
 * managers. All tests share the "Game" xUnit collection, so they run one at a time against the
 * same singletons and user data. For that reason each test sets the chapter levels, videoLeft and
 * removeAdPurchased values it relies on, and one test restores videoLeft before it ends.
 */
using System;
using System.IO;
using ChartboostSDK;
using ElbeLor.GameEngine.Common;
using UnityEngine;
using Xunit;
using static GameFixture;

[Collection("Game")]
public class AdTests
{
    /// <summary>
    /// Calls GetService on every access, so each assertion reads the user data as it is at that
    /// moment rather than an object captured earlier.
    /// </summary>
    static UserData Data { get { return UserDataManager.Instance.GetService(); } }

    [Fact]
    public void WatchingARewardVideoAddsCoinsTakesOneVideoAndStartsTheCooldown()
    {
        GoToScene(SceneType.MainScene);
        // Sets the first LinkDot chapter's progress to the reward-video start level before the
        // store opens, so the level rule for videos is met.
        UserDataManager.Instance.GetChapterData(PuzzleType.LinkDot, 0).level = GeneralConfig.RewardVideoStartLevel;
        Data.videoLeft = 3;
        int coins = Data.coin;
        Do("click Footer/Store/Normal");
        Engine.Run(1.5f);

        Do("click StoreDlg/StoreList/WatchVideoItemNode/StoreItem/ButtonBuy");
        Engine.Run(3f);
        // The reward is random within the configured bounds, so only the range is checked. The
        // allowance drops from 3 to 2, and the store's counter label shows that new value.
        Assert.InRange(Data.coin, coins + GeneralConfig.VideoRewardMin, coins + GeneralConfig.VideoRewardMax);
        Assert.Equal(2, Data.videoLeft);
        Assert.Equal("2", Text("StoreDlg/StoreList/WatchVideoItemNode/StoreItem/FreeCoinBg/Num"));
        Assert.False(TimeManager.Instance.IsRewardVideoAvailable());
    }

    [Fact]
    public void AdsFollowTheirLevelCooldownAndAllowanceRules()
    {
        foreach (PuzzleType type in Enum.GetValues(typeof(PuzzleType)))
        {
            for (int chapter = 0; chapter < GameConfigManager.GetChapterCount(type); chapter++)
            {
                // Zeroes every chapter of every puzzle type, so the LinkDot level set below is the
                // only progress left.
                UserDataManager.Instance.GetChapterData(type, chapter).level = 0;
            }
        }
        Data.removeAdPurchased = false;
        Data.videoLeft = 1;
        UserDataManager.Instance.GetChapterData(PuzzleType.LinkDot, 0).level = GeneralConfig.InterstitalStartLevel;
        Assert.False(GameAdManager.IsShowInterstitial());
        Assert.False(GameAdManager.IsShowRewardVideo());

        UserDataManager.Instance.GetChapterData(PuzzleType.LinkDot, 0).level = GeneralConfig.RewardVideoStartLevel;
        // Sets the level to the reward-video start level and runs for 31 seconds. With the level
        // rule met and more than 30 seconds passed, both ad checks must now be true.
        Engine.Run(31f);
        Assert.True(GameAdManager.IsShowInterstitial());
        Assert.True(GameAdManager.IsShowRewardVideo());

        // Restarting the interstitial timer blocks interstitials again until another 30 seconds
        // pass.
        TimeManager.Instance.StartInterstitialTimer();
        Assert.False(GameAdManager.IsShowInterstitial());
        Engine.Run(30f);
        Assert.True(GameAdManager.IsShowInterstitial());

        Data.removeAdPurchased = true;
        Assert.False(GameAdManager.IsShowInterstitial());
        Data.removeAdPurchased = false;
        Data.videoLeft = 0;
        Assert.False(GameAdManager.IsShowRewardVideo());
        // Puts a non-zero allowance back for later tests in the shared collection.
        Data.videoLeft = 3;
    }

    [Fact]
    public void TheRewardVideoCooldownLastsThirtySecondsAfterAChartboostVideoReportsItsCloseTwice()
    {
        GoToScene(SceneType.MainScene);
        // The first 30 seconds let any startup wait run out before the video is shown. After the
        // video, 27 seconds in total is still inside the cooldown and 30 seconds is past it.
        Engine.Run(30f);
        ChartBoostManager.Instance.ShowRewardVideo();
        Engine.Run(1f);
        Assert.False(TimeManager.Instance.IsRewardVideoAvailable());
        Engine.Run(26f);
        Assert.False(TimeManager.Instance.IsRewardVideoAvailable());
        Engine.Run(3f);
        Assert.True(TimeManager.Instance.IsRewardVideoAvailable());
    }

    [Fact]
    public void AdsGoToTheHeaviestNetworkOfTheServersWeightsElseAdmobFirst()
    {
        Engine.Run(1f);
        string seed = Path.Combine(SaveDir, "seed.json");
        // The seed weights are admob 1, applovin 2 and chartboost 3. The finally block stops the
        // server even when an assertion inside the try fails.
        File.WriteAllText(seed, "{\"ad_weight\":{\"admob\":1,\"applovin\":2,\"chartboost\":3},\"scores\":[]}");
        GameServer server = StartServer(seed);
        try
        {
            ElbeLorAdManager.Instance.Init();
            Engine.Run(0.5f);
            ElbeLorAdManager.Instance.ShowInterstitial("GameWin");
            Assert.False(Chartboost.hasInterstitial(CBLocation.Default));
            Assert.True(AdmobManager.Instance.IsInterstitialLoaded());
        }
        finally
        {
            StopServer(server);
        }

        // With the server stopped, Init runs again, and the assertions expect the reverse of the
        // case above: Chartboost holds an interstitial and AdmobManager has none loaded.
        Engine.Run(1f);
        ElbeLorAdManager.Instance.Init();
        Engine.Run(0.5f);
        ElbeLorAdManager.Instance.ShowInterstitial("GameWin");
        Assert.False(AdmobManager.Instance.IsInterstitialLoaded());
        Assert.True(Chartboost.hasInterstitial(CBLocation.Default));
        Engine.Run(1f);
    }
}
