using UnityEngine;

namespace jalriNor.Legion.Routers.Common
{
    public static class ResourcesProvider
    {
        /// <summary>
        /// Loads the prefab at path and returns a new copy of it.
        /// </summary>
        public static T Instantiate<T>(string path) where T : Object
        {
            return Object.Instantiate(Resources.Load(path)) as T;
        }
    }
}
