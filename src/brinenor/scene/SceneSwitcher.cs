/*
 * Switches scenes behind a loading page while tracking one progress value from 0 to 1. EnterScene
 * maps a scene name to its loading helper and starts EnterC. EnterC shows the loading page, loads
 * an empty transit scene, unloads unused assets, loads the target scene, then runs the helper's
 * preload steps and its OnFinished. Update pushes progress to the loading page each frame while
 * isLoading is set, which lasts from DirtyClear until OnFinished. The three level-loading stages
 * share the first 90% of the bar, and preloading takes the last 10%.
 */
using UnityEngine;
using System.Collections;
using jalriNor.Unity;
using System;
using Song.Unity;
using Game;
using Song.Unity.UI;
using jalriNor.Cs;

namespace brinenor.scene
{
    class CfgSceneSwicher
    {
        public const string Transit = "_Empty";

        public const float LoadLevelFactor = 0.9f;

        public const float PreLoadFactor = 1f - LoadLevelFactor;
    }
    public class SceneName
    {
        public const string main = "playing";
    }
    public class SceneSwitcher : jalriNor.Unity.GlobalSingletonScript<SceneSwitcher>
    {
        public string currentScene = SceneName.main;

        private bool isLoading;
        
        void Update()
        {
            if (!isLoading)
                return;
            // The page is looked up again if DirtyClear did not leave one.
            if (pageLoading == null)
                pageLoading =  UIManager.Instance.GetPage<FixedLoadingPage>();
            //更新进度条
            pageLoading.UpdateProgress(progress);
        }

        
        FixedLoadingPage pageLoading;
        /// <summary>
        /// 当前进度
        /// </summary>
        public float progress;

        public void EnterScene(string sceneName)
        {
            GlobalData.Instance.isFromLaunch = true;
            Go(sceneName);
        }

        void Go(string sceneName)
        {
            isLoading = false;
            Time.timeScale = 1;//dirty 
            currentScene = sceneName;
            // Only SceneName.main is handled. Any other name just records currentScene and starts
            // nothing.
            switch (sceneName)
            {
                case SceneName.main:
                    StartCoroutine(EnterC(sceneName,MainLoadingHelper.Instance));
                break;
            }
           
        }

        IEnumerator EnterC<T>(string sceneName, BaseLoadingHelper<T> loadingHelper) where T : jalriNor.Unity.SingletonScript<T>
        {
            DirtyClear();

            //为各阶段分配进度
            float transitPer = 0.20f;
            float releasePer = 0.20f;
            // With 0.2 and 0.2, the target scene gets 0.6, so the three stages end at 0.18, 0.36
            // and 0.9 of the bar.
            float scenePer = 1.0f - transitPer - releasePer;

            //进度条切换
            //并读取一个空场景来切换背景
            var loadingOperation = Application.LoadLevelAsync(CfgSceneSwicher.Transit);
            while (!loadingOperation.isDone)
            {
                progress = CfgSceneSwicher.LoadLevelFactor * loadingOperation.progress * transitPer;
                yield return null;
            }


            //释放可释放资源
            var releaseOperation = Resources.UnloadUnusedAssets();
            while (!releaseOperation.isDone)
            {
                progress = CfgSceneSwicher.LoadLevelFactor * (transitPer + releaseOperation.progress * releasePer);
                yield return null;
            }

            //读取目标场景
            var asyncOperation = Application.LoadLevelAsync(sceneName);
            while (!asyncOperation.isDone)
            {
                // Example: a target scene at 0.5 gives 0.9 × (0.4 + 0.3) = 0.63.
                progress = CfgSceneSwicher.LoadLevelFactor * (transitPer + releasePer + asyncOperation.progress * scenePer);
                yield return null;
            }

            IEnumerator ie = PreLoad(loadingHelper);

            //等待预加载完成
            if (ie != null)
            {
                while (ie.MoveNext())
                {
                    yield return ie.Current;
                }
            }

            OnFinished(loadingHelper.OnFinished, sceneName);
        }
        /// <summary>
        /// 预加载
        /// </summary>
        IEnumerator PreLoad<T>(BaseLoadingHelper<T> loadingHelper) where T : jalriNor.Unity.SingletonScript<T>
        {
            IEnumerator customPreLoad = loadingHelper.PreLoad();
            while (customPreLoad.MoveNext())
            {
                // Maps the helper's own progress into the last 10% of the bar, so a helper at 0.5
                // gives 0.95.
                progress = CfgSceneSwicher.LoadLevelFactor + CfgSceneSwicher.PreLoadFactor * loadingHelper.Progress;
                yield return customPreLoad.Current;
            }
            
            // Adds half a second of scaled-time waiting after preloading ends, before OnFinished
            // runs.
            for (int i = 0; i < 5; ++i)
            {
				yield return new WaitForSeconds(0.1f);
			}
        }

        void OnFinished(Action onFinished, string sceneName)
        {
            // Clearing isLoading stops Update from pushing further progress to the loading page.
            isLoading = false;
            if (onFinished != null)
            {
                onFinished();
            }
            currentScene = sceneName;
			jalriNor.Devs.Logger.D("onfinished");
        }

        void DirtyClear()
        {
            UIManager.Instance.CloseAll();
            //设置loading页面
            pageLoading =  UIManager.Instance.Show<FixedLoadingPage>("PageLoading");
            progress = 0;
            isLoading = true;
        }
    }
}
