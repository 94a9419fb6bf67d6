/*
 * Settings dialog with toggles for music, sound and notifications. Start sets each toggle from the
 * saved data. Each handler flips the saved value, applies it to the audio where it matters and
 * saves straight away.
 */
using ElbeLor.GameEngine.Common;

namespace ElbeLor.Pandora.Core.UI
{
    /// <summary>
    /// Main menu settings: music, sound and notifications, each saved as soon as it changes.
    /// </summary>
    public class MainSettingsDlg : BaseDialog
    {
        public CustomToggle MusicToggle;
        public CustomToggle SoundToggle;
        public CustomToggle NotificationToggle;

        protected override void Start()
        {
            base.Start();
            UserData data = UserDataManager.Instance.GetService();
            // InitToggle only sets the sprite, so opening the dialog does not change or save any
            // setting.
            MusicToggle.InitToggle(data.musicEnabled, ToggleMusicClicked);
            SoundToggle.InitToggle(data.soundEnabled, ToggleSoundClicked);
            NotificationToggle.InitToggle(data.notificationEnabled, ToggleNotificationClicked);
        }

        public void ToggleMusicClicked()
        {
            // Flips the saved value rather than reading the toggle's state. The mute argument is
            // its negation, so enabled music means unmuted.
            UserDataManager.Instance.GetService().musicEnabled = !UserDataManager.Instance.GetService().musicEnabled;
            AudioManager.Instance.SetAudioMusicMute(!UserDataManager.Instance.GetService().musicEnabled);
            UserDataManager.Instance.Save();
        }

        public void ToggleSoundClicked()
        {
            UserDataManager.Instance.GetService().soundEnabled = !UserDataManager.Instance.GetService().soundEnabled;
            // Sets only the effect flag; an effect that is already playing is not stopped.
            AudioManager.Instance.SetAudioEffectMute(!UserDataManager.Instance.GetService().soundEnabled);
            UserDataManager.Instance.Save();
        }

        public void ToggleNotificationClicked()
        {
            UserDataManager.Instance.GetService().notificationEnabled = !UserDataManager.Instance.GetService().notificationEnabled;
            // Only saved; no other object is told of the change here.
            UserDataManager.Instance.Save();
        }
    }
}
