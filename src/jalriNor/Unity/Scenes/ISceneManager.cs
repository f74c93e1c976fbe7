/*
 * Declares a scene loader that reports whether a load is running and loads a level asynchronously
 * with optional callbacks.
 */
using System;

namespace jalriNor.Unity.Scenes
{
    public interface ISceneManager
    {
        bool IsLoading();

        void LoadLevelAsync(string targetLevelName, string loadingLevelName = null, Action onStart = null, Action<float> onProgress = null, Action onFinish = null);
    }
}
