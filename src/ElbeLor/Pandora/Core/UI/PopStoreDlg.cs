namespace ElbeLor.Pandora.Core.UI
{
    /// <summary>
    /// The coin store as a dialog over the chapter and level scenes.
    /// </summary>
    public class PopStoreDlg : BaseDialog
    {
        public StoreList storeList;

        /// <summary>
        /// The list was built when the dialog was created; it is brought up to date on each show.
        /// </summary>
        public override void Show()
        {
            base.Show();
            storeList.UpdateList();
        }
    }
}
