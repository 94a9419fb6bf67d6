using System;
using ElbeLor.GameEngine.Common;

/// <summary>
/// The puzzle, chapter and level being played, zero-based, and the medals earned: one per Basic
/// chapter whose levels are all passed.
/// </summary>
public static class PuzzleManager
{
    public static PuzzleType currentPuzzle;
    public static int currentChapter;
    public static int currentLevel;
    public static bool finishChapter;
    public static PuzzleState currentPuzzleState;

    /// <summary>
    /// One-based level number counted over the puzzle's Basic chapters, e.g. chapter 1 level 4 of
    /// 50-level chapters is 55.
    /// </summary>
    public static int GetPuzzleLevelOffset(PuzzleType puzzleType, int chapter, int level)
    {
        int offset = 0;
        for (int i = 0; i < chapter; i++)
        {
            offset += GameConfigManager.GetLevelCount(puzzleType, i);
        }
        return offset + level + 1;
    }

    public static bool ChapterFinished(PuzzleType puzzleType, int chapter)
    {
        return UserDataManager.Instance.GetProgress(puzzleType, chapter) >= GameConfigManager.GetLevelCount(puzzleType, chapter);
    }

    public static int GetMedal(PuzzleType puzzleType)
    {
        int medal = 0;
        for (int i = 0; i < GameConfigManager.GetChapterCount(puzzleType); i++)
        {
            if (ChapterFinished(puzzleType, i))
            {
                medal++;
            }
        }
        return medal;
    }

    public static int GetTotalMedal()
    {
        int medal = 0;
        foreach (PuzzleType type in Enum.GetValues(typeof(PuzzleType)))
        {
            medal += GetMedal(type);
        }
        return medal;
    }
}
