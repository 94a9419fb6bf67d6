/*
 * Plays link-dot levels in the game scene and checks hints, win results, experience, rewards and
 * the end of a chapter. Win sets how many levels of the chapter count as passed, opens a level and
 * clicks the footer's pass button, so the win dialog is reached without drawing. The passed count
 * then decides whether the win is a first or a repeat one. Most tests first set coins, player
 * level and experience, because the save is shared by every test in the collection.
 */
using System.Linq;
using ElbeLor.GameEngine.Common;
using ElbeLor.Pandora.Core.LinkDot;
using ElbeLor.Pandora.Core.UI;
using UnityEngine;
using Xunit;
using static GameFixture;

[Collection("Game")]
public class GameSceneTests
{
    static UserData Data { get { return UserDataManager.Instance.GetService(); } }

    static bool Showing(DialogType dialog)
    {
        return DialogManager.Instance.dialogInstances[dialog].activeSelf;
    }

    /// <summary>Wins chapter 2 ("#normal", 20 experience a level) level `level` with `passed` levels passed before.</summary>
    static void Win(int passed, int level)
    {
        // A level index below this value makes the win a repeat.
        UserDataManager.Instance.GetChapterData(PuzzleType.LinkDot, 1).level = passed;
        OpenLinkDotLevel(1, level);
        Do("click GameSceneUI/Footer/BtnPass");
        Engine.Run(1f);
        Assert.True(Showing(DialogType.GameWinDlg));
    }

    [Fact]
    public void BuyingAHintTakesItsPriceAndDrawsAPath()
    {
        OpenLinkDotLevel(1, 6);
        Data.coin = 100;
        Do("click GameSceneUI/Footer/BtnHint");

        Assert.Equal(100 - GeneralConfig.HintPrice, Data.coin);
        Assert.Equal((100 - GeneralConfig.HintPrice).ToString(), Text("GameSceneUI/Header/CoinLabel/UserCoin"));
        // The hint draws the first colour's solution, links it and locks its cells.
        Assert.Equal(Board.Instance.resultPaths[0], Board.Instance.paths[0]);
        Assert.True(Board.Instance.pathLinked[0]);
        Assert.All(Board.Instance.paths[0], cell => Assert.True(cell.locked));
    }

    [Fact]
    public void AHintWithTooFewCoinsOpensTheStoreAndTakesNothing()
    {
        OpenLinkDotLevel(1, 6);
        // One coin short of the price.
        Data.coin = GeneralConfig.HintPrice - 1;
        Do("click GameSceneUI/Footer/BtnHint");

        Assert.Equal(GeneralConfig.HintPrice - 1, Data.coin);
        Assert.True(Showing(DialogType.PopStoreDlg));
        Assert.All(Board.Instance.paths, path => Assert.Empty(path));
    }

    [Fact]
    public void AFirstWinAdvancesProgressAddsExperienceAndNextLoadsTheNextLevel()
    {
        Data.level = 1;
        Data.exp = 0;
        Data.coin = 100;
        Win(2, 2);
        Assert.Equal(3, UserDataManager.Instance.GetProgress(PuzzleType.LinkDot, 1));
        Assert.Equal(20, Data.exp);
        // Progress of 3 out of the chapter's 12 levels shows as 25%.
        Assert.Equal("25% of the chapter done", Text("GameWinDlg/LevelClear/Progress"));
        // There is no level-up here, so there is no reward box.
        Assert.Null(Engine.Find("GameWinDlg/Box/BoxImage"));

        Do("click GameWinDlg/LevelClear/BtnLevel");
        Engine.Run(1f);
        Assert.Equal(3, PuzzleManager.currentLevel);
        // currentLevel 3 is shown one-based as level 4. The coins stay at 100, so this win paid no
        // coins.
        Assert.Equal("Normal - 4", Text("GameSceneUI/Header/LevelText"));
        Assert.Equal(100, Data.coin);
        Assert.False(DialogManager.Instance.IsDialogShowing());
    }

    [Fact]
    public void ARepeatWinAddsNoExperience()
    {
        Data.level = 1;
        Data.exp = 30;
        // Level index 2 is below the 5 levels already passed, so progress and experience do not
        // change.
        Win(5, 2);
        Assert.Equal(PuzzleState.RepeatWin, PuzzleManager.currentPuzzleState);
        Assert.Equal(5, UserDataManager.Instance.GetProgress(PuzzleType.LinkDot, 1));
        Assert.Equal(30, Data.exp);
    }

    [Fact]
    public void ALevelUpKeepsTheSurplusExperienceAndItsBoxPaysOnce()
    {
        Data.level = 1;
        Data.exp = 95;
        Data.coin = 100;
        Win(4, 4);
        Assert.Equal(2, Data.level);
        // 95 plus 20 is 115, and reaching level 2 with 15 left means 100 were used for the
        // level-up.
        Assert.Equal(15, Data.exp);

        Do("click GameWinDlg/Box/BoxImage");
        // Three seconds let the box open and pay. The box is then gone, so it cannot pay a second
        // time.
        Engine.Run(3f);
        Assert.Equal(100 + LevelConfigManager.GetLevelUpReward(2), Data.coin);
        Assert.Null(Engine.Find("GameWinDlg/Box/BoxImage"));
    }

    [Fact]
    public void TheTenthLevelFliesItsRewardBeforeTheNextLevel()
    {
        Data.coin = 100;
        // Index 9 is the tenth level. Its reward is paid after BtnLevel, while play moves on to
        // index 10 in the same scene.
        Win(9, 9);
        Assert.True(Find("GameWinDlg/CoinBg/Coin").activeSelf);

        Do("click GameWinDlg/LevelClear/BtnLevel");
        Engine.Run(3f);
        Assert.Equal(100 + GeneralConfig.LevelClearReward, Data.coin);
        Assert.Equal(10, PuzzleManager.currentLevel);
        Assert.Equal("LinkDot", Engine.ActiveScene);
    }

    [Fact]
    public void TheChaptersLastLevelEndsInTheChapterListWithTheCrown()
    {
        // Index 11 is the last of the chapter's 12 levels.
        Win(11, 11);
        Assert.True(Find("GameWinDlg/ChapterClear").activeSelf);

        Do("click GameWinDlg/ChapterClear/BtnChapter");
        Engine.Run(2f);
        Assert.Equal("ChapterScene", Engine.ActiveScene);
        Transform crown = Find("BasicScroll/List/ChapterItem[1]/Crown").transform;
        Assert.Equal(Vector3.one, crown.localScale);
        Assert.Equal("12/12", Text("BasicScroll/List/ChapterItem[1]/Progress"));
        // The chapter-finished flag is cleared once the chapter list has shown the crown.
        Assert.False(PuzzleManager.finishChapter);
    }
}
