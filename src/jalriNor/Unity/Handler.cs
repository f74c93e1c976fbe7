using System;
using System.Collections;
using UnityEngine;

namespace jalriNor.Unity
{
    /// <summary>
    /// Hosts coroutines that must outlive a scene.
    /// </summary>
    public class Handler : SingletonScript<Handler>
    {
        /// <summary>
        /// Runs a after sec seconds: of real time when realTime (it works while paused), else of
        /// game time.
        /// </summary>
        public void HandleDelay(Action a, float sec, bool realTime = true)
        {
            StartCoroutine(DelayC(a, sec, realTime));
        }

        private IEnumerator DelayC(Action a, float sec, bool realTime)
        {
            if (realTime)
            {
                float end = Time.realtimeSinceStartup + sec;
                while (Time.realtimeSinceStartup < end)
                    yield return null;
            }
            else
            {
                yield return new WaitForSeconds(sec);
            }
            a();
        }
    }
}
