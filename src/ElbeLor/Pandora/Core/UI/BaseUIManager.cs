using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace ElbeLor.Pandora.Core.UI
{
    /// <summary>
    /// A scene's UI root: shown by its scene manager, hidden when that manager goes.
    /// </summary>
    public class BaseUIManager : BaseUI
    {
        /// <summary>
        /// The coin icon that reward coins fly to.
        /// </summary>
        public Image coinImg;

        bool shown;

        /// <summary>
        /// Stays shown for the rest of the frame, so subclasses can still collect their widgets,
        /// then hides unless its scene has shown it.
        /// </summary>
        protected virtual void Awake()
        {
            ProcessTexts();
            StartCoroutine(HideUnlessShown());
        }

        IEnumerator HideUnlessShown()
        {
            yield return new WaitForEndOfFrame();
            if (!shown)
            {
                HideUI();
            }
        }

        protected virtual void Start()
        {
        }

        public virtual void ShowUI()
        {
            shown = true;
            UpdateLanguage();
            gameObject.SetActive(true);
        }

        public void HideUI()
        {
            shown = false;
            gameObject.SetActive(false);
        }

        public void ShowAddCoinAnim(int amount)
        {
            Debug.Log("Add coin " + amount);
        }
    }
}
