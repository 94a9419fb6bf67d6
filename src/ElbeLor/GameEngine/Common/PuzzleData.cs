/*
 * Serializable save-data shapes: a puzzle holds an array of chapters, each with an unlock flag and
 * a level.
 */
using System;

namespace ElbeLor.GameEngine.Common
{
    [Serializable]
    public class ChapterData
    {
        public bool unlocked = false;
        public int level = 0;
    }

    [Serializable]
    public class PuzzleData
    {
        public ChapterData[] chapters;
    }
}
