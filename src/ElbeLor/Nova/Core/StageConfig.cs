/*
 * Plain stage settings: grid size, obstacle frequency, and integer-keyed score and difficulty
 * tables.
 */
using System.Collections.Generic;

namespace ElbeLor.Nova.Core
{
    public class StageConfig
    {
        public int rowSize;
        public int colSize;
        public int obstacleFrenquency;
        public Dictionary<int, int> scoreBase;
        public Dictionary<int, Dictionary<int, int>> difficultyLevel;
    }
}
