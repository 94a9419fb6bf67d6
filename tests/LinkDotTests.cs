/*
 * Plays link-dot levels through mouse commands on named cells and checks the Board's drawn paths,
 * links and cell colours against its stored solutions. Draw turns a list of cells into a press, a
 * drag and a release. The tests build those lists from Board.resultPaths, so they work on any
 * level layout. They cover a win and its save, the first level's tutorial, one path crossing
 * another, diagonal steps, trimming by going back, a fully linked but unfilled board, and the
 * replay button.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ElbeLor.GameEngine.Common;
using ElbeLor.Pandora.Core.LinkDot;
using ElbeLor.Pandora.Core.UI;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;
using static GameFixture;

[Collection("Game")]
public class LinkDotTests
{
    static Board Board { get { return Board.Instance; } }

    static string Name(LinkDotCell cell)
    {
        // Builds a cell's scene object name from its row and column.
        return "Cell_" + cell.row + "_" + cell.col;
    }

    /// <summary>Presses the first cell, drags over the others and releases.</summary>
    static void Draw(IList<LinkDotCell> cells, bool release = true)
    {
        Do("mouse down " + Name(cells[0]));
        foreach (LinkDotCell cell in cells.Skip(1))
        {
            Do("mouse over " + Name(cell));
        }
        // Without the release the drag stays held, so a test can keep moving before letting go.
        if (release)
        {
            Do("mouse up " + Name(cells[cells.Count - 1]));
        }
    }

    [Fact]
    public void SolvingALevelOpensTheWinDialogAndSavesProgress()
    {
        // Chapter index 2 starts with no progress and no experience, so the save shows exactly one
        // win.
        UserDataManager.Instance.GetChapterData(PuzzleType.LinkDot, 2).level = 0;
        UserDataManager.Instance.GetService().exp = 0;
        OpenLinkDotLevel(2, 0);
        foreach (List<LinkDotCell> solution in Board.resultPaths)
        {
            Draw(solution);
        }
        Engine.Run(1f);

        Assert.True(GameLogic.Instance.isComplete);
        Assert.True(DialogManager.Instance.dialogInstances[DialogType.GameWinDlg].activeSelf);
        Assert.Equal(PuzzleState.FirstWin, PuzzleManager.currentPuzzleState);
        JObject save = JObject.Parse(File.ReadAllText(Path.Combine(SaveDir, "userdata.json")));
        Assert.Equal(1, (int)save["puzzles"]["LinkDot"]["chapters"][2]["level"]);
        // One win in this chapter gives 3 times 10 experience.
        Assert.Equal(3 * 10, (int)save["exp"]);
    }

    [Fact]
    public void TheFirstLevelsTutorialOnlyLetsItsPathStartAndStepsOnWhenItIsLinked()
    {
        OpenLinkDotLevel(0, 0);
        BaseTutorial tutorial = GameLogic.Instance.tutorial;
        Assert.NotNull(tutorial);
        Assert.False(Find("GameSceneUI/Footer/BtnHint").GetComponent<UnityEngine.UI.Button>().enabled);

        // Pressing the second colour's dot while the tutorial waits on the first path draws
        // nothing.
        Do("mouse down " + Name(Board.resultPaths[1][0]));
        Do("mouse up " + Name(Board.resultPaths[1][0]));
        Assert.Empty(Board.paths[1]);

        Draw(Board.resultPaths[0]);
        Assert.Equal(1, tutorial.currentStep);
        // After the first path, the tutorial's hand path starts at the second colour's dot.
        Assert.Equal(Board.resultPaths[1][0].transform.position, tutorial.path[0]);
        Draw(Board.resultPaths[1]);
        Draw(Board.resultPaths[2]);
        Assert.True(tutorial.isFinished);
        Assert.True(Find("GameSceneUI/Footer/BtnHint").GetComponent<UnityEngine.UI.Button>().enabled);
    }

    [Fact]
    public void CrossingHidesTheOtherPathUntilItsCellsAreFreeAgain()
    {
        OpenLinkDotLevel(1, 3);
        // A dot of one colour next to a plain cell of another colour's solution.
        var crossing = (from b in Enumerable.Range(0, Board.resultPaths.Length)
                        let dot = Board.resultPaths[b][0]
                        from cell in Board.cells.Cast<LinkDotCell>()
                        where !cell.isDot && cell.resultColor != b && System.Math.Abs(cell.row - dot.row) + System.Math.Abs(cell.col - dot.col) == 1
                        select new { b, dot, cell }).First();
        // The query picks the first dot b that has a plain neighbour, one step away by row plus
        // column distance, on another colour a's solution. Drawing a's solution first gives b a
        // linked path to cut through.
        int a = crossing.cell.resultColor;
        Draw(Board.resultPaths[a]);
        int length = Board.paths[a].Count;
        Assert.True(Board.pathLinked[a]);

        // Dragging b's dot onto that cell without releasing hides a's path at the cell and unlinks
        // it.
        Draw(new[] { crossing.dot, crossing.cell }, false);
        Assert.False(Board.pathLinked[a]);
        Assert.DoesNotContain(crossing.cell, Board.paths[a]);
        Assert.Equal(crossing.b, crossing.cell.color);

        // Moving back over b's own dot frees the cell again, and a's hidden part returns with its
        // full length and its link.
        Do("mouse over " + Name(crossing.dot));
        Do("mouse over " + Name(crossing.dot));
        Do("mouse up " + Name(crossing.dot));
        Assert.Equal(length, Board.paths[a].Count);
        Assert.True(Board.pathLinked[a]);
        Assert.Equal(a, crossing.cell.color);

        // A replay while the path is hidden leaves no background that a later press cannot clear.
        Draw(new[] { crossing.dot, crossing.cell });
        // The replay comes while a's path is hidden by the released crossing. Drawing a again and
        // pressing the crossed cell must then leave no linkBg object behind.
        Do("click GameSceneUI/Footer/BtnReplay");
        Draw(Board.resultPaths[a]);
        Do("mouse down " + Name(crossing.cell));
        Do("mouse up " + Name(crossing.cell));
        Assert.Null(Engine.Find(Name(crossing.cell) + "/linkBg"));
    }

    [Fact]
    public void ADiagonalStepIsNotLinked()
    {
        OpenLinkDotLevel(1, 0);
        LinkDotCell dot = Board.resultPaths[0][0];
        // The step goes one row up and one column left, so the level's first dot must not sit on
        // the top or left edge.
        Draw(new[] { dot, Board.cells[dot.row - 1, dot.col - 1] });
        Assert.Equal(new[] { dot }, Board.paths[0]);
    }

    [Fact]
    public void GoingBackOverTheOwnPathTrimsIt()
    {
        OpenLinkDotLevel(1, 4);
        List<LinkDotCell> solution = Board.resultPaths[0];
        // Four solution cells are held, and the drag then goes back to the second one before the
        // release.
        Draw(solution.Take(4).ToList(), false);
        Do("mouse over " + Name(solution[1]));
        Do("mouse up " + Name(solution[1]));

        // Only the first two cells remain: the third is no longer filled and the fourth has no
        // colour.
        Assert.Equal(solution.Take(2), Board.paths[0]);
        Assert.False(solution[2].filled);
        Assert.Equal(-1, solution[3].color);
    }

    [Fact]
    public void LinkingEveryPairWithACellLeftEmptyShowsTheTipAndNoWin()
    {
        // A colour whose solution turns back beside itself can be linked by a shortcut.
        for (int level = 0; level < 12; level++)
        {
            // Each level of the chapter is searched for a solution path with two cells that are at
            // least two steps apart along the path but side by side on the board.
            OpenLinkDotLevel(1, level);
            foreach (List<LinkDotCell> path in Board.resultPaths)
            {
                for (int i = 0; i < path.Count; i++)
                {
                    for (int j = i + 2; j < path.Count; j++)
                    {
                        if (System.Math.Abs(path[i].row - path[j].row) + System.Math.Abs(path[i].col - path[j].col) != 1)
                        {
                            continue;
                        }
                        foreach (List<LinkDotCell> other in Board.resultPaths.Where(p => p != path))
                        {
                            Draw(other);
                        }
                        // Every other colour is drawn in full, then this colour jumps from path[i]
                        // straight to path[j]. With i at 0 and j at 3, path[1] and path[2] stay
                        // empty.
                        Draw(path.Take(i + 1).Concat(path.Skip(j)).ToList());
                        Engine.Run(1f);

                        Assert.True(Board.pathLinked.Values.All(linked => linked));
                        Assert.False(GameLogic.Instance.isComplete);
                        Assert.False(DialogManager.Instance.dialogInstances[DialogType.GameWinDlg].activeSelf);
                        Assert.Equal("Fill every cell to finish the level", Text("GameSceneUI/Tips/TipsText"));
                        // One such case is enough, so the test ends at the first one found.
                        return;
                    }
                }
            }
        }
        // Reached only when no level of the chapter has such a path.
        Assert.Fail("no level with a shortcut");
    }

    [Fact]
    public void ReplayClearsEveryPath()
    {
        OpenLinkDotLevel(1, 5);
        Draw(Board.resultPaths[0]);
        // One full path and a three-cell partial path.
        Draw(Board.resultPaths[1].Take(3).ToList());
        Do("click GameSceneUI/Footer/BtnReplay");

        Assert.All(Board.paths, path => Assert.Empty(path));
        Assert.All(Board.pathLinked.Values, Assert.False);
        Assert.All(Board.cells.Cast<LinkDotCell>(), cell => Assert.False(cell.filled));
        // Dots keep their colour, so only the other cells must go back to -1.
        Assert.All(Board.cells.Cast<LinkDotCell>().Where(cell => !cell.isDot), cell => Assert.Equal(-1, cell.color));
    }
}
