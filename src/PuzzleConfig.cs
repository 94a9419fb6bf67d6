/*
 * Fills hard-coded tables for the three puzzle types: display name, menu board texture, chapter
 * count, levels per chapter and difficulty labels, plus a board texture for each chapter index.
 * Load must run only once, because the dictionaries use Add and a second call throws
 * ArgumentException, while PuzzleList would gain duplicates. These values are set in code and do
 * not depend on the chapter data GameConfigManager reads from JSON.
 */
using System.Collections.Generic;
using UnityEngine;

public static class PuzzleConfig{
    /// <summary>
    /// Chapter count per puzzle type; it also sets the length of that type's ChapterLevel array.
    /// </summary>
    public static Dictionary<PuzzleType, int> PuzzleChapterNum = new Dictionary<PuzzleType, int>();

    public static Dictionary<PuzzleType, int[]> ChapterLevel = new Dictionary<PuzzleType, int[]>();

    public static Dictionary<PuzzleType, string[]> DifficultyInfo = new Dictionary<PuzzleType, string[]>();

    public static Dictionary<PuzzleType, string> PuzzleName = new Dictionary<PuzzleType, string>();

    /// <summary>
    /// Holds puzzle types in the order Load adds them: RollTheBall, Hexa, LinkDot.
    /// </summary>
    public static List<PuzzleType> PuzzleList = new List<PuzzleType>();

    public static Dictionary<PuzzleType, string> PuzzleBoardFile = new Dictionary<PuzzleType, string>();

    /// <summary>
    /// Keyed by chapter index 0 to 6, each mapped to a board texture path.
    /// </summary>
    public static Dictionary<int, string> ChapterBoardFile = new Dictionary<int, string>();

    public static void Load(){
        ChapterBoardFile.Add(0, "Textures/Elements1/nandu_diban_1");
        ChapterBoardFile.Add(1, "Textures/Elements1/nandu_diban_2");
        ChapterBoardFile.Add(2, "Textures/Elements1/nandu_diban_3");
        ChapterBoardFile.Add(3, "Textures/Elements1/nandu_diban_4");
        ChapterBoardFile.Add(4, "Textures/Elements1/nandu_diban_5");
        ChapterBoardFile.Add(5, "Textures/Elements1/nandu_diban_6");
        ChapterBoardFile.Add(6, "Textures/Elements1/nandu_diban_7");

        PuzzleList.Add(PuzzleType.RollTheBall);
        PuzzleName.Add(PuzzleType.RollTheBall, "Roll The Ball");
        PuzzleBoardFile.Add(PuzzleType.RollTheBall, "Textures/MainScene/main_moshidiban1");
        PuzzleChapterNum.Add(PuzzleType.RollTheBall, 4);
        // The array length comes from the chapter count added just above, so that Add must come
        // first; here it gives four entries, each set to 50.
        ChapterLevel[PuzzleType.RollTheBall] = new int[PuzzleChapterNum[PuzzleType.RollTheBall]];
        ChapterLevel[PuzzleType.RollTheBall][0] = 50;
        ChapterLevel[PuzzleType.RollTheBall][1] = 50;
        ChapterLevel[PuzzleType.RollTheBall][2] = 50;
        ChapterLevel[PuzzleType.RollTheBall][3] = 50;
        // Five slots are allocated but only indexes 0 to 3 are filled, so index 4 stays null.
        DifficultyInfo[PuzzleType.RollTheBall] = new string[5];
        DifficultyInfo[PuzzleType.RollTheBall][0] = "Novice A";
        DifficultyInfo[PuzzleType.RollTheBall][1] = "Novice B";
        DifficultyInfo[PuzzleType.RollTheBall][2] = "Regular A";
        DifficultyInfo[PuzzleType.RollTheBall][3] = "Regular B";

        PuzzleList.Add(PuzzleType.Hexa);
        PuzzleName.Add(PuzzleType.Hexa, "Hexa");
        PuzzleBoardFile.Add(PuzzleType.Hexa, "Textures/MainScene/main_moshidiban2");
        PuzzleChapterNum.Add(PuzzleType.Hexa, 4);
        ChapterLevel[PuzzleType.Hexa] = new int[PuzzleChapterNum[PuzzleType.Hexa]];
        ChapterLevel[PuzzleType.Hexa][0] = 50;
        ChapterLevel[PuzzleType.Hexa][1] = 50;
        ChapterLevel[PuzzleType.Hexa][2] = 50;
        ChapterLevel[PuzzleType.Hexa][3] = 50;
        DifficultyInfo[PuzzleType.Hexa] = new string[5];
        DifficultyInfo[PuzzleType.Hexa][0] = "Novice A";
        DifficultyInfo[PuzzleType.Hexa][1] = "Novice B";
        DifficultyInfo[PuzzleType.Hexa][2] = "Regular A";
        DifficultyInfo[PuzzleType.Hexa][3] = "Regular B";

        PuzzleList.Add(PuzzleType.LinkDot);
        PuzzleName.Add(PuzzleType.LinkDot, "Link Dot");
        PuzzleBoardFile.Add(PuzzleType.LinkDot, "Textures/MainScene/main_moshidiban3");
        PuzzleChapterNum.Add(PuzzleType.LinkDot, 4);
        ChapterLevel[PuzzleType.LinkDot] = new int[PuzzleChapterNum[PuzzleType.LinkDot]];
        ChapterLevel[PuzzleType.LinkDot][0] = 50;
        ChapterLevel[PuzzleType.LinkDot][1] = 50;
        ChapterLevel[PuzzleType.LinkDot][2] = 50;
        ChapterLevel[PuzzleType.LinkDot][3] = 50;
        DifficultyInfo[PuzzleType.LinkDot] = new string[5];
        DifficultyInfo[PuzzleType.LinkDot][0] = "Novice A";
        DifficultyInfo[PuzzleType.LinkDot][1] = "Novice B";
        DifficultyInfo[PuzzleType.LinkDot][2] = "Regular A";
        DifficultyInfo[PuzzleType.LinkDot][3] = "Regular B";
    }
}
