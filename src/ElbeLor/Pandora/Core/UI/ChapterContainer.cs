/*
 * Builds the chapter list and the level grid for PuzzleManager.currentPuzzle and switches between
 * them. ChapterSceneUIManager calls Show, which always rebuilds the chapter list. Then, depending
 * on GlobalVariables.ShowChapterList, it opens the current chapter's grid or plays that chapter's
 * crown animation. Items are instantiated from prefabs and kept in two lists, so the Clear methods
 * can destroy them before a rebuild and on disable. currentNode records which node is visible and
 * decides what back does; clicking an unlocked level sets PuzzleManager.currentLevel and moves to
 * the puzzle's scene.
 */
using DG.Tweening;
using ElbeLor.GameEngine.Common;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace ElbeLor.Pandora.Core.UI
{
    public class ChapterContainer : BaseUI
    {
        /// <summary>
        /// These are the values stored in currentNode: 0 while the chapter list is visible, 1 while
        /// a level grid is.
        /// </summary>
        const int ChapterNodeIndex = 0;
        const int LevelNodeIndex = 1;

        static ChapterContainer instance;

        public Sprite PassedLevelBg;
        public Sprite CurrentLevelBg;
        public Sprite LockedLevelBg;

        public ParticleSystem CrownParticlePrefab;

        public Font PassedLevelFont;

        public GameObject ChapterItemPrefab;
        public GameObject LevelItemPrefab;

        public Sprite LabelSpritesON;
        public Sprite LabelSpritesOff;
        /// <summary>
        /// Labels and Scrolls are parallel arrays indexed by tab number. currentIndex starts at 0,
        /// so tab 0 is taken to be the one shown first.
        /// </summary>
        public Image[] Labels;
        public GameObject[] Scrolls;

        public Transform BasicTransform;
        public Transform PremiumTransform;
        public Transform LevelTransform;

        public GameObject ChapterNode;
        public GameObject LevelNode;


        int currentIndex = 0;
        public int currentNode = 0;

        /// <summary>
        /// Filled in chapter order starting at 0, so an entry's position equals its chapter number,
        /// which ShowChapterFinishAnime relies on.
        /// </summary>
        List<ChapterItem> chapterItems;
        List<LevelItem> levelItems;

        public static ChapterContainer Instance
        {
            get
            {
                return instance;
            }
        }

        void Awake()
        {
            instance = this;
            chapterItems = new List<ChapterItem>();
            levelItems = new List<LevelItem>();
        }

        // Use this for initialization
        void Start()
        {
            Debug.Log("Chapter Dlg Start");
        }

        public void InitChapters()
        {

            Debug.Log("InitChapters");
            Debug.Log("Current puzzle is: " + PuzzleManager.currentPuzzle);

            LevelNode.SetActive(false);
            ChapterNode.SetActive(true);
            currentNode = ChapterNodeIndex;

            ChapterSceneUIManager.Instance.puzzleName.gameObject.SetActive(true);
            ChapterSceneUIManager.Instance.chapterName.gameObject.SetActive(false);

            ClearChapterList();

            for (int i = 0; i < GameConfigManager.GetChapterCount(PuzzleManager.currentPuzzle, ChapterType.Basic); i++)
            {
                GameObject go = GameObject.Instantiate(ChapterItemPrefab);
                go.transform.SetParent(BasicTransform , false);

                ChapterItem chapterItem = go.GetComponent<ChapterItem>();
                // PuzzleConfig.ChapterBoardFile is indexed by chapter, so it needs at least as
                // many entries as there are basic chapters.
                chapterItem.Bg.sprite = Resources.Load<Sprite>(PuzzleConfig.ChapterBoardFile[i]);

                chapterItems.Add(chapterItem);

                // Progress is capped for display. With 20 levels, a stored progress of 21 shows
                // 20/20, and a progress of 7 shows 7/20.
                if (UserDataManager.Instance.GetProgress(PuzzleManager.currentPuzzle, i) > GameConfigManager.GetLevelCount(PuzzleManager.currentPuzzle, i, ChapterType.Basic))
                {
                    chapterItem.Progress.text = GameConfigManager.GetLevelCount(PuzzleManager.currentPuzzle, i, ChapterType.Basic) + "/" + GameConfigManager.GetLevelCount(PuzzleManager.currentPuzzle, i, ChapterType.Basic);
                }
                else
                {
                    chapterItem.Progress.text = UserDataManager.Instance.GetProgress(PuzzleManager.currentPuzzle, i) + "/" + GameConfigManager.GetLevelCount(PuzzleManager.currentPuzzle, i, ChapterType.Basic);
                }

                chapterItem.Name.text = GameConfigManager.GetChapterName(PuzzleManager.currentPuzzle, i, ChapterType.Basic).ToLower();

                if (PuzzleManager.ChapterFinished(PuzzleManager.currentPuzzle, i))
                {
                    chapterItem.HasCrownBg.gameObject.SetActive(true);
                    chapterItem.NoCrownBg.gameObject.SetActive(false);

                    chapterItem.crown.gameObject.SetActive(true);
                }
                else
                {
                    chapterItem.HasCrownBg.gameObject.SetActive(false);
                    chapterItem.NoCrownBg.gameObject.SetActive(true);

                    chapterItem.crown.gameObject.SetActive(false);
                }

                // The loop variable is shared by every iteration, so each listener captures its
                // own copy; otherwise every button would see the final value of i.
                int index = i;
                chapterItem.BtnChapter.onClick.AddListener(() =>
                {
                    // currentChapter is set before InitLevel because InitLevel reads progress and
                    // the chapter title through it.
                    PuzzleManager.currentChapter = index;
                    InitLevel(index);

                    currentNode = LevelNodeIndex;

                    ChapterNode.SetActive(false);
                    LevelNode.SetActive(true);
                });
            }

            ProcessTexts();
            UpdateLanguage();
        }

        /// <summary>
        /// Expects PuzzleManager.currentChapter to equal index: the level count comes from index,
        /// but progress and the last-level test read currentChapter. Progress is the number of
        /// passed levels. With progress 3, levels 1 to 3 are passed, level 4 is current and
        /// playable, and the rest are locked.
        /// </summary>
        public void InitLevel(int index)
        {
            Debug.Log("init chapter " + index);

            LevelNode.SetActive(true);
            ChapterNode.SetActive(false);
            currentNode = LevelNodeIndex;

            ChapterSceneUIManager.Instance.chapterName.gameObject.SetActive(true);
            ChapterSceneUIManager.Instance.UpdateDifficultyText();

            ChapterSceneUIManager.Instance.puzzleName.gameObject.SetActive(false);

            ClearLevelList();

            int levelCount = GameConfigManager.GetLevelCount(PuzzleManager.currentPuzzle, index, ChapterType.Basic);

            int progress = UserDataManager.Instance.GetProgress(PuzzleManager.currentPuzzle, PuzzleManager.currentChapter);

            for (int i = 0; i < levelCount; i++)
            {
                GameObject go = GameObject.Instantiate(LevelItemPrefab);
                go.transform.SetParent(LevelTransform, false);

                LevelItem levelItem = go.GetComponent<LevelItem>();

                levelItems.Add(levelItem);

                // Container height uses rows of four, a partly filled last row included. For
                // example, 20 levels gives 5 rows and 132 * (5 - 1) + 100 = 628; 22 levels gives 6.
                LevelTransform.GetComponent<RectTransform>().sizeDelta = new Vector2(720, 132 * (Mathf.Ceil(levelCount / 4f) - 1) + 100);

                if (i < progress) //already passed
                {
                    levelItem.Bg.sprite = PassedLevelBg;
                    levelItem.star.gameObject.SetActive(true);
                    levelItem.BtnLevel.interactable = true;

                    levelItem.Level.gameObject.SetActive(false);
                    levelItem.LevelFinished.text = (i + 1).ToString();

                    levelItem.star.gameObject.SetActive(true);
                }
                else if (i == progress) //current level
                {
                    levelItem.Bg.sprite = CurrentLevelBg;
                    levelItem.star.gameObject.SetActive(false);

                    levelItem.BtnLevel.interactable = true;
                    levelItem.Level.gameObject.SetActive(false);
                    // Every tenth level (10, 20, ...) that is not yet passed shows a coin marker.
                    if ((i + 1) % 10 == 0)
                    {
                        levelItem.coin.gameObject.SetActive(true);
                    }
                    levelItem.LevelFinished.text = (i + 1).ToString();
                }
                else
                {
                    levelItem.star.gameObject.SetActive(false);
                    levelItem.BtnLevel.interactable = false;
                    levelItem.Bg.sprite = LockedLevelBg;
                    levelItem.LevelFinished.gameObject.SetActive(false);
                    levelItem.Level.text = (i + 1).ToString();

                    if ((i + 1) % 10 == 0)
                    {
                        levelItem.coin.gameObject.SetActive(true);
                    }

                    // While it is still locked, the last level shows the crown instead of its
                    // number.
                    if (i + 1 == GameConfigManager.GetLevelCount(PuzzleManager.currentPuzzle, PuzzleManager.currentChapter, ChapterType.Basic))
                    {
                        levelItem.crown.gameObject.SetActive(true);
                        levelItem.Level.gameObject.SetActive(false);
                        levelItem.LevelFinished.gameObject.SetActive(false);
                    }
                }

                // Copied for the closure for the same reason as index in InitChapters.
                int level = i;
                levelItem.BtnLevel.onClick.AddListener(() =>
                {
                    BtnLevelItemClicked(level);
                });
            }
        }

        /// <summary>
        /// InitChapters runs first in every case, so the chapter items exist for the crown
        /// animation. A ShowChapterList value other than 1 or 2 leaves the chapter list showing.
        /// </summary>
        public void Show()
        {
            InitChapters();
            if(GlobalVariables.ShowChapterList == 1)
            {
                InitLevel(PuzzleManager.currentChapter);
            }
            else if(GlobalVariables.ShowChapterList == 2)
            {
                ShowChapterFinishAnime();
            }
        }

        /// <summary>
        /// Clears PuzzleManager.finishChapter, then grows the current chapter's crown from zero to
        /// full size over 0.6 s after a 0.5 s delay, with an OutBack overshoot. When the tween
        /// starts, it plays the crown sound and parents a particle effect to the crown, which is
        /// destroyed 4 s later.
        /// </summary>
        private void ShowChapterFinishAnime ()
        {
            PuzzleManager.finishChapter = false;

            ChapterItem chapterItem = chapterItems[PuzzleManager.currentChapter];

            chapterItem.crown.transform.localScale = Vector3.zero;
            chapterItem.crown.gameObject.SetActive(true);
            chapterItem.crown.transform.DOScale(Vector3.one, 0.6f).SetEase(Ease.OutBack).SetDelay(0.5f).OnStart(() =>
            {
                AudioManager.Instance.PlayAudioEffect("get_crown", false);

                ParticleSystem particle = GameObject.Instantiate(CrownParticlePrefab);
                particle.transform.SetParent(chapterItem.crown.transform, false);

                Destroy(particle.gameObject, 4.0f);
            });
        }

        /// <summary>
        /// Destroys all spawned items whenever the container is disabled, so the next Show starts
        /// from empty lists.
        /// </summary>
        public void OnDisable ()
        {
            ClearChapterList();
            ClearLevelList();
        }

        /// <summary>
        /// From the chapter list this goes to the main scene through the animated transition. From
        /// a level grid it discards the levels and rebuilds the chapter list, which also refreshes
        /// progress and crowns.
        /// </summary>
        public void ProcessBackClick ()
        {
            if(currentNode == ChapterNodeIndex) //chapter list
            {
                SceneTransManager.Instance.TransTo(SceneType.MainScene);
            }
            else //level list
            {
                currentNode = ChapterNodeIndex;
                ClearLevelList();
                InitChapters();
                ChapterNode.SetActive(true);
                LevelNode.SetActive(false);
            }
        }

        /// <summary>
        /// Switches tabs by swapping the label sprites and scroll visibility of the old and new
        /// index; clicking the open tab does nothing. index must be valid for both arrays.
        /// </summary>
        public void BtnLabelClicked(int index)
        {
            if(index == currentIndex)
            {
                return;
            }
            else
            {
                Labels[currentIndex].sprite = LabelSpritesOff;
                Labels[index].sprite = LabelSpritesON;

                Scrolls[currentIndex].SetActive(false);
                Scrolls[index].SetActive(true);

                currentIndex = index;
            }
        }

        public void BtnLevelItemClicked(int index)
        {
            Debug.Log("Level " + index + " clicked");

            PuzzleManager.currentLevel = index;

            // The target scene is the SceneType whose name equals the current puzzle's name.
            // Enum.Parse throws ArgumentException when there is none.
            SceneTransManager.Instance.TransTo ((SceneType) Enum.Parse(typeof(SceneType), PuzzleManager.currentPuzzle.ToString()));
        }

        public void ClearChapterList()
        {
            Debug.Log("ClearChapterList");

            for (int i = 0; i < chapterItems.Count; i++)
            {
                // Unity's Destroy takes effect at the end of the frame, but the list is emptied at
                // once, so a rebuild in the same frame starts clean.
                Destroy(chapterItems[i].gameObject);
            }

            chapterItems.Clear();
        }

        public void ClearLevelList()
        {
            Debug.Log("ClearLevelList");

            for (int i = 0; i < levelItems.Count; i++)
            {
                Destroy(levelItems[i].gameObject);
            }

            levelItems.Clear();
        }
    }
}
