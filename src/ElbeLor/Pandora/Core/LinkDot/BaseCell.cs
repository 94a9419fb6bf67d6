/*
 * Holds a grid cell's row, column and index, and whether it can be walked on; cells start
 * walkable.
 */
using UnityEngine;

namespace ElbeLor.Pandora.Core.LinkDot
{
    public class BaseCell : MonoBehaviour
    {
        public int row;
        public int col;
        public int index;
        public bool walkable = true;
    }
}
