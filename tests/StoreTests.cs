/*
 * Buys store items through the test purchasing switch and checks coins, the purchase flags and the
 * no-ads item. Buy sets whether the purchase succeeds and clicks the row's buy button. It always
 * sets the switch back to failing, even when the click throws.
 */
using ElbeLor.GameEngine.Common;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;
using static GameFixture;

[Collection("Game")]
public class StoreTests
{
    static UserData Data { get { return UserDataManager.Instance.GetService(); } }

    static void Buy(string row, bool pays)
    {
        UnityPurchasing.TestPurchasesSucceed = pays;
        try
        {
            Do("click StoreDlg/StoreList/StoreListNode/" + row + "/ButtonBuy");
            Engine.Run(1f);
        }
        finally
        {
            UnityPurchasing.TestPurchasesSucceed = false;
        }
    }

    [Fact]
    public void APaidPurchaseAddsTheItemsCoinsAndADeclinedOneNothing()
    {
        GoToScene(SceneType.MainScene);
        Do("click Footer/Store/Normal");
        Data.coin = 100;

        Buy("StoreItem[1]", false);
        Assert.Equal(100, Data.coin);
        // A declined purchase adds no coins and ends the purchasing state.
        Assert.False(GlobalVariables.Purchasing);

        int errors = Engine.Errors.Count;
        Buy("StoreItem[1]", true);
        // Errors logged during the paid purchase are counted, and any new ones are printed in the
        // failure message.
        Assert.True(Engine.Errors.Count == errors, string.Join("\n", Engine.Errors));
        // StoreItem[1] adds 600 coins to the 100.
        Assert.Equal(700, Data.coin);
        Assert.Equal("700", Text("MainSceneUI/Header/CoinLabel/UserGold"));
        Assert.False(GlobalVariables.Purchasing);
        Assert.Null(Engine.Find("TopCanvas/WorkingMask"));
    }

    [Fact]
    public void BuyingNoAdsRemovesAdsAndHidesItsRow()
    {
        GoToScene(SceneType.MainScene);
        Do("click Footer/Store/Normal");
        Data.removeAdPurchased = false;
        int coins = Data.coin;

        Buy("StoreItem[3]", true);
        Assert.True(Data.removeAdPurchased);
        Assert.Equal(coins, Data.coin);
        Assert.Null(Engine.Find("StoreDlg/StoreList/StoreListNode/StoreItem[3]"));
        Assert.False(GameAdManager.IsShowBanner());
        Assert.False(ElbeLorAdManager.Instance.bannerActive);
        // Reset so that later tests start with ads on.
        Data.removeAdPurchased = false;
    }
}
