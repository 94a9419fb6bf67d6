using UnityEngine;

namespace ElbeLor.Pandora.Core.UI
{
    /// <summary>
    /// Asks before leaving the game; confirm quits.
    /// </summary>
    public class QuitDlg : BaseDialog
    {
        public void BtnConfirmClicked()
        {
            Hide();
            Application.Quit();
        }
    }
}
