/*
 * Sends an exception to Unity's error log via Debug.LogError.
 */
using System;
using UnityEngine;

namespace jalriNor.Devs
{
    public static class Logger
    {
        public static void E(Exception e)
        {
            Debug.LogError(e);
        }
    }
}
