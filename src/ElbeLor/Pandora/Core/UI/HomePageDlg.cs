using UnityEngine;

namespace ElbeLor.Pandora.Core.UI
{
    public class HomePageDlg : BaseMainSceneDialog
    {
        public RectTransform GameSelectorRect;
    }
}
