using UnityEngine;

namespace ElbeLor.Pandora.Core
{
    /// <summary>
    /// A tile or slot that takes a drag as Link Dot's cells do: the drag starts on the pressed
    /// tile and passes over others; on release the board set in Dropped takes the pressed tile
    /// and the last one passed over.
    /// </summary>
    public class DragTile : MonoBehaviour
    {
        public static System.Action<GameObject, GameObject> Dropped;
        static GameObject grabbed, over;

        void OnMouseDown()
        {
            grabbed = gameObject;
            over = null;
        }

        void OnMouseOver()
        {
            over = gameObject;
        }

        void OnMouseUp()
        {
            if (grabbed && over)
            {
                Dropped(grabbed, over);
            }
            grabbed = null;
        }
    }
}
