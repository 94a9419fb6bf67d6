/*
 * Plays the first level of the Hexa and RollTheBall puzzles through their tutorials.
 * OpenFirstLevel points the puzzle manager at chapter 0 level 0, loads the scene and returns the
 * game logic's tutorial, whose replay button stays disabled while it runs. AssertHandMoves checks
 * each step by comparing the tutorial's start and end points and watching the hand move along the
 * line between them. Drag then performs the step's move, and AssertFinishedAndWon checks the state
 * after the last step. The last test makes moves the tutorial does not ask for and checks that
 * nothing changes.
 */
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
        // Three tenths of a second of animation must move the hand.
        Engine.Run(0.3f);
        Vector3 after = tutorial.hand.transform.position;
        Assert.NotEqual(before, after);
        foreach (Vector3 at in new[] { before, after })
        {
            // A point lies on the segment when its distances to both ends add up to the segment's
            // length; the 0.01 allows for float error.
            Assert.True(Vector3.Distance(from, at) + Vector3.Distance(at, to) - Vector3.Distance(from, to) < 0.01f, at.ToString());
        }
    }

    static void Drag(string tile, string target)
    {
        Do("mouse down " + tile);
        Do("mouse over " + target);
        Do("mouse up " + target);
    }

    /// <summary>The last step's drag ends the tutorial and wins the level.</summary>
    static void AssertFinishedAndWon(BaseTutorial tutorial)
    {
        Engine.Run(1f);
        Assert.True(Find("GameSceneUI/Footer/BtnReplay").GetComponent<Button>().enabled);
        Assert.False(tutorial.hand.gameObject.activeSelf);
        Assert.True(Find("Dialogs/GameWinDlg").activeSelf);
        // Progress 1 means the first level of chapter 0 counts as won.
        Assert.Equal(1, UserDataManager.Instance.GetProgress(PuzzleManager.currentPuzzle, 0));
    }

    [Fact]
    public void TheHexaTutorialIsPlayedByDraggingEachPieceOntoItsSlots()
    {
        BaseTutorial tutorial = OpenFirstLevel(PuzzleType.Hexa, SceneType.Hexa);
        TileRegion region = TileRegion.instance;
        AssertHandMoves(tutorial, region.pieces[0].tiles[2].transform.position, region.slots[new Vector2(4, 3)].transform.position);
        Assert.True(Find("Hexa/Slot_3_4/Hint").activeSelf);

        Drag("Piece_0/Tile_2", "Slot_4_3");
        // Placing tile 2 on slot (4, 3) puts tile 1 of the same piece on slot (3, 4).
        Assert.Equal(region.slots[new Vector2(3, 4)].transform.position, Find("Piece_0/Tile_1").transform.position);
        AssertHandMoves(tutorial, region.pieces[1].tiles[2].transform.position, region.slots[new Vector2(4, 1)].transform.position);
        Assert.Null(Engine.Find("Hexa/Slot_3_4/Hint"));
        // The hint moves from the first step's slot to the second step's.
        Assert.True(Find("Hexa/Slot_4_2/Hint").activeSelf);

        Drag("Piece_1/Tile_2", "Slot_4_1");
        Drag("Piece_2/Tile_3", "Slot_1_1");
        AssertFinishedAndWon(tutorial);
    }

    [Fact]
    public void TheRollTheBallTutorialIsPlayedBySlidingEachTileAndLinksStartToEnd()
    {
        BaseTutorial tutorial = OpenFirstLevel(PuzzleType.RollTheBall, SceneType.RollTheBall);
        var board = ElbeLor.Pandora.Core.RollTheBall.Board.instance;
        var rollTutorial = (ElbeLor.Pandora.Core.RollTheBall.RollTheBallTutorial)tutorial;
        AssertHandMoves(tutorial, Find("Tile_1_1").transform.position, Find("Tile_1_2").transform.position);
        // The arrow sits halfway between the step's start and end.
        Assert.Equal(Vector3.Lerp(tutorial.startPos, tutorial.endPos, 0.5f), rollTutorial.Arrow.transform.position);

        Drag("Tile_1_1", "Tile_1_2");
        // After the slide the tile at (1, 2) shows the vertical sprite, and the level is not yet
        // won.
        Assert.Equal("vertical", board.tileMap[new Vector3(1, 2, 0)].GetComponent<SpriteRenderer>().sprite.name);
        Assert.False(GameSceneUIManagerLogic().isComplete);
        AssertHandMoves(tutorial, Find("Tile_2_1").transform.position, Find("Tile_1_1").transform.position);
        Assert.Equal(board.tileMap[new Vector3(1, 1, 0)].transform.position, rollTutorial.DotLine.transform.position);

        Drag("Tile_2_1", "Tile_1_1");
        AssertFinishedAndWon(tutorial);
    }

    [Fact]
    public void ADropOffTheTutorialsMoveChangesNothing()
    {
        BaseTutorial tutorial = OpenFirstLevel(PuzzleType.Hexa, SceneType.Hexa);
        Vector3 tray = Find("Piece_0").transform.position;
        // The wrong tile of the right piece, then the second step's move out of turn: neither move
        // is taken.
        Drag("Piece_0/Tile_0", "Slot_4_3");
        Drag("Piece_1/Tile_2", "Slot_4_1");
        Assert.Equal(tray, Find("Piece_0").transform.position);
        Assert.Equal(0, tutorial.currentStep);

        tutorial = OpenFirstLevel(PuzzleType.RollTheBall, SceneType.RollTheBall);
        Drag("Tile_1_3", "Tile_1_2");
        Drag("Tile_2_1", "Tile_1_2");
        // Dragging the start tile, and then the second step's tile out of turn, leaves both
        // sprites and the step unchanged.
        Assert.Equal("start", Find("Tile_1_3").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("vertical", Find("Tile_1_1").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(0, tutorial.currentStep);
    }
}
