/*
 * Shows the configured Facebook-connect coin reward once started. On confirm it hides itself,
 * plays the close sound and asks the top canvas to animate that many coins toward the scene's coin
 * image, passing CloseDialog as the event.
 */
using ElbeLor.GameEngine.Common;
using ElbeLor.Pandora.Core;
using GarnoTec.Pandora.Core.UI;
using UnityEngine.UI;

namespace ElbeLor.Pandora.Core.UI
{
    public class FacebookLoginDlg : BaseDialog
    {
        public Text CoinNum;

        protected override void Awake()
        {
            base.Awake();
        }

        protected override void Start()
        {
            base.Start();
            CoinNum.text = GeneralConfig.FbConnectReward.ToString();
        }

        public override void Show()
        {
            base.Show();
        }

        public override void Close()
        {
            base.Close();
        }

        public void BtnConfirmClicked()
        {
            Hide();
            AudioManager.Instance.PlayAudioEffect("close", false);
            // Both ends are world positions read at click time, so the info text and the scene
            // coin image must exist then.
            var from = InfoDlg.Instance.TextInfo.transform.position;
            var to = SceneTransManager.Instance.currentSceneManager.sceneUI.coinImg.transform.position;
            TopCanvasManager.Instance.ShowRewardCoin(from, to, 0f, GeneralConfig.FbConnectReward, 3, EventID.CloseDialog, SceneTransManager.Instance.currentSceneManager.sceneUI.coinImg.gameObject, true);
        }
    }
}
