/*
 * Settings dialog with music and sound switches tied to the stored user flags, plus buttons that
 * leave the current level. Flipping a switch inverts the stored flag and then mutes or unmutes the
 * matching audio channel with the opposite value. Leaving for the chapter list or the home screen
 * hides the dialog, reports the current level to analytics as failed, and starts a scene
 * transition.
 */
using UnityEngine;
using UnityEngine.UI;

using ElbeLor.GameEngine.Common;
using ElbeLor.Pandora.Core.UI;

namespace ElbeLor.Nova.Core.UI
{
    public class GameSettingDlg : BaseDialog
    {
        public CustomToggle MusicToggle;
        public CustomToggle SoundToggle;

        public GameSettingDlg()
        {
        }

        protected override void Awake()
        {
            base.Awake();
        }

        protected override void Start()
        {
            base.Start();

            // Each toggle starts from the stored flag and gets its click handler as a callback, so
            // the user data service must be ready by Start.
            MusicToggle.InitToggle(UserDataManager.Instance.GetService().musicEnabled, ToggleMusicClicked);
            SoundToggle.InitToggle(UserDataManager.Instance.GetService().soundEnabled, ToggleSoundClicked);
        }

        public override void Show()
        {
            base.Show();
        }

        /// <summary>
        /// Callback from CustomToggle
        /// </summary>
        public void ToggleMusicClicked()
        {
            // The flag is flipped first and the mute is then read from it, so enabled music gives
            // mute false.
            UserDataManager.Instance.GetService().musicEnabled = !UserDataManager.Instance.GetService().musicEnabled;
            AudioManager.Instance.SetAudioMusicMute(!UserDataManager.Instance.GetService().musicEnabled);
        }

        public void ToggleSoundClicked()
        {
            UserDataManager.Instance.GetService().soundEnabled = !UserDataManager.Instance.GetService().soundEnabled;
            AudioManager.Instance.SetAudioEffectMute(!UserDataManager.Instance.GetService().soundEnabled);
        }
        public void BtnSelectLevelClicked()
        {
            Hide();
            // For analytic, if select a new level before already fail a level, record a fail event.
            Umeng.GA.FailLevel(PuzzleManager.GetPuzzleLevelOffset(PuzzleManager.currentPuzzle, PuzzleManager.currentChapter, PuzzleManager.currentLevel).ToString ());
            // Set before the transition so the chapter scene can read it when it loads.
            GlobalVariables.ShowChapterList = 1;
            SceneTransManager.Instance.TransTo(SceneType.ChapterScene);
        }

        public void ShowShopDlg()
        {
        }

        public void BackHomeClicked()
        {
            Hide();
            // For analytic, if select a new level before already fail a level, record a fail event.
            Umeng.GA.FailLevel(PuzzleManager.GetPuzzleLevelOffset(PuzzleManager.currentPuzzle, PuzzleManager.currentChapter, PuzzleManager.currentLevel).ToString());
            SceneTransManager.Instance.TransTo(SceneType.MainScene);
        }

        public void ShowHowToPlayDlg()
        {

        }
    }
}
