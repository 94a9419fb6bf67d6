namespace ElbeLor.Pandora.Core.UI
{
    /// <summary>
    /// The coin store as a dialog over the chapter and level scenes.
    /// </summary>
    public class PopStoreDlg : BaseDialog
    {
    }
}
