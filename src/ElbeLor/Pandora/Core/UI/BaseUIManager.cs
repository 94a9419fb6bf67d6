using System.Collections;
using DG.Tweening;
using ElbeLor.GameEngine.Common;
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

        /// <summary>
        /// The scene's coin count, counted up when reward coins land.
        /// </summary>
        public Text coinText;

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

        /// <summary>
        /// Called as reward coins land, before they are added to the saved total.
        /// </summary>
        public void ShowAddCoinAnim(int amount)
        {
            int shown = UserDataManager.Instance.GetService().coin;
            DOTween.Kill(coinText);
            DOTween.To(() => shown, x => shown = x, shown + amount, 0.5f).SetTarget(coinText)
                .OnUpdate(() => coinText.text = shown.ToString());
        }
    }
}
