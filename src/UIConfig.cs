/*
 * Sorting layer names and sorting orders: 0 for base UI, 200 for dialogs.
 */
using UnityEngine;

public static class UIConfig
{
    public static readonly string SORTING_LAYER_BOARD = "Board";
    public const string SORTING_LAYER_UI = "UI";
    public static int BaseUISortingOrder = 0;
    public static int DialogSortingOrder = 200;
}
