using UnityEngine;
using UnityEngine.UI;

namespace ElbeLor.Pandora.Core.UI
{
    /// <summary>
    /// Holds UI references for one chapter entry; ChapterContainer fills them.
    /// </summary>
    public class ChapterItem : MonoBehaviour
    {
        public Image Bg;
        public Text Progress;
        public Text Name;
        public Image HasCrownBg;
        public Image NoCrownBg;
        public Image crown;
        public Button BtnChapter;
    }
}
