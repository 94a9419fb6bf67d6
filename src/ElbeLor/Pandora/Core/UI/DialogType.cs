namespace ElbeLor.Pandora.Core.UI
{
    /// <summary>
    /// Each member names a prefab under Prefabs/Dialog and the BaseDialog class on it.
    /// </summary>
    public enum DialogType
    {
        QuitDlg,
        GameWinDlg,
        PopStoreDlg,
        GameSettingDlg,
        MainSettingsDlg,
        HowToLevelUpDlg,
        RateDlg,
        FacebookLoginDlg,
        InfoDlg,
    }
}
