/*
 * Tracks scene switches and per-scene parameters. LoadLevelAsync runs coroutines on the Handler
 * singleton script, optionally passing through a loading scene before the target, and reports
 * progress through callbacks while isLoading stays true.
 */
using UnityEngine;
using jalriNor.Cs;
using jalriNor.Devs;
using System.Collections;
using System;
using System.Collections.Generic;

namespace jalriNor.Unity.Scenes
{
    /// <summary>
    /// 场景的切换管理类，由于场景切换场景加载会是一个比较耗时的操作，所以出现了这个管理类。
    /// 专门用来给予设计者控制场景的切换，从而根据不同的需求设计各种过渡动画。
    /// 加载逻辑：假设A场景切换到B场景，我们先加载LevelName，之后再加载targetLevelName显示角色。
    ///         当然，你也可以只加载目标场景。
    /// </summary>
    public class SceneManager : Singleton<SceneManager>, ISceneManager
    {
        private bool isLoading;
        private string targetSceneName;
        private Dictionary<string, ISceneParam> sceneParams = new Dictionary<string, ISceneParam>();

		/// <summary>
		/// Returns null when no parameter was stored for the name; SetSceneParam replaces any
		/// earlier one.
		/// </summary>
		public ISceneParam GetSceneParam(string sceneName)
		{
			ISceneParam res = null;
			sceneParams.TryGetValue(sceneName,out res);
			return res;
		}

		public void SetSceneParam(string sceneName, ISceneParam sceneParam)
		{
			sceneParams [sceneName] = sceneParam;
		}

        public int GetCurrentSceneId()
        {
            return Application.loadedLevel;
        }

        public string GetCurrentSceneName()
        {
            return Application.loadedLevelName;
        }

        public string GetTargetSceneName()
        {
            return targetSceneName;
        }

        public bool IsLoading()
        {
            return isLoading;
        }

        public void LoadLevelAsync(string targetLevelName, string loadingLevelName = null, Action onStart = null, Action<float> onProgress = null, Action onFinish = null)
        {
            // Recorded at once, so GetTargetSceneName names the final scene even while the loading
            // scene is still coming in.
            this.targetSceneName = targetLevelName;
            if (string.IsNullOrEmpty(loadingLevelName))
            {
                SingletonScript<Handler>.Instance.StartCoroutine(LoadLevelAsyncC(targetLevelName, onStart, onProgress, onFinish));
            }
            else
            {
                // With a loading scene, that scene loads first without callbacks and its finish
                // starts the target load, so onStart, onProgress and onFinish only fire for the
                // target.
                SingletonScript<Handler>.Instance.StartCoroutine(LoadLevelAsyncC(loadingLevelName, null, null, () =>
                    {
                        SingletonScript<Handler>.Instance.StartCoroutine(LoadLevelAsyncC(targetLevelName, onStart, onProgress, onFinish));
                    }));
            }
        }

        private IEnumerator LoadLevelAsyncC(string targetLevelName, Action onStart = null, Action<float> onProgress = null, Action onFinish = null)
        {
            // Set before the first yield, so IsLoading is already true when LoadLevelAsync
            // returns.
            this.isLoading = true;
            // Callback exceptions are logged and swallowed, so a failing callback never stops the
            // load.
            try
            {
                if (onStart != null)
                {
                    onStart();
                }
            }
            catch (Exception e)
            {
                Logger.E(e);
            }
            // Waits one frame after onStart before requesting the scene.
            yield return null;
            AsyncOperation async = Application.LoadLevelAsync(targetLevelName);
            // Polls each frame until the operation reports done and Unity no longer reports a
            // level loading; onProgress receives async.progress each frame.
            while (!async.isDone || Application.isLoadingLevel) 
            {
                try
                {
                    if (onProgress != null)
                    {
                        onProgress(async.progress);
                    }
                }
                catch (Exception e)
                {
                    Logger.E(e);
                }
                yield return 0;
            }
            // Reset before onFinish, so a load that onFinish starts keeps it set.
            this.isLoading = false;
            try
            {
                if (onFinish != null)
                {
                    onFinish();
                }
            }
            catch (Exception e)
            {
                Logger.E(e);
            }
        }
    }
}
