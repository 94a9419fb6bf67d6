using ElbeLor.GameEngine.Common;

namespace ElbeLor.Pandora.Core.UI
{
    /// <summary>
    /// Scene manager of the puzzle scenes; their UI is GameSceneUIManager.
    /// </summary>
    public class GameSceneManager : BaseSceneManager
    {
        protected override void Awake()
        {
            sceneUI = GameSceneUIManager.Instance;

            AudioManager.Instance.SetAudioMusicMute(!UserDataManager.Instance.GetService().musicEnabled);

            SceneTransManager.Instance.currentSceneManager = this;
        }

        /// <summary>
        /// Leaving the level closes its dialogs.
        /// </summary>
        protected override void OnDisable()
        {
            base.OnDisable();
            DialogManager.Instance.CloseAllDialogs();
        }
    }
}
