using UnityEngine;
using UnityEngine.UI;

namespace ElbeLor.Pandora.Core.SodokuEditor
{
    public class SodokuCell : MonoBehaviour
    {
        public int row;
        public int col;
        public int num;
        public Text numText;
    }
}
