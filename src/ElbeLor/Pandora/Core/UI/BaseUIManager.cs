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

        protected virtual void Awake()
        {
            ProcessTexts();
        }

        protected virtual void Start()
        {
        }

        public virtual void ShowUI()
        {
            UpdateLanguage();
            gameObject.SetActive(true);
        }

        public void HideUI()
        {
            gameObject.SetActive(false);
        }

        public void ShowAddCoinAnim(int amount)
        {
            Debug.Log("Add coin " + amount);
        }
    }
}
