/*
 * Checks that the shipped configuration files load into the config managers by reading known
 * values back. These cover puzzle and chapter names and counts, store items, general numbers,
 * translated strings, and level-up experience and rewards.
 */
using Xunit;

[Collection("Game")]
public class ConfigTests
{
    [Fact]
    public void LoadsTheGameConfigurationFromTheShippedFiles()
    {
        Assert.Equal("Link Dot", GameConfigManager.GetPuzzleName(PuzzleType.LinkDot));
        Assert.Equal(3, GameConfigManager.GetChapterCount(PuzzleType.LinkDot));
        Assert.Equal(12, GameConfigManager.GetLevelCount(PuzzleType.LinkDot, 0));
        // The chapter name comes back as a language key, not display text; LanguageManager turns
        // such keys into text.
        Assert.Equal("#normal", GameConfigManager.GetChapterName(PuzzleType.LinkDot, 1));
        Assert.Equal(1, GameConfigManager.GetTotalLevelCount(PuzzleType.Hexa));

        Assert.Equal(3, StoreConfigManager.StoreConfigs[IAPItemType.Normal].Count);
        Assert.Equal(LabelType.BestValue, StoreConfigManager.StoreConfigs[IAPItemType.Normal][2].Label);
        Assert.Equal("com.elbelor.game.puzzlebox.goldcoin5", StoreConfigManager.StoreConfigs[IAPItemType.Normal][1].Id);
        Assert.True(StoreConfigManager.NoAdsItem.IfNoAds);

        Assert.Equal(200, GeneralConfig.InitialCoinNum);
        Assert.Equal(6, GeneralConfig.VideoLimits);
        Assert.Equal("Easy", LanguageManager.GetString("#easy"));
        // An unknown key comes back unchanged from GetString.
        Assert.Equal("#no_such_key", LanguageManager.GetString("#no_such_key"));
        Assert.Equal(100, LevelConfigManager.GetRequiredExp(1));
        Assert.Equal(70, LevelConfigManager.GetLevelUpReward(2));
        Assert.Equal(1050, LevelConfigManager.GetRequiredExp(99));

        Assert.Equal(new[] { 100, 600, 1500 }, ShopConfig.coinNum);
        Assert.Equal("$4.99", ShopConfig.coinPrice[1]);
        Assert.Equal(100, RemindRewardConfig.RewardInfo[3]);
    }
}
