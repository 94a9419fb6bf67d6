using UnityEngine;
using UnityEngine.UI;

namespace ElbeLor.Pandora.Core.UI
{
    /// <summary>
    /// Holds UI references for one level of the grid; ChapterContainer fills them.
    /// </summary>
    public class LevelItem : MonoBehaviour
    {
        public Image Bg;
        public Image star;
        public Image coin;
        public Image crown;
        public Button BtnLevel;
        public Text Level;
        public Text LevelFinished;
    }
}
