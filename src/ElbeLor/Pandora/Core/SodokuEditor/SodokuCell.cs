using UnityEngine;
using UnityEngine.UI;

namespace ElbeLor.Pandora.Core.SodokuEditor
{
    /// <summary>
    /// One cell of the Sudoku editor's board; 0 is empty.
    /// </summary>
    public class SodokuCell : MonoBehaviour
    {
        public int row;
        public int col;
        public int num;
        public Text numText;

        /// <summary>
        /// Puts the editor's current digit here; erase puts 0, shown empty.
        /// </summary>
        public void CellClicked()
        {
            num = SodokuEditor.Instance.currentNum;
            numText.text = num == 0 ? string.Empty : num.ToString();
        }
    }
}
