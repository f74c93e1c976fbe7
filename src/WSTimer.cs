using System;
using UnityEngine;

/// <summary>
/// Game time in DateTime ticks (100 ns) of local time.
/// </summary>
public static class WSTimer
{
    private static long platTime;
    private static float platAt;

    /// <summary>
    /// Local time in ticks that the platform's server sent at login; 0 until it arrives.
    /// </summary>
    public static long loginPlatTime
    {
        get { return platTime; }
        set { platTime = value; platAt = Time.realtimeSinceStartup; }
    }

    /// <summary>
    /// The server time plus the real time since it arrived, or the local clock before that.
    /// </summary>
    public static long CurrentTimeTicks()
    {
        if (platTime <= 0)
        {
            return DateTime.Now.Ticks;
        }
        return platTime + (long)((Time.realtimeSinceStartup - platAt) * 10000000L);
    }

    /// <summary>
    /// Ticks stored as text; "" (or text that is not a number) gives 0.
    /// </summary>
    public static long GetTimeFromStr(string str)
    {
        long ticks;
        long.TryParse(str, out ticks);
        return ticks;
    }

    /// <summary>
    /// Whether the ticks fall on the same calendar day as the login time.
    /// </summary>
    public static bool IsPlatToday(long ticks)
    {
        return new DateTime(ticks).Date == new DateTime(platTime).Date;
    }

    /// <summary>
    /// Seconds as "mm:ss" (parts 2) or "hh:mm:ss" (parts 3); 3725 gives "01:02:05".
    /// </summary>
    public static string TickFormat(long sec, int parts)
    {
        sec = Math.Max(sec, 0);
        string s = (sec / 60 % 60).ToString("00") + ":" + (sec % 60).ToString("00");
        return parts == 2 ? (sec / 60).ToString("00") + ":" + (sec % 60).ToString("00") : (sec / 3600).ToString("00") + ":" + s;
    }
}
