/*
 * Base for dialogs. Awake prepares the texts once, Show refreshes the language before activating
 * the dialog and bringing it to the front, and Close plays a sound and then hides it. The other
 * lifecycle methods are empty so that subclasses can override them.
 */
using UnityEngine;

namespace ElbeLor.Pandora.Core.UI
{
    /// <summary>
    /// A dialog is showing while its object is active; DialogManager creates each one hidden.
    /// </summary>
    public class BaseDialog : BaseUI
    {
        public Animator anim;

        protected virtual void Awake()
        {
            ProcessTexts();
        }

        protected virtual void Start()
        {
        }

        protected virtual void OnEnable()
        {
        }

        protected virtual void OnDisable()
        {
        }

        public virtual void Show()
        {
            // The language is updated while the dialog is still inactive, so it appears with the
            // current texts.
            UpdateLanguage();
            gameObject.SetActive(true);
            // The last sibling is drawn over its siblings, so the dialog just shown is on top.
            transform.SetAsLastSibling();
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public virtual void Close()
        {
            AudioManager.Instance.PlayAudioEffect("close", false);
            // Hide only deactivates the dialog, so it can be shown again without being recreated.
            Hide();
        }
    }
}
