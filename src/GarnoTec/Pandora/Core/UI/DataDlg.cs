/*
 * A tabbed statistics dialog. It builds one medal row and one level-progress row per PuzzleType,
 * plus a total row placed first in each list. Each time it is shown, it fills the rows with counts
 * from PuzzleManager, UserDataManager and GameConfigManager. Awake creates the rows and selects
 * tab 0. BtnLabelClicked swaps label sprites, scroll views and info texts between tabs.
 */
using UnityEngine;
using System.Collections.Generic;
using GarnoTec.Pandora.Core.UI;
using System;
using ElbeLor.GameEngine.Common;
using UnityEngine.UI;

namespace GarnoTec.Pandora.Core.UI
{
    public class DataDlg : BaseMainSceneDialog
    {
        public Sprite[] Icons;
        public GameObject DataMedalItemPrefab;
        public GameObject DataLevelItemPrefab;
        public Sprite NormalBg;
        public Sprite TotalBg;
        public Sprite LabelSpritesON;
        public Sprite LabelSpritesOff;
        public Text[] TextInfos;
        public Image[] Labels;
        public GameObject[] Scrolls;

        /// <summary>
        /// Per-type rows keyed by puzzle type; the total rows are held apart, so loops over these
        /// maps skip them.
        /// </summary>
        private Dictionary<PuzzleType, DataMedalItem> medalItems;
        private DataMedalItem totalMedal;
        private Dictionary<PuzzleType, DataLevelItem> levelItems;
        private DataLevelItem totalLevel;
        public Transform MedalListTransform;
        public Transform LevelListTransform;
        private int currentIndex;

        protected override void Awake()
        {
            base.Awake();
            medalItems = new Dictionary<PuzzleType, DataMedalItem>();
            levelItems = new Dictionary<PuzzleType, DataLevelItem>();
            // Starts at 1, not 0, so the BtnLabelClicked(0) call below is not skipped as a repeat
            // and really switches to the first tab, hiding tab 1's scroll and text.
            currentIndex = 1;
            InitMedalList();
            InitLevelList();
            // base.Awake already ran ProcessTexts before the rows existed; this call runs after
            // they are created.
            ProcessTexts();
            UpdateLanguage();
            BtnLabelClicked(0);
        }

        protected override void Start()
        {
            base.Start();
        }

        public override void Show()
        {
            // base.Show refreshes language and activates the dialog before the lists are filled,
            // and language is refreshed again afterwards.
            base.Show();
            UpdateList();
            UpdateLanguage();
        }

        public void UpdateList()
        {
            int totalMedalCount = 0;
            int totalMedalSum = 0;
            foreach (KeyValuePair<PuzzleType, DataMedalItem> pair in medalItems)
            {
                PuzzleType type = pair.Key;
                DataMedalItem item = pair.Value;
                // Earned medals over Basic chapter count, such as 4/10; the same numbers feed the
                // running totals.
                item.Progress.text = PuzzleManager.GetMedal(type) + "/" + GameConfigManager.GetChapterCount(type, ChapterType.Basic);
                totalMedalCount += PuzzleManager.GetMedal(type);
                totalMedalSum += GameConfigManager.GetChapterCount(type, ChapterType.Basic);
            }
            // With two types at 4/10 and 6/12, the total row reads 10/22.
            totalMedal.Progress.text = totalMedalCount + "/" + totalMedalSum;

            int totalLevelCount = 0;
            int totalLevelSum = 0;
            foreach (KeyValuePair<PuzzleType, DataLevelItem> pair in levelItems)
            {
                PuzzleType type = pair.Key;
                DataLevelItem item = pair.Value;
                // The float cast makes the fill a fraction: 45 passed out of 180 levels gives
                // 0.25.
                item.ProgressImage.fillAmount = (float)UserDataManager.Instance.GetUserPassedLevel(type) / GameConfigManager.GetTotalLevelCount(type);
                item.ProgressInfo.text = UserDataManager.Instance.GetUserPassedLevel(type) + "/" + GameConfigManager.GetTotalLevelCount(type);
                totalLevelCount += UserDataManager.Instance.GetUserPassedLevel(type);
                totalLevelSum += GameConfigManager.GetTotalLevelCount(type);
            }
            // Sums across types, so 45/180 and 30/120 give 75/300 and a fill of 0.25; if the level
            // total is zero, the float division 0f/0 gives NaN.
            totalLevel.ProgressImage.fillAmount = (float)totalLevelCount / totalLevelSum;
            totalLevel.ProgressInfo.text = totalLevelCount + "/" + totalLevelSum;
        }

        public void InitMedalList()
        {
            // One row per enum value in enum order; Icons is indexed by the enum's integer value,
            // so it needs an entry for each value.
            foreach (PuzzleType type in Enum.GetValues(typeof(PuzzleType)))
            {
                GameObject itemObj = Instantiate(DataMedalItemPrefab);
                itemObj.transform.SetParent(MedalListTransform, false);
                DataMedalItem item = itemObj.GetComponent<DataMedalItem>();
                item.Name.text = GameConfigManager.GetPuzzleName(type);
                item.BgImage.sprite = NormalBg;
                item.Icon.sprite = Icons[(int)type];
                medalItems.Add(type, item);
            }

            // Created after the per-type rows, so SetAsFirstSibling is what puts the total row at
            // the top of the list.
            GameObject obj = Instantiate(DataMedalItemPrefab);
            obj.transform.SetParent(MedalListTransform, false);
            totalMedal = obj.GetComponent<DataMedalItem>();
            totalMedal.Name.text = "#st_total";
            totalMedal.BgImage.sprite = TotalBg;
            totalMedal.Icon.sprite = Icons[0];
            totalMedal.Frame.gameObject.SetActive(true);
            totalMedal.transform.SetAsFirstSibling();
        }

        public void InitLevelList()
        {
            // Mirrors InitMedalList for level-progress rows, with the same Icons indexing.
            foreach (PuzzleType type in Enum.GetValues(typeof(PuzzleType)))
            {
                GameObject itemObj = Instantiate(DataLevelItemPrefab);
                itemObj.transform.SetParent(LevelListTransform, false);
                DataLevelItem item = itemObj.GetComponent<DataLevelItem>();
                item.Name.text = GameConfigManager.GetPuzzleName(type);
                item.BgImage.sprite = NormalBg;
                item.Icon.sprite = Icons[(int)type];
                levelItems.Add(type, item);
            }

            GameObject obj = Instantiate(DataLevelItemPrefab);
            obj.transform.SetParent(LevelListTransform, false);
            totalLevel = obj.GetComponent<DataLevelItem>();
            totalLevel.Name.text = "#st_total";
            totalLevel.BgImage.sprite = TotalBg;
            totalLevel.Icon.sprite = Icons[0];
            totalLevel.Frame.gameObject.SetActive(true);
            totalLevel.transform.SetAsFirstSibling();
        }


        public void BtnLabelClicked(int index)
        {
            // Labels, Scrolls and TextInfos are indexed in parallel, so each needs an entry for
            // every tab index.
            if (index == currentIndex)
            {
                return;
            }
            
            Labels[currentIndex].sprite = LabelSpritesOff;
            // The old label moves behind its siblings and the new one to the front, so the
            // selected tab draws on top.
            Labels[currentIndex].transform.SetAsFirstSibling();
            Labels[index].sprite = LabelSpritesON;
            Labels[index].transform.SetAsLastSibling();

            Scrolls[currentIndex].SetActive(false);
            Scrolls[index].SetActive(true);

            TextInfos[currentIndex].gameObject.SetActive(false);
            TextInfos[index].gameObject.SetActive(true);
            // Updated last, because the lines above still need the old index to turn off the
            // previous tab.
            currentIndex = index;
        }

        public void PlayButtonAudio() 
        {
            AudioManager.Instance.PlayAudioEffect("page_button", false);
        }

        public override void UpdateLanguage()
        {
            base.UpdateLanguage();
        }
    }
}
