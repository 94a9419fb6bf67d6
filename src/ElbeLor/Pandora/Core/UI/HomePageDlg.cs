/*
 * Home screen built from PuzzleConfig.PuzzleList. Awake creates one selector per puzzle type,
 * once, with its icon and a click listener. Each Show refreshes the level and medal counts from
 * the saved progress. A click records the chosen puzzle and moves to the chapter scene.
 */
using System.Collections.Generic;
using ElbeLor.GameEngine.Common;
using UnityEngine;

namespace ElbeLor.Pandora.Core.UI
{
    /// <summary>
    /// The home page: one selector per puzzle of PuzzleConfig.PuzzleList, showing its passed levels
    /// and medals; a click opens that puzzle's chapters.
    /// </summary>
    public class HomePageDlg : BaseMainSceneDialog
    {
        public RectTransform GameSelectorRect;
        public GameObject GameSelectorItemPrefab;

        /// <summary>
        /// Keyed by puzzle type; Add throws if PuzzleList names a type twice.
        /// </summary>
        Dictionary<PuzzleType, GameSelectorItem> items = new Dictionary<PuzzleType, GameSelectorItem>();

        protected override void Awake()
        {
            base.Awake();
            foreach (PuzzleType type in PuzzleConfig.PuzzleList)
            {
                GameObject obj = Instantiate(GameSelectorItemPrefab);
                obj.name = type.ToString();
                obj.transform.SetParent(GameSelectorRect, false);
                GameSelectorItem item = obj.GetComponent<GameSelectorItem>();
                item.Icon.sprite = Resources.Load<Sprite>(GameConfigManager.GameConfigs[type].IconPath);
                // Each listener captures its own puzzle type, so a click selects the puzzle of
                // that item.
                PuzzleType puzzle = type;
                item.Button.onClick.AddListener(() => SelectPuzzle(puzzle));
                items.Add(type, item);
            }
        }

        public override void Show()
        {
            base.Show();
            foreach (KeyValuePair<PuzzleType, GameSelectorItem> pair in items)
            {
                // Shown as passed over total, e.g. "12/60".
                pair.Value.LevelInfo.text = UserDataManager.Instance.GetUserPassedLevel(pair.Key) + "/" + GameConfigManager.GetTotalLevelCount(pair.Key);
                // Medals are shown against the chapter count, e.g. "3/5".
                pair.Value.MedalInfo.text = PuzzleManager.GetMedal(pair.Key) + "/" + GameConfigManager.GetChapterCount(pair.Key);
            }
        }

        void SelectPuzzle(PuzzleType type)
        {
            AudioManager.Instance.PlayAudioEffect("button_click", false);
            // The puzzle choice and ShowChapterList are set before the scene change, so the
            // chapter scene can read them.
            PuzzleManager.currentPuzzle = type;
            GlobalVariables.ShowChapterList = 0;
            SceneTransManager.Instance.TransTo(SceneType.ChapterScene);
        }
    }
}
