// Stand-in for the platform SDK (ads, billing, share, photo picker, server time, rate, more games).
using System;
using UnityEngine;
using jalriNor.Unity;

/// <summary>
/// Calls log what they were asked. Server time answers at once with this machine's clock; a
/// purchase answers unpaid; a photo pick waits for the host's AnswerPhoto. No ad ever shows.
/// </summary>
public static class DoodlePlatform
{
    private static bool picking;

    private static void Log(string s)
    {
        Debug.Log("platform: " + s);
    }

    public static void GetTime()
    {
        long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        Log("GetTime " + now);
        UnityHandler h = UnityHandler.Instance;
        if (h && h.onGetServerTime != null)
        {
            h.onGetServerTime(now);
        }
    }

    /// <summary>
    /// Never pays: onPurchaseSuccess is not raised.
    /// </summary>
    public static void Purchase(int code)
    {
        Log("Purchase " + code + " unpaid");
    }

    public static void PickPhoto()
    {
        picking = true;
        Log("PickPhoto");
    }

    /// <summary>
    /// The host's "photo PATH": answers a pending pick through onPickPhoto. False when no pick
    /// is pending.
    /// </summary>
    public static bool AnswerPhoto(string path)
    {
        UnityHandler h = UnityHandler.Instance;
        if (!picking || !h)
        {
            return false;
        }
        picking = false;
        Log("PickPhoto " + path);
        if (h.onPickPhoto != null)
        {
            h.onPickPhoto(path);
        }
        return true;
    }

    public static void ShowAds() { Log("ShowAds"); }
    public static void HideAds() { Log("HideAds"); }
    public static void ShowExitAds() { Log("ShowExitAds"); }
    public static void HideExitAds() { Log("HideExitAds"); }
    public static void ShowFeatureviewRect(int pos) { Log("ShowFeatureviewRect " + pos); }
    public static void HideFeatureview() { Log("HideFeatureview"); }
    public static void MoreGames() { Log("MoreGames"); }
    public static void Rate(string storeId) { Log("Rate " + storeId); }
    public static void SharePhoto(string png, string text) { Log("SharePhoto " + png + " " + text); }
    public static bool IsFullScreenSmallIsShowing() { return false; }
    public static bool IsFullScreenSmallIsReady() { return false; }
}
