/*
 * In-game HUD controller that acts as a singleton and is registered in Awake. It shows the chapter
 * and level, the coin balance, the hint price and the reward videos left, and it passes button
 * presses to gameLogic, DialogManager and the ad manager. ShowUI refreshes the text fields, resets
 * both button animations and hides any tip. It then cancels earlier repeats and schedules a
 * one-second reward-video poll, only when ads allow reward video, plus a 15-second wiggle of the
 * reward button. Separately, FixedUpdate counts idle time since the last left-mouse input and
 * pulses the hint bulb after 10 idle seconds.
 */
using System.Collections.Generic;
using DG.Tweening;
using ElbeLor.GameEngine.Common;
using UnityEngine;
using UnityEngine.UI;

namespace ElbeLor.Pandora.Core.UI {
    public class GameSceneUIManager : BaseUIManager {
        public UnityEngine.UI.Text currentChapter;
        public UnityEngine.UI.Text userCoin;
        public UnityEngine.UI.Text hintPrice;
        public UnityEngine.UI.Text rewardVideoLeft;
        public GameObject rewardVideoBtn;

        public Button btnHint;
        public Image hintBulb;
        public Image hintHalo;
        public BaseGameLogic gameLogic;
        public RectTransform Header;
        public RectTransform UtilityPanel;
        public RectTransform Footer;

        public CanvasGroup Tips;
        public UnityEngine.UI.Text TipsText;
        /// <summary>
        /// Filled once in Awake through GetComponentsInChildren, which skips inactive children, so
        /// buttons added or inactive at that time are not toggled by SetAllButtonClickActive.
        /// </summary>
        List<UnityEngine.UI.Button> allButtons;
        /// <summary>
        /// DisplayTips sets this to true and HideTips clears it; while it is true, further
        /// DisplayTips calls only play the sound.
        /// </summary>
        private bool ifShowingTips;
        /// <summary>
        /// The reward button's scale at Awake; the wiggle animation scales relative to it, and the
        /// reset restores it.
        /// </summary>
        private Vector3 _oriScale;
        
        /// <summary>
        /// Used both as the first delay and as the repeat interval of the reward-button wiggle.
        /// </summary>
        private const float RewardBtnAnimCD = 15f;
        private const float HintBtnAnimCD = 10f;
        /// <summary>
        /// Idle seconds counted in FixedUpdate; any left-mouse activity or a played hint animation
        /// sets it back to zero.
        /// </summary>
        private float _currHintCdProgress = 0;
        
        #region singleton
        private static GameSceneUIManager instance;
        public static GameSceneUIManager Instance {
            get {
                return instance;
            }
        }
        #endregion

        protected override void Awake() {
            base.Awake();
            // Set in Awake, so Instance is null for callers that run before this object wakes, and
            // a later instance replaces it.
            instance = this;

            allButtons = new List<UnityEngine.UI.Button>();
            foreach(UnityEngine.UI.Button btn in GetComponentsInChildren<UnityEngine.UI.Button>())
            {
                allButtons.Add(btn);
            }

            _currHintCdProgress = 0;
            // Must be captured before any reset or wiggle runs, because both read it.
            _oriScale = rewardVideoBtn.transform.localScale;
            hintHalo.color = new Color(1, 1, 1, 0);
        }

        protected override void Start() {
            Tips.gameObject.SetActive(false);
        }

        public override void ShowUI() {
            base.ShowUI();

            SetLevelText();
            hintPrice.text = GeneralConfig.HintPrice.ToString();
            rewardVideoLeft.text = UserDataManager.Instance.GetService().videoLeft.ToString();

            ResetRewardBtnAnim();
            ResetHintBtnAnim();

            HideTips();

            // With no arguments this cancels every Invoke on this component, so calling ShowUI
            // again does not stack duplicate UpdateVideo or wiggle repeats.
            CancelInvoke();
            if (GameAdManager.IsShowRewardVideo()) {
                InvokeRepeating("UpdateVideo", 0.2f, 1f);
            } else {
                rewardVideoBtn.SetActive(false);
            }
            
            InvokeRepeating(nameof(ShowRewardBtnAnim), RewardBtnAnimCD, RewardBtnAnimCD);
        }

        public void SetLevelText() {
            // The level index is zero-based, so currentLevel 4 shows "<chapter> - 5". The chapter
            // key is lowercased before the language lookup.
            currentChapter.text = LanguageManager.GetString(GameConfigManager.GetChapterName(PuzzleManager.currentPuzzle, PuzzleManager.currentChapter, ChapterType.Basic).ToLower()) + " - " + (PuzzleManager.currentLevel + 1);
            userCoin.text = UserDataManager.Instance.GetService().coin.ToString();
        }

        #region button callbacks
        public void ShowSettingDlg() {
        }

        public void ShowStoreDlg() {
            DialogManager.Instance.ShowDialog(DialogType.PopStoreDlg, true);
        }

        public void BtnPauseClicked() {
            DialogManager.Instance.ShowDialog(DialogType.GameSettingDlg, true);
        }
        
        public void MoveObstacleIcon() {
        }

        public void BtnReplayClicked() {
            AudioManager.Instance.PlayAudioEffect("retry", false);
            HideTips();
            gameLogic.Replay();
        }

        public void HintBtnClicked() {
            // The test FreeHint flag skips both the IsShowHint check and the coin charge.
            if (TestConfig.Instance && TestConfig.Instance.FreeHint) {
                AudioManager.Instance.PlayAudioEffect("hint", false);
                gameLogic.ShowHint();
                return;
            }
            
            if (!gameLogic.IsShowHint()) {
                return;
            }

            // For example, with price 20 and 25 coins the balance drops to 5 and the hint shows;
            // with 15 coins the store dialog opens instead.
            if (UserDataManager.Instance.GetService().coin >= GeneralConfig.HintPrice) {
                AudioManager.Instance.PlayAudioEffect("hint", false);
                UserDataManager.Instance.GetService().coin -= GeneralConfig.HintPrice;
                userCoin.text = UserDataManager.Instance.GetService().coin.ToString();
                gameLogic.ShowHint();
            } else {
                DialogManager.Instance.ShowDialog(DialogType.PopStoreDlg, true);
            }
        }

        public void PassBtnClicked() {
            gameLogic.OnComplete();
        }

        public void RewardVideoBtnClicked() {
            ElbeLorAdManager.Instance.ShowRewardVideo();
        }

        private void UpdateVideo() {
            // The button is shown only when a video is loaded, TimeManager allows it and the user
            // has videos left.
            if (ElbeLorAdManager.Instance.IsRewardVideoLoaded() && TimeManager.Instance.IsRewardVideoAvailable() && UserDataManager.Instance.GetService().videoLeft > 0) {
                // The label is rewritten only when the stored count differs from the number shown
                // there.
                if (int.Parse(rewardVideoLeft.text) != UserDataManager.Instance.GetService().videoLeft) {
                    rewardVideoLeft.text = UserDataManager.Instance.GetService().videoLeft.ToString();
                }

                rewardVideoBtn.SetActive(true);
            } else {
                rewardVideoBtn.SetActive(false);
            }
        }

        #endregion

        public void SetAllButtonClickActive(bool enable)
        {
            foreach(UnityEngine.UI.Button button in allButtons)
            {
                button.enabled = enable;
            }
        }

        #region Adjust UI for Ads

        public void AdjustUIForBannerAd() {
            float pos_x = Footer.GetComponent<RectTransform>().localPosition.x;
            float pos_z = Footer.GetComponent<RectTransform>().localPosition.z;
            // This lifts the footer 100 units above its reset position of -548 to make room for
            // the banner, keeping x and z.
            float pos_y = -448f;
            Footer.GetComponent<RectTransform>().localPosition = new Vector3(pos_x, pos_y, pos_z);
        }

        public void ResetUIForBannerAd() {
            float pos_x = Footer.transform.GetComponent<RectTransform>().localPosition.x;
            float pos_z = Footer.transform.GetComponent<RectTransform>().localPosition.z;
            float pos_y = -548f;
            Footer.transform.GetComponent<RectTransform>().localPosition = new Vector3(pos_x, pos_y, pos_z);
        }

        #endregion

        public void DisplayTips(string txtString) {
            // The sound plays even when a tip is already showing and the call returns early.
            AudioManager.Instance.PlayAudioEffect("tips", false);
            if (ifShowingTips)
            {
                return;
            }
            ifShowingTips = true;
            // This kills tweens targeting Tips, such as a pending HideTips fade, so that fade's
            // OnComplete cannot deactivate the newly shown tip.
            DOTween.Kill(Tips);
            Tips.alpha = 0;
            TipsText.text = LanguageManager.GetString(txtString);
            Tips.gameObject.SetActive(true);
            Tips.DOFade(1f, 0.4f);
        }

        public void HideTips()
        {
            // The flag is cleared at once, so a DisplayTips call during the 0.4s fade-out is
            // accepted and kills that fade.
            ifShowingTips = false;

            Tips.DOFade(0f, 0.4f).OnComplete(() => { Tips.gameObject.SetActive(false); });
        }

        private void ResetRewardBtnAnim()
        {
            // Running tweens are killed first; otherwise they would overwrite the restored scale
            // and rotation.
            rewardVideoBtn.transform.DOKill();
            rewardVideoBtn.transform.localScale = _oriScale;
            rewardVideoBtn.transform.localEulerAngles = Vector3.zero;
        }
        
        private void ResetHintBtnAnim()
        {
            hintBulb.transform.DOKill();
            hintHalo.DOKill();
            hintBulb.transform.localScale = Vector3.one;
            hintBulb.transform.localEulerAngles = Vector3.zero;
            hintHalo.color = new Color(1, 1, 1, 0);
        }

        private void ShowRewardBtnAnim()
        {
            //放大
            //动起来
            //缩小
            
            Sequence sequence = DOTween.Sequence();

            // The steps are a 15% grow over 0.25s, a 7-degree z punch for 0.6s with 10 vibrations,
            // and a shrink back over 0.25s, about 1.1s in total.
            sequence.Append(rewardVideoBtn.transform.DOScale(1.15f * _oriScale, 0.25f));
            sequence.Append(rewardVideoBtn.transform.DOPunchRotation(new Vector3(0, 0, 7), 0.6f, 10, 1));
            sequence.Append(rewardVideoBtn.transform.DOScale(_oriScale, 0.25f));
        }

        private void ShowHintBtnAnim()
        {
            //放大
            //光变亮
            //动起来
            //缩小
            //光变暗
            
            Sequence sequence = DOTween.Sequence();
            // The halo fades in as the grow step starts and fades out as the shrink step starts.
            sequence.Append(hintBulb.transform.DOScale(new Vector3(1.15f, 1.15f), 0.25f).OnStart(() =>
            {
                hintHalo.DOFade(1, 0.25f);
            }));
            sequence.Append(hintBulb.transform.DOPunchRotation(new Vector3(0, 0, 7), 0.6f, 10, 1));
            sequence.Append(hintBulb.transform.DOScale(Vector3.one, 0.25f).OnStart(() =>
            {
                hintHalo.DOFade(0, 0.25f);
            }));
        }
        
        private void FixedUpdate()
        {
            // Any left-button press, hold or release restarts the idle countdown.
            if (Input.GetMouseButtonDown(0) || Input.GetMouseButton(0) || Input.GetMouseButtonUp(0))
            {
                _currHintCdProgress = 0;
            }

            // For example, with a 0.02s step the counter reaches 10 after 500 idle steps, and the
            // next step takes the else branch.
            if (_currHintCdProgress < HintBtnAnimCD)
            {
                _currHintCdProgress += Time.fixedDeltaTime;
            }
            else
            {
                // The overshoot past 10 is under one fixed step, while Time.fixedTime is at least
                // the counted 10 seconds, so the animation plays and counting restarts.
                if (Mathf.Abs(_currHintCdProgress - HintBtnAnimCD) <= Time.fixedTime)
                {
                    ShowHintBtnAnim();
                    _currHintCdProgress = 0;
                }
            }
        }
    }
}
