using System.Collections;
using System.IO;
using UnityEngine;

namespace jalriNor.Unity
{
    /// <summary>
    /// Loads cached thumbnails (persistentDataPath/ImageCache/) into UITextures without blocking.
    /// </summary>
    public class AsyncImageDownload : SingletonScript<AsyncImageDownload>
    {
        private static string CachePath
        {
            get { return Application.persistentDataPath + "/ImageCache/"; }
        }

        /// <summary>
        /// Leaves the texture as it is when the file is absent.
        /// </summary>
        public void SetAsyncImage(string file, UITexture texture)
        {
            Directory.CreateDirectory(CachePath);
            if (File.Exists(CachePath + file))
                StartCoroutine(LoadC(CachePath + file, texture));
        }

        private IEnumerator LoadC(string path, UITexture texture)
        {
            WWW www = new WWW("file://" + path);
            while (!www.isDone)
                yield return null;
            if (texture)
                texture.mainTexture = www.texture;
        }
    }
}
