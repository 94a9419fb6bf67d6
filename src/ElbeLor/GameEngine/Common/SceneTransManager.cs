/*
 * Changes Unity scenes either at once or behind an animated transition, and remembers the current
 * and previous scene. Awake instantiates the transition prefab and hands it two callbacks.
 * LoadScene starts an async load of the scene stored by TransTo, and OnAnimeCompleted hides the
 * overlay. Scene names come from SceneType.ToString(), so each enum name must match a scene in the
 * build.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace ElbeLor.GameEngine.Common
{
    public class SceneTransManager : MonoBehaviour
    {
        public Image panel;
        public GameObject SceneTransitionPrefab;
        public SceneType previousScene = SceneType.NoPreviousScene;

        SceneTransition transition;
        SceneType transToScene;

        public SceneType currentScene;

        /// <summary>
        /// This is set in Awake, so Instance is null until this component has awoken.
        /// </summary>
        private static SceneTransManager instance;

        public BaseSceneManager currentSceneManager;

        public static SceneTransManager Instance
        {
            get
            {
                return instance;
            }
        }

        void Awake()
        {
            instance = this;

            if (SceneTransitionPrefab != null)
            {
                GameObject go = GameObject.Instantiate(SceneTransitionPrefab);
                go.transform.SetParent(this.transform, false);
                transition = go.GetComponent<SceneTransition>();
                transition.OnAnimeCompleted = OnAnimeCompleted;
                transition.LoadScene = LoadScene;
            }
        }

        // Use this for initialization
        void Start()
        {
            panel.gameObject.SetActive(false);
            if (transition != null)
            {
                transition.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Without a transition prefab this only updates the scene fields and loads nothing. With
        /// one, it shows the panel and the transition and starts the fade-in. The target is kept in
        /// transToScene for LoadScene.
        /// </summary>
        public void TransTo (SceneType scene)
        {
            previousScene = currentScene;
            currentScene = scene;

            if (transition != null)
            {
                transition.gameObject.SetActive(true);
                panel.gameObject.SetActive(true);
                transToScene = scene;
                transition.PlayFadeInAnime();
            }
        }

        /// <summary>
        /// This loads synchronously with no animation, but it still moves currentScene into
        /// previousScene.
        /// </summary>
        public void SwitchTo(SceneType scene)
        {
            previousScene = currentScene;
            currentScene = scene;

            SceneManager.LoadScene(scene.ToString());
        }

        public SceneType GetCurrentScene ()
        {
            return currentScene;
        }

        public SceneType GetPreviousScene ()
        {
            return previousScene;
        }

        public void LoadScene()
        {
            StartCoroutine(_SwitchToScene(transToScene));
        }

        /// <summary>
        /// Keeps at least 0.2 s of real time between starting the load and the fade-out, even when
        /// timeScale is zero. A load that takes 0.05 s schedules the fade-out 0.15 s later; one
        /// that takes 0.5 s fades out at once.
        /// </summary>
        IEnumerator _SwitchToScene(SceneType sceneName)
        {
            float startTime = Time.realtimeSinceStartup;
            AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(sceneName.ToString());

            while (!asyncLoad.isDone)
            {
                yield return null;
            }

            yield return asyncLoad;

            float endTime = Time.realtimeSinceStartup;

            if(endTime - startTime < 0.2f)
            {
                Timer.Schedule(this, 0.2f - (endTime - startTime) , () =>
                {
                    transition.PlayFadeOutAnime();
                });
            }
            else
            {
                transition.PlayFadeOutAnime();
            }
        }

        public void OnAnimeCompleted()
        {
            panel.gameObject.SetActive(false);
            transition.gameObject.SetActive(false);
        }
    }
}
