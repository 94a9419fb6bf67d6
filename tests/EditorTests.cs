/*
 * Drives the two level editors through the shared GameFixture command helpers and checks what they
 * write to the game's level resources. The Sudoku tests edit a cell, save a text level and load it
 * back. They also call the editor's Validate directly on a hand-built grid. The link-dot tests
 * pick a colour button, drag flows over the editor grid and inspect the editor's flows and used
 * colours. Tests that save a level file delete or restore it in a finally block, so the resource
 * folder is left as it was even when an assertion fails.
 */
using System.IO;
using System.Linq;
using ElbeLor.GameEngine.Common;
using ElbeLor.Pandora.Core.LinkDot;
using ElbeLor.Pandora.Core.SodokuEditor;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static GameFixture;

[Collection("Game")]
public class EditorTests
{
    static void OpenEditor(string scene)
    {
        // A dialog left open by an earlier test is closed before the scene changes. Half a second
        // of engine time then lets the scene load before the active-scene check.
        ElbeLor.Pandora.Core.UI.DialogManager.Instance.CloseAllDialogs();
        SceneManager.LoadScene(scene);
        Engine.Run(0.5f);
        Assert.Equal(scene, Engine.ActiveScene);
    }

    /// <summary>Drags a flow of the picked colour across the cells and releases.</summary>
    static void DrawFlow(params string[] cells)
    {
        // A flow is one press on the first cell, one pointer-enter for each following cell and a
        // release on the last. A single-cell call is a press and a release on the same cell.
        Do("pointer down " + cells[0]);
        foreach (string cell in cells.Skip(1))
        {
            Do("pointer enter " + cell);
        }
        Do("pointer up " + cells[cells.Length - 1]);
    }

    [Fact]
    public void ASudokuLevelEditedAndSavedReadsBack()
    {
        string file = Path.Combine(Application.dataPath, "Resources/Levels/Sodoku/World_1/Level_98.txt");
        OpenEditor("SodokuEditor");
        try
        {
            Do("click BtnLoad");
            Do("click Numbers/Num4");
            Do("click Board/bg0_2");
            // No level 98 file exists yet, so the load button offers to create it.
            Do("type LevelInput 98");
            Assert.Equal("Create", Text("BtnLoad/Label"));
            Do("click BtnSave");
            // The first row of the saved text has the picked 4 in column 2, after the 5 and 3
            // already on the board.
            Assert.StartsWith("534070000", File.ReadAllText(file));

            // Moving the input away and back makes the button check the file again. The file now
            // exists, so the button reads Load.
            Do("type LevelInput 1");
            Do("type LevelInput 98");
            Assert.Equal("Load", Text("BtnLoad/Label"));
            Do("click BtnLoad");
            Assert.Equal("4", Text("Board/bg0_2/Num"));
            // A zero in the saved row comes back as an empty label.
            Assert.Equal("", Text("Board/bg0_3/Num"));
        }
        finally
        {
            File.Delete(file);
        }
    }

    [Theory]
    [InlineData(0, 8, true)]
    [InlineData(8, 0, true)]
    [InlineData(1, 1, true)]
    [InlineData(1, 3, false)]
    public void SudokuCheckFindsARepeatedDigitInARowAColumnOrABox(int row, int col, bool repeated)
    {
        OpenEditor("SodokuEditor");
        var grid = new SodokuCell[9, 9];
        for (int r = 0; r < 9; r++)
        {
            for (int c = 0; c < 9; c++)
            {
                grid[r, c] = new GameObject("cell").AddComponent<SodokuCell>();
            }
        }
        // Only (0,0) and the cell under test hold 7. (0,8) shares its row, (8,0) its column and
        // (1,1) its top-left box, while (1,3) shares none of them, so Validate returns true only
        // for the last case.
        grid[0, 0].num = 7;
        grid[row, col].num = 7;
        Assert.Equal(!repeated, SodokuEditor.Instance.Validate(grid));
    }

    [Fact]
    public void ADrawnLinkDotLevelIsSavedAndPlaysWithItsPaths()
    {
        string file = Path.Combine(Application.dataPath, "Resources/Levels/LinkDot/World_3/Level_12.json");
        string shipped = File.ReadAllText(file);
        OpenEditor("LinkDotEditor");
        try
        {
            Do("click Dots/Dot0");
            DrawFlow("Cell_0_0", "Cell_0_1", "Cell_0_2");
            // A colour used by a saved flow has its button disabled.
            Assert.False(Find("Dots/Dot0").GetComponent<Button>().interactable);

            Do("click Dots/Dot1");
            DrawFlow("Cell_1_0", "Cell_1_1");
            // A two-cell flow is rejected: it is not stored, its colour stays unused and no link
            // is drawn.
            Assert.Empty(LinkDotEditor.Instance.flows[1]);
            Assert.DoesNotContain(1, LinkDotEditor.Instance.usedColors);
            Assert.Null(Engine.Find("Cell_1_0/EditorLink"));

            DrawFlow("Cell_1_0", "Cell_2_0", "Cell_2_1", "Cell_2_2");
            Do("type ChapterInput 3");
            Do("type LevelInput 12");
            Do("click BtnSave");

            // The inputs count from one and OpenLinkDotLevel from zero, so chapter 3 level 12 is
            // opened as (2, 11).
            OpenLinkDotLevel(2, 11);
            Assert.Equal(5, GameData.Instance.boardSize);
            // Cell indices here are row times the board size plus column, so Cell_1_0 is 5 and
            // Cell_2_2 is 12 on the 5-wide board.
            Assert.Equal(new[] { 0, 1, 2 }, Board.Instance.resultPaths[0].Select(c => c.index));
            Assert.Equal(new[] { 5, 10, 11, 12 }, Board.Instance.resultPaths[1].Select(c => c.index));
        }
        finally
        {
            File.WriteAllText(file, shipped);
        }
    }

    [Fact]
    public void ErasingAFlowFreesItsColourToBeDrawnAgain()
    {
        OpenEditor("LinkDotEditor");
        Do("click Dots/Dot0");
        DrawFlow("Cell_0_0", "Cell_0_1", "Cell_0_2");
        Do("click Dots/Dot1");
        // Clicking Dot1 twice and then pressing a cell of flow 0 removes that flow, as the
        // re-enabled Dot0 button shows.
        Do("click Dots/Dot1");
        DrawFlow("Cell_0_1");
        Assert.True(Find("Dots/Dot0").GetComponent<Button>().interactable);

        Do("click Dots/Dot0");
        DrawFlow("Cell_1_0", "Cell_1_1", "Cell_1_2");
        Assert.Equal(1, LinkDotEditor.Instance.flowCount);
        Assert.Equal(new[] { "Cell_1_0", "Cell_1_1", "Cell_1_2" }, LinkDotEditor.Instance.flows[0].Select(c => c.name));
    }

    [Fact]
    public void AFlowCutByATakenCellIsKeptFromThreeCellsAndDroppedBelow()
    {
        OpenEditor("LinkDotEditor");
        Do("click Dots/Dot0");
        DrawFlow("Cell_0_0", "Cell_0_1", "Cell_0_2");

        Do("click Dots/Dot1");
        // The second cell is already taken by flow 0, so the flow is cut after one cell and
        // dropped, and its colour stays free.
        DrawFlow("Cell_1_1", "Cell_0_1");
        Assert.Null(Engine.Find("Cell_1_1/EditorLink"));
        Assert.True(Find("Dots/Dot1").GetComponent<Button>().interactable);

        // Cut at the taken Cell_0_2, this flow keeps its first three cells.
        DrawFlow("Cell_1_0", "Cell_1_1", "Cell_1_2", "Cell_0_2");
        Assert.False(Find("Dots/Dot1").GetComponent<Button>().interactable);
        Assert.Equal(new[] { "Cell_1_0", "Cell_1_1", "Cell_1_2" }, LinkDotEditor.Instance.flows[1].Select(c => c.name));
    }
}
