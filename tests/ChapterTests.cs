/*
 * Drives the chapter screens through UI paths. The home page opens a puzzle's chapter list, a
 * chapter item opens its level grid, and the back button or Escape leads back to the main menu.
 * Each test first sets saved chapter progress, so the grid's stars, locks and scene changes follow
 * from known numbers. Shown only checks whether Engine.Find resolves a path.
 */
using ElbeLor.GameEngine.Common;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameFixture;

[Collection("Game")]
public class ChapterTests
{
    /// <summary>
    /// Sets the passed-level count of LinkDot chapter index 1 before opening the list. It then
    /// asserts that the chapter scene is active, so every caller starts from the same screen.
    /// </summary>
    static void OpenLinkDotChapters(int passedInChapter2)
    {
        GoToScene(SceneType.MainScene);
        UserDataManager.Instance.GetChapterData(PuzzleType.LinkDot, 1).level = passedInChapter2;
        Do("click HomePageDlg/Selectors/LinkDot");
        Engine.Run(1f);
        Assert.Equal("ChapterScene", Engine.ActiveScene);
    }

    static bool Shown(string path)
    {
        return Engine.Find(path) != null;
    }

    [Fact]
    public void HomePageLeadsToALevelGridThatFollowsSavedProgress()
    {
        OpenLinkDotChapters(4);
        Assert.Equal("Link Dot", Text("ChapterSceneUI/Header/PuzzleName"));
        // The saved 4 passed levels are shown against the chapter's 12 levels.
        Assert.Equal("4/12", Text("BasicScroll/List/ChapterItem[1]/Progress"));
        Assert.Equal("Normal", Text("BasicScroll/List/ChapterItem[1]/Name"));

        Do("click BasicScroll/List/ChapterItem[1]");
        Assert.Equal("Normal", Text("ChapterSceneUI/Header/ChapterName"));
        // Levels 0 to 3 are passed and show a star. Level 4 is the next to play, so it has no star
        // but stays clickable, while level 5 is locked.
        for (int i = 0; i < 4; i++)
        {
            Assert.True(Shown("Grid/LevelItem[" + i + "]/Star"));
        }
        Assert.False(Shown("Grid/LevelItem[4]/Star"));
        Assert.True(Find("Grid/LevelItem[4]").GetComponent<Button>().interactable);
        Assert.False(Find("Grid/LevelItem[5]").GetComponent<Button>().interactable);
        Assert.True(Shown("Grid/LevelItem[9]/Coin"));
        Assert.True(Shown("Grid/LevelItem[11]/Crown"));

        Do("click Grid/LevelItem[5]");
        Engine.Run(1f);
        // Clicking the locked level 5 leaves the chapter scene open. currentChapter is 1 because
        // chapter item 1 was opened.
        Assert.Equal("ChapterScene", Engine.ActiveScene);
        Assert.Equal(1, PuzzleManager.currentChapter);
    }

    [Fact]
    public void BackGoesFromGridToListToMainMenu()
    {
        OpenLinkDotChapters(0);
        Do("click BasicScroll/List/ChapterItem[0]");
        Assert.True(Shown("ChapterContainer/LevelNode"));

        Do("click ChapterSceneUI/Header/BtnBack");
        Assert.False(Shown("ChapterContainer/LevelNode"));
        Assert.True(Shown("ChapterContainer/ChapterNode"));

        Do("key Escape");
        Engine.Run(1f);
        Assert.Equal("MainScene", Engine.ActiveScene);
    }

    [Fact]
    public void TheHomePageOpensTheChapterListAfterSelectLevel()
    {
        OpenLinkDotLevel(1, 0);
        Do("click GameSceneUI/Header/BtnPause");
        Do("click GameSettingDlg/BtnSelectLevel");
        Engine.Run(1f);
        Assert.True(Shown("ChapterContainer/LevelNode"));
        Do("click ChapterSceneUI/Header/BtnBack");
        Assert.True(Shown("ChapterContainer/ChapterNode"));

        // Reopening from the home page must show the chapter list, not the level grid that the
        // pause menu opened earlier.
        OpenLinkDotChapters(0);
        Assert.True(Shown("ChapterContainer/ChapterNode"));
        Assert.False(Shown("ChapterContainer/LevelNode"));
    }

    [Fact]
    public void ALevelGridIsAsHighAsItsRowsOfFour()
    {
        GoToScene(SceneType.MainScene);
        Do("click HomePageDlg/Selectors/Hexa");
        Engine.Run(1f);
        Do("click BasicScroll/List/ChapterItem[0]");
        // Hexa has a single level in total (see the config test), so its first chapter fills one
        // row of four, and the expected grid height for that row is 100.
        Assert.Equal(100f, Find("Grid").GetComponent<RectTransform>().sizeDelta.y);
    }

    [Fact]
    public void OneBackFromTheChapterListAfterALevelReachesTheMainMenu()
    {
        OpenLinkDotChapters(3);
        Do("click BasicScroll/List/ChapterItem[1]");
        Do("click Grid/LevelItem[1]");
        Engine.Run(1f);
        Do("click GameSceneUI/Header/BtnPause");
        Do("click GameSettingDlg/BtnHome");
        Engine.Run(1f);

        // After leaving a level with the home button, reopening the list and pressing back once
        // must reach MainScene, not a level grid.
        OpenLinkDotChapters(3);
        Do("click ChapterSceneUI/Header/BtnBack");
        Engine.Run(1f);
        Assert.Equal("MainScene", Engine.ActiveScene);
    }
}
