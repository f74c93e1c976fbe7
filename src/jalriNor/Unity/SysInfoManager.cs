using UnityEngine;

namespace jalriNor.Unity
{
    /// <summary>
    /// Device tier from memory and cores, and the build flavour.
    /// </summary>
    public static class SysInfoManager
    {
        public static bool IsSysLevelHigh
        {
            get { return SystemInfo.systemMemorySize >= 1500 && SystemInfo.processorCount >= 2; }
        }

        public static bool IsSysLevelMid
        {
            get { return !IsSysLevelHigh && IsSysLevelHighOrMid; }
        }

        public static bool IsSysLevelHighOrMid
        {
            get { return SystemInfo.systemMemorySize >= 700; }
        }

        /// <summary>The TorteNia flavour (also called XiaoY).</summary>
        public static bool IsTorteNia()
        {
            return SystemInfo.deviceModel == "TorteNia";
        }

        public static bool IsXiaoY()
        {
            return IsTorteNia();
        }
    }
}
