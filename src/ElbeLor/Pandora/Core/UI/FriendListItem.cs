/*
 * Holds the inspector-assigned references for one friend row: an id string plus image, text and
 * button slots for icon, name, rank, gift sending, level, medal and background.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using ElbeLor.GameEngine.Common;
using ElbeLor.GameEngine.Common.Manager.Manager;
using ElbeLor.GameEngine.Libs.Log;

namespace ElbeLor.Pandora.Core.UI
{
    public class FriendListItem : MonoBehaviour
    {
        public string Id;
        public Image Icon;
        public Text Name;
        public Image RankImage;
        public Text Rank;
        public Button SendGift;
        public Text LevelInfo;
        public Text MedalInfo;
        public Image Bg;
    }
}
