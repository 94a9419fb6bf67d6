using System.Collections.Generic;
using UnityEngine;

namespace ElbeLor.Pandora.Core.Hexa
{
    /// <summary>
    /// A Hexa piece: the tiles it is made of.
    /// </summary>
    public class Piece
    {
        public List<GameObject> tiles = new List<GameObject>();
    }

    /// <summary>
    /// The Hexa board: its slots by coordinate and the pieces to place on them.
    /// </summary>
    public class TileRegion : MonoBehaviour
    {
        public static TileRegion instance;

        public List<Piece> pieces = new List<Piece>();
        public Dictionary<Vector2, GameObject> slots = new Dictionary<Vector2, GameObject>();

        void Awake()
        {
            instance = this;
        }

        public void ShowHint(Piece piece, bool show) { }
    }
}
