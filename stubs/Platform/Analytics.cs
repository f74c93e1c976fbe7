// Stand-in for the analytics service: each event is logged as "analytics: <event> k=v ...".
using UnityEngine;

public static class Analytics
{
    public static void Log(string evt, params string[] kv)
    {
        string s = "analytics: " + evt;
        for (int i = 0; i + 1 < kv.Length; i += 2)
        {
            s += " " + kv[i] + "=" + kv[i + 1];
        }
        Debug.Log(s);
    }
}
