using System.Collections.Generic;

namespace ElbeLor.GameEngine.Common
{
    /// <summary>
    /// Everything saved for the player, written as JSON by UserDataManager.
    /// </summary>
    public class UserData
    {
        public int coin;
        public int level = 1;
        public int exp;
        public int videoLeft;
        public int popRateLevel;
        public int sessionCount;

        /// <summary>
        /// UTC ticks of the last pause or quit, and local ticks of the last login day.
        /// </summary>
        public long lastQuitTime;
        public long lastLoginDay;

        public bool musicEnabled = true;
        public bool soundEnabled = true;
        public bool notificationEnabled = true;
        public bool removeAdPurchased;
        public bool ifRatedThisVersion;

        public string currentVersion = "";
        public string facebookId;
        public List<string> sentGiftFriendIds = new List<string>();

        /// <summary>
        /// Progress per puzzle; chapter i of the Basic chapters is chapters[i].
        /// </summary>
        public Dictionary<PuzzleType, PuzzleData> puzzles = new Dictionary<PuzzleType, PuzzleData>();

        /// <summary>
        /// Medals over all puzzles: one per finished chapter.
        /// </summary>
        public int medal
        {
            get { return PuzzleManager.GetTotalMedal(); }
        }
    }
}
