using ElbeLor.GameEngine.Common;
using UnityEngine;

namespace ElbeLor.Pandora.Core.UI
{
    /// <summary>
    /// Asks for a store rating; rating opens the store page and stops the prompt for this version.
    /// </summary>
    public class RateDlg : BaseDialog
    {
        public void BtnRateClicked()
        {
            UserDataManager.Instance.GetService().ifRatedThisVersion = true;
            UserDataManager.Instance.Save();
            GlobalVariables.SwitchOutRate = true;
            Hide();
            Application.OpenURL(GeneralConfig.AndroidStoreLink);
        }
    }
}
