/*
 * UI manager for the chapter scene. Awake spawns the ChapterContainer, and ShowUI fills the coin
 * count and the localized puzzle name before asking the container to build its lists. The
 * container calls UpdateDifficultyText and toggles the two name fields when it switches between
 * the chapter list and a level grid.
 */
using ElbeLor.GameEngine.Common;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace ElbeLor.Pandora.Core.UI
{
    public class ChapterSceneUIManager : BaseUIManager
    {
        public Text userGold;
        public Text puzzleName;
        public Text chapterName;

        public GameObject chapterContainerPrefab;

        private ChapterContainer chapterContainer;

        static ChapterSceneUIManager instance;

        public static ChapterSceneUIManager Instance
        {
            get
            {
                return instance;
            }
        }

        protected override void Awake()
        {
            base.Awake();
            instance = this;

            GameObject go = GameObject.Instantiate(chapterContainerPrefab);
            go.transform.SetParent(this.transform , false);
            // As the first sibling, the container is drawn beneath this object's other UI
            // children.
            go.transform.SetAsFirstSibling();

            chapterContainer = go.GetComponent<ChapterContainer>();
        }

        public override void ShowUI()
        {
            base.ShowUI();

            userGold.text = UserDataManager.Instance.GetService().coin.ToString();
            puzzleName.text = LanguageManager.GetString(GameConfigManager.GetPuzzleName(PuzzleManager.currentPuzzle));

            chapterContainer.Show();
        }

        public void UpdateDifficultyText ()
        {
            // Shows the localized title of PuzzleManager.currentChapter, using the lowercased
            // chapter name as the language key.
            chapterName.text = LanguageManager.GetString(GameConfigManager.GetChapterName(PuzzleManager.currentPuzzle, PuzzleManager.currentChapter , ChapterType.Basic).ToLower());
        }

        public void BtnBackClicked()
        {
            ChapterContainer.Instance.ProcessBackClick();
        }

        public void BtnStoreClicked()
        {
            DialogManager.Instance.ShowDialog(DialogType.PopStoreDlg, true);
        }

    }
}
