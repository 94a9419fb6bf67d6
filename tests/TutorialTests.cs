using ElbeLor.GameEngine.Common;
using ElbeLor.Pandora.Core.Hexa;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameFixture;

[Collection("Game")]
public class TutorialTests
{
    static BaseTutorial OpenFirstLevel(PuzzleType puzzle, SceneType scene)
    {
        PuzzleManager.currentPuzzle = puzzle;
        PuzzleManager.currentChapter = 0;
        PuzzleManager.currentLevel = 0;
        GoToScene(scene);
        Assert.Equal(scene.ToString(), Engine.ActiveScene);
        BaseTutorial tutorial = GameSceneUIManagerLogic().tutorial;
        Assert.False(Find("GameSceneUI/Footer/BtnReplay").GetComponent<Button>().enabled);
        return tutorial;
    }

    static ElbeLor.Pandora.Core.BaseGameLogic GameSceneUIManagerLogic()
    {
        return ElbeLor.Pandora.Core.UI.GameSceneUIManager.Instance.gameLogic;
    }

    /// <summary>The hand moves along the line from the step's start to its end.</summary>
    static void AssertHandMoves(BaseTutorial tutorial, Vector3 from, Vector3 to)
    {
        Assert.Equal(from, tutorial.startPos);
        Assert.Equal(to, tutorial.endPos);
        Vector3 before = tutorial.hand.transform.position;
        Engine.Run(0.3f);
        Vector3 after = tutorial.hand.transform.position;
        Assert.NotEqual(before, after);
        foreach (Vector3 at in new[] { before, after })
        {
            Assert.True(Vector3.Distance(from, at) + Vector3.Distance(at, to) - Vector3.Distance(from, to) < 0.01f, at.ToString());
        }
    }

    static void AssertFinishing(BaseTutorial tutorial)
    {
        tutorial.FinishTutorial();
        Assert.True(Find("GameSceneUI/Footer/BtnReplay").GetComponent<Button>().enabled);
        Assert.False(tutorial.hand.gameObject.activeSelf);
    }

    [Fact]
    public void TheHexaTutorialShowsEachPieceOntoItsSlots()
    {
        BaseTutorial tutorial = OpenFirstLevel(PuzzleType.Hexa, SceneType.Hexa);
        TileRegion region = TileRegion.instance;
        AssertHandMoves(tutorial, region.pieces[0].tiles[2].transform.position, region.slots[new Vector2(4, 3)].transform.position);
        Assert.True(Find("Hexa/Slot_3_4/Hint").activeSelf);

        tutorial.ProcessToNextStep();
        AssertHandMoves(tutorial, region.pieces[1].tiles[2].transform.position, region.slots[new Vector2(4, 1)].transform.position);
        Assert.Null(Engine.Find("Hexa/Slot_3_4/Hint"));
        Assert.True(Find("Hexa/Slot_4_2/Hint").activeSelf);
        AssertFinishing(tutorial);
    }

    [Fact]
    public void TheRollTheBallTutorialShowsEachSlideWithItsArrow()
    {
        BaseTutorial tutorial = OpenFirstLevel(PuzzleType.RollTheBall, SceneType.RollTheBall);
        var board = ElbeLor.Pandora.Core.RollTheBall.Board.instance;
        var rollTutorial = (ElbeLor.Pandora.Core.RollTheBall.RollTheBallTutorial)tutorial;
        AssertHandMoves(tutorial, board.tileMap[new Vector3(1, 1, 0)].transform.position, board.tileMap[new Vector3(1, 0, 0)].transform.position);
        Assert.Equal(Vector3.Lerp(tutorial.startPos, tutorial.endPos, 0.5f), rollTutorial.Arrow.transform.position);

        tutorial.ProcessToNextStep();
        AssertHandMoves(tutorial, board.tileMap[new Vector3(3, 1, 0)].transform.position, board.tileMap[new Vector3(2, 1, 0)].transform.position);
        Assert.Equal(board.tileMap[new Vector3(2, 1, 0)].transform.position, rollTutorial.DotLine.transform.position);
        AssertFinishing(tutorial);
    }
}
