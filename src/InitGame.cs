/*
 * Drives the loading scene. Awake sets input and frame-rate options, loads config and then saved
 * user data, and updates the daily counters and version record in that data. Start marks the scene
 * state as loading, starts a spinner, and after a short timer begins a coroutine. That coroutine
 * builds the persistent UI root, ad manager, scene UIs and every dialog one frame apart, then
 * loads MainScene asynchronously and records the scene switch once it is done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using DG.Tweening;
using ElbeLor.GameEngine.Common;
using ElbeLor.GameEngine.Common.Manager.Manager;
using ElbeLor.GameEngine.Libs.Log;
using ElbeLor.Pandora.Core;
using ElbeLor.Pandora.Core.UI;

public class InitGame : MonoBehaviour
{
    AsyncOperation asyncMainScene;

    void Awake()
    {
        LogManager.Debug(LogTags.INIT, "***********   Game Init   ************");
        LogManager.Debug(LogTags.INIT, "GameVersion is: " + Application.version);

        Input.multiTouchEnabled = false;
        
        Application.targetFrameRate = 60;

        ConfigManager.Load();

        // User data must be loaded before UpdateTime and UpdateGameVersionInfo, since both read
        // and write it.
        UserDataManager.Instance.Load();

        UpdateTime();
        UpdateGameVersionInfo();
    }

    // Use this for initialization
    void Start()
    {
        SceneTransManager.Instance.previousScene = SceneType.NoPreviousScene;
        SceneTransManager.Instance.currentScene = SceneType.LoadingScene;

        ShowLoadingAnim();

        LoadGameResources();
    }

    void UpdateTime()
    {
        // On the first launch of a new day, the gift list is emptied and the video allowance
        // refilled; the login day is written afterwards on every launch.
        if(TimeManager.IsNextDay())
        {
            UserDataManager.Instance.GetService().sentGiftFriendIds.Clear();
            UserDataManager.Instance.GetService().videoLeft = GeneralConfig.VideoLimits;
        }
        
        UserDataManager.Instance.GetService().lastLoginDay = System.DateTime.Today.Ticks;
    }

    void UpdateGameVersionInfo()
    {
        // Any change of version string, upgrade or not, resets the rated flag, so rating state is
        // tracked per version.
        if (!UserDataManager.Instance.GetService().currentVersion.Equals(Application.version))
        {
            UserDataManager.Instance.GetService().currentVersion = Application.version;
            UserDataManager.Instance.GetService().ifRatedThisVersion = false;
        }
    }

    /// <summary>
    ///     Load all of the basic prefabs, to make the game faster.
    /// It runs every time the user starts the game.
    /// </summary>
    void LoadGameResources()
    {
        Timer.Schedule(this, 0.1f, () =>
        {
            StartCoroutine(AsyncLoad());
        });
    }

    IEnumerator AsyncLoad()
    {
        Transform myGameTransform = GameObject.Find("MyGame").transform;
        // The root is kept across scene loads, so the UI instances parented under it below survive
        // the switch to MainScene.
        DontDestroyOnLoad(myGameTransform.gameObject);

        //Initialize AD.
        ElbeLorAdManager.Instance.Init();
        
        GameObject mainSceneUI = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/SceneUI/MainSceneUI"), myGameTransform);
        // Yielding one frame after each instantiation spreads the loading work over several
        // frames.
        yield return null;
        GameObject chapterSceneUI = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/SceneUI/ChapterSceneUI"), myGameTransform);
        yield return null;
        GameObject gameSceneUI = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/SceneUI/GameSceneUI"), myGameTransform);
        yield return null;

        // Create all of the dialogs when the game starts.
        foreach (DialogType dt in System.Enum.GetValues(typeof(DialogType)))
        {
            DialogManager.Instance.CreateDialog(dt);
            yield return null;
        }

        Debug.Log("notification enabled " + UserDataManager.Instance.GetService().notificationEnabled);
        if (UserDataManager.Instance.GetService().notificationEnabled)
        {
            NotificationManager.RegisterForNotification();
            NotificationManager.UnregisterAllNotifications();
        }

        StartCoroutine(LoadMainScene());

        yield return null;
    }

    IEnumerator LoadMainScene()
    {
        Debug.Log("LoadMainScene");
        asyncMainScene = SceneManager.LoadSceneAsync("MainScene");
        // Activation is held back; Unity stops progress at 0.9 while activation is not allowed, so
        // reaching 0.9 is the signal to let the scene switch in.
        asyncMainScene.allowSceneActivation = false;
        while (!asyncMainScene.isDone)
        {
            Debug.Log("asyncMainScene.progress " + asyncMainScene.progress);
            if (asyncMainScene.progress == 0.9f)
            {
                asyncMainScene.allowSceneActivation = true;
            }
            yield return null;
        }
    
        yield return asyncMainScene;
        // Scene state is updated only after the load completes.
        SceneTransManager.Instance.previousScene = SceneType.LoadingScene;
        SceneTransManager.Instance.currentScene = SceneType.MainScene;
    }

    void ShowLoadingAnim()
    {
        Transform imgTransform = GameObject.Find("LoadingImg").transform;
        // Adds a full turn every 2.4 seconds at constant speed, looping forever.
        imgTransform.DORotate(new Vector3(0, 0, 360f), 2.4f, RotateMode.LocalAxisAdd).SetEase(Ease.Linear).SetLoops(-1, LoopType.Incremental);
    }
}
