/*
 * A dialog with one info text. A static Instance is set in Awake, after the base setup has run.
 */
using UnityEngine.UI;

namespace ElbeLor.Pandora.Core.UI
{
    public class InfoDlg : BaseDialog
    {
        private static InfoDlg instance;

        public Text TextInfo;

        public static InfoDlg Instance
        {
            get { return instance; }
        }

        protected override void Awake()
        {
            base.Awake();
            instance = this;
        }
    }
}
