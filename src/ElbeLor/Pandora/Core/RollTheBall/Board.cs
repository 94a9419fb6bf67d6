using System.Collections.Generic;
using UnityEngine;

namespace ElbeLor.Pandora.Core.RollTheBall
{
    /// <summary>
    /// The Roll The Ball board: its tiles by grid position.
    /// </summary>
    public class Board : MonoBehaviour
    {
        public static Board instance;

        public Dictionary<Vector3, GameObject> tileMap = new Dictionary<Vector3, GameObject>();

        void Awake()
        {
            instance = this;
        }
    }
}
