/// <summary>
/// Puzzle kinds in PuzzleList order; the values index DataDlg's icons.
/// </summary>
public enum PuzzleType
{
    RollTheBall,
    Hexa,
    LinkDot,
}

public enum ChapterType
{
    Basic,
    Extension,
}

/// <summary>
/// Store item badge; the value indexes StoreList's label texts and sprites.
/// </summary>
public enum LabelType
{
    None = 0,
    Popular = 1,
    BestValue = 2,
}

public enum IAPItemType
{
    Normal,
    OneTimeOffer,
}

public enum PuzzleState
{
    FirstWin,
    RepeatWin,
}
