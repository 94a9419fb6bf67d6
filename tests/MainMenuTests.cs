/*
 * Checks the main scene's start state, footer navigation, the store shortcut and the back-key quit
 * flow. The Start values come from GameFixture, taken when the game first reached its scene.
 */
using ElbeLor.GameEngine.Common;
using ElbeLor.Pandora.Core.UI;
using UnityEngine;
using Xunit;
using static GameFixture;

[Collection("Game")]
public class MainMenuTests
{
    [Fact]
    public void StartReachesTheMainMenuWithTheSavedCoinsAndLevel()
    {
        Assert.Equal("MainScene", StartScene);
        Assert.Equal("345", StartGold);
        Assert.Equal("3", StartLevel);
        Assert.Equal("", StartErrors);
    }

    [Fact]
    public void NavButtonsSwitchPagesAndHighlightTheirTab()
    {
        Do("click Footer/Data/Normal");
        Engine.Run(0.5f);
        Assert.True(Find("Footer/Data/Selected").activeSelf);
        Assert.Null(Engine.Find("Footer/Data/Normal"));
        Transform totalRow = Find("DataDlg/MedalScroll/List").transform.GetChild(0);
        // The first medal row shows the total medal count out of 5.
        Assert.Equal(PuzzleManager.GetTotalMedal() + "/5", totalRow.Find("Progress").GetComponent<UnityEngine.UI.Text>().text);
        // For the Data page the pages container sits at -2520, compared to one decimal place.
        Assert.Equal(-720f * 3 - 360f, Find("MainSceneUI/Pages/Container").transform.localPosition.x, 1);

        Do("click Footer/Home/Normal");
        Engine.Run(0.5f);
        Assert.True(Find("Footer/Home/Selected").activeSelf);
        Assert.True(Find("Footer/Data/Normal").activeSelf);
    }

    [Fact]
    public void TheCoinLabelOpensTheStoreWithItsTabSelected()
    {
        GoToScene(SceneType.MainScene);
        Do("click MainSceneUI/Header/CoinLabel");
        Assert.True(Find("Footer/Store/Selected").activeSelf);
        Assert.True(Find("Footer/Home/Normal").activeSelf);
        // Returns to the home page for later tests.
        Do("click Footer/Home/Normal");
    }

    [Fact]
    public void BackKeyOpensTheQuitDialogOnlyWhenNoDialogShows()
    {
        DialogManager.Instance.ShowDialog(DialogType.MainSettingsDlg);
        Do("key Escape");
        // An open dialog takes the back key, so no quit dialog appears.
        Assert.Null(Engine.Find("Dialogs/QuitDlg"));
        Do("click MainSettingsDlg/BtnClose");

        bool quit = false;
        System.Action onQuit = () => quit = true;
        Application.Quitting += onQuit;
        Do("key Escape");
        Do("click QuitDlg/BtnConfirm");
        // The handler is removed before the assertion, so it does not outlive this test even if
        // the check fails.
        Application.Quitting -= onQuit;
        Assert.True(quit);
    }
}
