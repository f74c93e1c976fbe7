using UnityEngine;

namespace jalriNor.Unity
{
    /// <summary>
    /// MonoBehaviour singleton. Instance is the first live object of type T, or null; it is never
    /// created here. Objects with dontDestroyOnLoad set survive scene loads.
    /// </summary>
    public class SingletonScript<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T instance;

        public bool dontDestroyOnLoad;

        public static T Instance
        {
            get
            {
                if (!instance)
                    instance = FindObjectOfType(typeof(T)) as T;
                return instance;
            }
        }

        public virtual void Awake()
        {
            if (!instance)
                instance = this as T;
            if (dontDestroyOnLoad)
                DontDestroyOnLoad(gameObject);
        }
    }
}
