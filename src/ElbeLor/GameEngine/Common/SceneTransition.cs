using DG.Tweening;
using UnityEngine;

namespace ElbeLor.GameEngine.Common
{
    /// <summary>
    /// Overlay that fades in, then calls LoadScene; after the load it fades out, then calls
    /// OnAnimeCompleted.
    /// </summary>
    public class SceneTransition : MonoBehaviour
    {
        public CanvasGroup canvasGroup;
        const float FadeTime = 0.3f;

        public System.Action OnAnimeCompleted;
        public System.Action LoadScene;

        public void PlayFadeInAnime()
        {
            canvasGroup.alpha = 0;
            canvasGroup.DOFade(1, FadeTime).OnComplete(() => LoadScene());
        }

        public void PlayFadeOutAnime()
        {
            canvasGroup.alpha = 1;
            canvasGroup.DOFade(0, FadeTime).OnComplete(() => OnAnimeCompleted());
        }
    }
}
