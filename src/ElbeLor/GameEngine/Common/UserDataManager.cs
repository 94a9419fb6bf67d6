using System;
using System.IO;
using UnityEngine;
using Newtonsoft.Json;
using ElbeLor.Pandora.Core;

namespace ElbeLor.GameEngine.Common
{
    /// <summary>
    /// Loads and saves the player's data as JSON under Application.persistentDataPath.
    /// </summary>
    public class UserDataManager
    {
        static UserDataManager instance = new UserDataManager();

        UserData userData = new UserData();

        public static UserDataManager Instance
        {
            get { return instance; }
        }

        string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "userdata.json"); }
        }

        public UserData GetService()
        {
            return userData;
        }

        /// <summary>
        /// A first run starts with the initial coins; every later start counts one more session.
        /// </summary>
        public void Load()
        {
            if (File.Exists(FilePath))
            {
                userData = JsonConvert.DeserializeObject<UserData>(File.ReadAllText(FilePath));
                userData.sessionCount++;
            }
            else
            {
                userData = new UserData();
                userData.coin = GeneralConfig.InitialCoinNum;
                userData.videoLeft = GeneralConfig.VideoLimits;
            }
            Debug.Log("User data loaded: coin " + userData.coin + " level " + userData.level + " session " + userData.sessionCount);
        }

        /// <summary>
        /// Writes the save file and, while logged in to Facebook, the cloud save.
        /// </summary>
        public void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(userData));
            if (FacebookUtilities.Instance && FacebookUtilities.Instance.CheckFacebookLogin())
            {
                ServerManager.Instance.SaveUserData(userData);
            }
        }

        public void SetUserData(UserData data)
        {
            userData = data;
            Save();
        }

        /// <summary>
        /// Progress of one Basic chapter, created at level 0 the first time it is asked for.
        /// </summary>
        public ChapterData GetChapterData(PuzzleType puzzleType, int chapter)
        {
            PuzzleData puzzle;
            if (!userData.puzzles.TryGetValue(puzzleType, out puzzle))
            {
                puzzle = new PuzzleData();
                puzzle.chapters = new ChapterData[0];
                userData.puzzles[puzzleType] = puzzle;
            }
            if (puzzle.chapters.Length <= chapter)
            {
                int oldLength = puzzle.chapters.Length;
                Array.Resize(ref puzzle.chapters, chapter + 1);
                for (int i = oldLength; i <= chapter; i++)
                {
                    puzzle.chapters[i] = new ChapterData();
                }
            }
            return puzzle.chapters[chapter];
        }

        /// <summary>
        /// Levels passed in a chapter, which is also the zero-based index of its playable level.
        /// </summary>
        public int GetProgress(PuzzleType puzzleType, int chapter)
        {
            return GetChapterData(puzzleType, chapter).level;
        }

        public int GetUserPassedLevel(PuzzleType puzzleType)
        {
            int passed = 0;
            for (int i = 0; i < GameConfigManager.GetChapterCount(puzzleType); i++)
            {
                passed += GetProgress(puzzleType, i);
            }
            return passed;
        }

        public int GetUserPassedLevel()
        {
            int passed = 0;
            foreach (PuzzleType type in Enum.GetValues(typeof(PuzzleType)))
            {
                passed += GetUserPassedLevel(type);
            }
            return passed;
        }
    }
}
