/*
 * Holds the loaded LinkDot level and shared play state in a single lazily created instance. Init
 * must run before play. It reads the level JSON for the current chapter and level, then fills the
 * dot texture list and colour table. It then allocates the Board's per-path lists and sizes the
 * per-cell arrays. Other classes, such as GameLogic, read and write the public fields directly.
 */
using SimpleJSON;
using System.Collections.Generic;
using UnityEngine;

public class GameData
{
    public static GameData _instance;
    public List<List<int>> levelStates;
    /// <summary>
    /// Twelve slots are allocated, but InitDots fills only the first ten.
    /// </summary>
    public DotColor[] dotColors = new DotColor[10 + 2];
    public int boardSize;
    public int nLink;
    public int pickColor = -1;
    public int startId = -1;
    public int lastRow = -1;
    public int lastCol = -1;
    public bool isHolding;
    public JSONNode dotPoses;
    public int[] ColorData;
    public int[] DotColorData;
    public Color[] colors;
    public int showHintCount = 0;
    public int[] linkedLines;



    public static GameData Instance
    {
        get
        {
            // The instance is created on first access and never replaced, so each later Init
            // reloads into the same object.
            if (_instance == null)
            {
                _instance = new GameData();
            }
            return _instance;
        }
    }


    public void Init()
    {
        // LoadLevelData must come first because InitLinks needs dotPoses.Count and the arrays
        // below need boardSize; with boardSize 5, each array holds 25 entries.
        LoadLevelData();
        InitDots();
        InitLinks();
        ColorData = new int[boardSize * boardSize];
        DotColorData = new int[boardSize * boardSize];
    }

    private void LoadLevelData()
    {
        // Chapter and level are zero-based in PuzzleManager, so chapter 0, level 2 loads
        // Levels/LinkDot/World_1/Level_3.
        TextAsset jsonText = Resources.Load<TextAsset>("Levels/LinkDot/World_" + (PuzzleManager.currentChapter + 1) + "/Level_" + (PuzzleManager.currentLevel + 1));
        JSONNode jsonNode = JSONNode.Parse(jsonText.text);
        // "r" is parsed as the board's side length, and the count of "l" entries later sets the
        // number of paths.
        boardSize = int.Parse(jsonNode["r"]);
        dotPoses = jsonNode["l"];
    }

    private void InitLinks()
    {
        ElbeLor.Pandora.Core.LinkDot.Board.Instance.paths = new List<ElbeLor.Pandora.Core.LinkDot.LinkDotCell>[dotPoses.Count];
        for (int i = 0; i < dotPoses.Count; i++)
        {
            ElbeLor.Pandora.Core.LinkDot.Board.Instance.paths[i] = new List<ElbeLor.Pandora.Core.LinkDot.LinkDotCell>();
        }
        ElbeLor.Pandora.Core.LinkDot.Board.Instance.resultPaths = new List<ElbeLor.Pandora.Core.LinkDot.LinkDotCell>[dotPoses.Count];
        for (int i = 0; i < dotPoses.Count; i++)
        {
            ElbeLor.Pandora.Core.LinkDot.Board.Instance.resultPaths[i] = new List<ElbeLor.Pandora.Core.LinkDot.LinkDotCell>();
        }
        // This holds one more entry than there are paths, so 5 paths give 6 entries.
        linkedLines = new int[ElbeLor.Pandora.Core.LinkDot.Board.Instance.paths.Length + 1];
    }

    public void InitDots()
    {
        for (int i = 0; i < 10; ++i)
        {
            dotColors[i] = new DotColor();
            dotColors[i].dotFile = "Textures/GameScene/linkdots_" + (i + 1);
        }
        // Index 0 is transparent, and the table holds 13 entries in all.
        colors = new Color[]
        {
            Color.clear,
            new Color(1f, 0f, 0f),
            new Color(0f, 0f, 1f),
            new Color(0.9372549f, 0.9372549f, 0f),
            new Color(0f, 0.50980395f, 0f),
            new Color(0.9529412f, 0.2f, 0.44705883f),
            new Color(0f, 0.5019608f, 0.5019608f),
            new Color(0f, 1f, 1f),
            new Color(1f, 0.49019608f, 0f),
            new Color(0.44705883f, 0f, 0.8235294f),
            new Color(0f, 1f, 0f),
            new Color(0.84705883f, 0.050980393f, 0.9647059f),
            new Color(0.44313726f, 0.44313726f, 0.44313726f),
        };
    }
}
