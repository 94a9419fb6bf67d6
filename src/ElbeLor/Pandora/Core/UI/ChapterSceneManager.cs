/*
 * Scene controller for the chapter screen. On Awake it registers with SceneTransManager and
 * applies the saved music setting, on Start it shows the UI, and each frame it turns the Escape
 * key into a back action.
 */
using ElbeLor.GameEngine.Common;
using UnityEngine;

namespace ElbeLor.Pandora.Core.UI
{
    public class ChapterSceneManager : BaseSceneManager
    {
        protected override void Awake()
        {
            // Relies on ChapterSceneUIManager's Awake having already set its Instance.
            sceneUI = ChapterSceneUIManager.Instance;

            AudioManager.Instance.SetAudioMusicMute(!UserDataManager.Instance.GetService().musicEnabled);

            SceneTransManager.Instance.currentSceneManager = this;
        }

        // Use this for initialization
        protected override void Start()
        {
            ChapterSceneUIManager.Instance.ShowUI();
        }

        void Update()
        {
            // On Android, Unity reports the system back button as Escape.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Debug.Log("escape clicked");
                //react to back btn
                if (!DialogManager.Instance.IsDialogShowing())
                {
                    AudioManager.Instance.PlayAudioEffect("button_click", false);
                    ChapterSceneUIManager.Instance.BtnBackClicked();
                }
            }
        }
    }
}
