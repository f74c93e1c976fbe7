/*
 * Static pass-throughs to Unity's Debug log: LogError writes an error entry, while Log and LogWS
 * both write ordinary entries.
 */
using UnityEngine;

namespace MyDebuger
{
    public static class Debuger
    {
        public static void Log(object message)
        {
            Debug.Log(message);
        }

        public static void LogError(string message)
        {
            Debug.LogError(message);
        }

        /// <summary>A developer's trace line.</summary>
        public static void LogWS(string message)
        {
            Debug.Log(message);
        }
    }
}
