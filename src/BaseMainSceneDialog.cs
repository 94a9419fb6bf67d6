/// <summary>
/// Base for main-scene dialogs: Awake processes texts, Show refreshes language before activating,
/// and Hide does nothing unless overridden.
/// </summary>
public class BaseMainSceneDialog : BaseUI
{
    protected virtual void Awake()
    {
        ProcessTexts();
    }

    protected virtual void Start()
    {

    }

    public virtual void Show()
    {
        UpdateLanguage();
        gameObject.SetActive(true);
    }

    public virtual void Hide()
    {

    }
}
