/*
 * Runs the main menu. Awake creates one page per dialog prefab and lays them side by side in a
 * wide container. The nav bar selects a page, and ScrollDialogContainer hides the old page, shows
 * the new one and slides the container to it. ShowUI refreshes coins, level, level progress and
 * the inbox badge, resets the nav bar to Home, and adjusts the layout to whether a banner ad is
 * showing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using ElbeLor.GameEngine.Common;

namespace ElbeLor.Pandora.Core.UI
{
    public class MainSceneUIManager : BaseUIManager
    {
        /// <summary>
        /// These indices address both dialogs and funcItems, so DialogPrefabs and funcItems must be
        /// in this order.
        /// </summary>
        private const int InboxDlg = 0;
        private const int FriendDlg = 1;
        private const int HomePageDlg = 2;
        private const int DataDlg = 3;
        private const int StoreDlg = 4;

        public GameObject[] DialogPrefabs;
        public List<BaseMainSceneDialog> dialogs;

        public RectTransform bottomUI;
        public Text userLevel;
        public Image levelProgress;
        public Text userGold;

        public RectTransform DialogContainerRoot;
        public RectTransform DialogContainer;

        public Image HighLight;
        public Image containerBg;
        public Image InboxMessageBg;
        public Image SelectedInboxMessageBg;
        public Text InboxMessageNum;
        public Text SelectedInboxMessageNum;
        public FuncItem[] funcItems;

        /// <summary>
        /// -1 means no page has been shown yet, so ScrollDialogContainer has nothing to hide.
        /// </summary>
        int currentDlgIndex = -1;

        Vector2 size;
        /// <summary>
        /// Taken once in Awake, after the container was sized, so the banner methods work from
        /// fixed values and do not compound.
        /// </summary>
        Vector2 dialogContainerOriginalSize;
        Vector2 dialogContainerRootBottom;

        static MainSceneUIManager instance;
        public static MainSceneUIManager Instance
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
            // The list must exist before InitNavBar, which scrolls to the home page and uses
            // dialogs.
            dialogs = new List<BaseMainSceneDialog>();
            InitMainSceneDialogs();
            InitNavBar();
            dialogContainerOriginalSize = DialogContainer.sizeDelta;
            dialogContainerRootBottom = DialogContainerRoot.offsetMin;
        }
        protected override void Start()
        {
            Debug.Log("SceneTransManager.Instance.GetPreviousScene() " + SceneTransManager.Instance.GetPreviousScene());
            if (GameAdManager.IsShowBanner())
            {
                ElbeLorAdManager.Instance.RequestBanner();
            }
        }

        void InitMainSceneDialogs()
        {
            // Page size keeps the 720x1280 design scaled to the screen shape. A screen 1.2 times
            // wider in aspect than the design keeps height 1280 and gives 864x1280. A screen at
            // 0.8 times keeps width 720 and gives 720x1600.
            if (Screen.width * 1.0f / Screen.height >= ScreenManager.DesignAspectRatio)
            {
                size = new Vector2(720 * (Screen.width * 1.0f / Screen.height) / ScreenManager.DesignAspectRatio, 1280);
            }
            else
            {
                size = new Vector2(720, 1280 * ScreenManager.DesignAspectRatio / (Screen.width * 1.0f / Screen.height));
            }
            // Room for five pages side by side. The height is the page height minus the root's top
            // and bottom insets.
            DialogContainer.sizeDelta = new Vector2(size.x * 5, size.y - Mathf.Abs(DialogContainerRoot.offsetMax.y) - Mathf.Abs(DialogContainerRoot.offsetMin.y));
            foreach (GameObject prefab in DialogPrefabs)
            {
                GameObject dlg = GameObject.Instantiate(prefab);
                // Keeps the prefab name instead of the "(Clone)" suffix.
                dlg.name = prefab.name;
                // false keeps the prefab's local layout instead of its world position.
                dlg.transform.SetParent(DialogContainer, false);
                dlg.GetComponent<RectTransform>().sizeDelta = new Vector2(size.x, DialogContainer.sizeDelta.y);
                dialogs.Add(dlg.GetComponent<BaseMainSceneDialog>());
            }
            // The cast requires the prefab at index 2 to carry HomePageDlg.
            HomePageDlg homePage = (HomePageDlg)dialogs[HomePageDlg];
            homePage.transform.localScale = Vector3.one;

            homePage.GameSelectorRect.anchoredPosition = Vector2.zero;
        }

        void InitNavBar()
        {
            foreach (FuncItem item in funcItems)
            {
                // The Home tab is found by funcName, not by index.
                if (item.funcName == "Home")
                {
                    item.selectedNode.SetActive(true);
                    item.notSelectedNode.gameObject.SetActive(false);
                    // The first call from Awake sees -1 and scrolls. Later ShowUI calls with home
                    // already current only call Show again.
                    if (currentDlgIndex != HomePageDlg)
                    {
                        ScrollDialogContainer(HomePageDlg);
                    }
                    else
                    {
                        dialogs[HomePageDlg].Show();
                    }
                }
                else
                {
                    item.notSelectedNode.gameObject.SetActive(true);
                    item.selectedNode.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Raises the bottom bar by the banner height and shortens the container and every page by
        /// the same amount. It scales every page except home to 0.94.
        /// </summary>
        public void AdjustUIForBannerAd()
        {
            float offsetX = bottomUI.anchoredPosition.x;
            float offsetY = ElbeLorAdManager.Instance.BannerHeight;
            bottomUI.anchoredPosition = new Vector3(offsetX, offsetY);
            // Computed from the stored height, so calling this again does not shrink the container
            // further.
            DialogContainer.sizeDelta = new Vector2(DialogContainer.sizeDelta.x, dialogContainerOriginalSize.y - offsetY);
            DialogContainerRoot.offsetMin = new Vector2(DialogContainerRoot.offsetMin.x, dialogContainerRootBottom.y + offsetY);
            foreach (var dlg in dialogs)
            {
                Vector2 originalSize = dlg.GetComponent<RectTransform>().sizeDelta;
                dlg.GetComponent<RectTransform>().sizeDelta = new Vector2(originalSize.x, DialogContainer.sizeDelta.y);
                dlg.transform.localScale = new Vector3(0.94f, 0.94f, 0.94f);
            }
            HomePageDlg homePage = (HomePageDlg)dialogs[HomePageDlg];
            homePage.transform.localScale = Vector3.one;
        }

        /// <summary>
        /// Undoes AdjustUIForBannerAd: the bar goes back to y 0, heights and insets return to their
        /// stored values, and all pages return to full scale.
        /// </summary>
        public void ResetUIForBannerAd()
        {
            float offsetX = bottomUI.anchoredPosition.x;
            float offsetY = 0;
            bottomUI.anchoredPosition = new Vector2(offsetX, offsetY);
            DialogContainer.sizeDelta = new Vector2(DialogContainer.sizeDelta.x, dialogContainerOriginalSize.y);
            DialogContainerRoot.offsetMin = new Vector2(DialogContainerRoot.offsetMin.x, dialogContainerRootBottom.y);
            foreach (var dlg in dialogs)
            {
                Vector2 originalSize = dlg.GetComponent<RectTransform>().sizeDelta;
                dlg.GetComponent<RectTransform>().sizeDelta = new Vector2(originalSize.x, DialogContainer.sizeDelta.y);
                dlg.transform.localScale = Vector3.one;
            }
        }

        /// <summary>
        /// index works both as the tab index and as the page index.
        /// </summary>
        public void BtnFuncItemClicked(int index)
        {
            // Tapping the current tab does nothing, not even the click sound.
            if (index == currentDlgIndex) return;
            AudioManager.Instance.PlayAudioEffect("ui_click", false);
            MainSceneUIManager.Instance.ResetNavBar();
            // The highlight slides to the tab over 0.06 seconds after a 0.02 second delay.
            HighLight.transform.DOMove(funcItems[index].transform.position, 0.06f).SetDelay(0.02f);
            ScrollDialogContainer(index, true);
            funcItems[index].selectedNode.gameObject.SetActive(true);
            funcItems[index].notSelectedNode.gameObject.SetActive(false);
            // The selected button pops from zero scale to full size with an OutBack overshoot.
            funcItems[index].selectedBtn.transform.localScale = new Vector3(0,0,0);
            funcItems[index].selectedBtn.transform.DOScale(1,0.32f).SetEase(Ease.OutBack);
        }

        public void ResetNavBar()
        {
            foreach (FuncItem item in funcItems)
            {
                item.notSelectedNode.gameObject.SetActive(true);
                item.selectedNode.SetActive(false);
            }
        }

        public override void ShowUI()
        {
            base.ShowUI();
            // update user info
            userGold.text = UserDataManager.Instance.GetService().coin.ToString();
            userLevel.text = UserDataManager.Instance.GetService().level.ToString();

            if (FacebookUtilities.Instance && FacebookUtilities.Instance.CheckFacebookLogin())
            {
                FacebookUtilities.Instance.GetAllData();
            }

			UpdateInboxMessage();

            int userExp = UserDataManager.Instance.GetService().exp;
            int levelUpExp = LevelConfigManager.GetRequiredExp(UserDataManager.Instance.GetService().level);
            // The float cast prevents integer division. 30 of 120 exp gives 0.25, where integer
            // math would give 0.
            levelProgress.fillAmount = (float)userExp / levelUpExp;
            Debug.Log("userExp " + userExp);
            Debug.Log("levelUpExp " + levelUpExp);
            Debug.Log("levelProgress.fillAmount " + levelProgress.fillAmount);
            // Every time the UI is shown, the nav bar and page go back to Home.
            InitNavBar();
            if (ElbeLorAdManager.Instance.bannerActive)
            {
                AdjustUIForBannerAd();
            }
            else
            {
                ResetUIForBannerAd();
            }
        }

        public void UpdateInboxMessage()
        {
            if (FacebookUtilities.Instance && FacebookUtilities.Instance.messages.Count > 0)
            {
                InboxMessageBg.gameObject.SetActive(true);
                SelectedInboxMessageBg.gameObject.SetActive(true);

                SelectedInboxMessageNum.text = FacebookUtilities.Instance.messages.Count.ToString();
                InboxMessageNum.text = FacebookUtilities.Instance.messages.Count.ToString();
            }
            else
            {
                InboxMessageBg.gameObject.SetActive(false);
                SelectedInboxMessageBg.gameObject.SetActive(false);
            }
        }

        public void BtnSettingsClicked()
        {
            DialogManager.Instance.ShowDialog(DialogType.MainSettingsDlg, true);
        }

        public void BtnHowToLevelUpClicked()
        {
            DialogManager.Instance.ShowDialog(DialogType.HowToLevelUpDlg, true);
        }

        public void ScrollDialogContainer(int index, bool playAnime = false)
        {
            Debug.Log("ScrollDialogContainer index " + index + " currentDlgIndex " + currentDlgIndex);
            // The same index returns early, so neither Show nor Hide repeats.
            if (index == currentDlgIndex) return;
            if (currentDlgIndex != -1)
            {
                dialogs[currentDlgIndex].Hide();
            }
            dialogs[index].Show();

            currentDlgIndex = index;

            if (playAnime)
            {
                // For index 2 with a page width of 720, the animated path tweens local x to -1800.
                // The instant path sets anchored x to -1440.
                DialogContainer.DOLocalMoveX(-size.x / 2 + index * (-size.x), 0.4f);
            }
            else
            {
                DialogContainer.anchoredPosition = new Vector3(index * (-size.x), DialogContainer.anchoredPosition.y);
            }
        }

        public void BtnCoinLabelClicked()
        {
            ResetNavBar();
            // Jumps to the store with no animation and without moving HighLight.
            ScrollDialogContainer(StoreDlg);
            funcItems[StoreDlg].selectedNode.SetActive(true);
            funcItems[StoreDlg].notSelectedNode.SetActive(false);
        }

        public override void UpdateLanguage()
        {
            base.UpdateLanguage();
            // Only the page on screen is relabeled.
            if (currentDlgIndex != -1)
            {
                dialogs[currentDlgIndex].UpdateLanguage();
            }
        }
    }
}
