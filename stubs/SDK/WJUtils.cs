// Stand-in for the maker's SDK utilities (WJUtils): rewarded videos that always play through, local notifications kept in a list, files under the app's folders; native calls are recorded or do nothing.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class WJUtils
{
    /// <summary>The pending local notification texts.</summary>
    public static readonly List<string> LocalNotifications = new List<string>();

    /// <summary>The native actions asked for, as "id:param".</summary>
    public static readonly List<string> Actions = new List<string>();

    public static event Action<string, int> OnGetFreeRewardVideoStart;
    public static event Action<string, int> OnGetFreeRewardVideoClose;
    public static event Action<int> onAdsClick;

    private static readonly HashSet<string> unlockedVideos = new HashSet<string>();

    public static void Start(string appKey, string secret, bool debug) { }

    public static void SetTorvilorNativeAndroidVersion(int version) { }

    public static void ClearAllLocalNotifications()
    {
        LocalNotifications.Clear();
    }

    public static void AddCommonLocalNotifications(string nextDay, string thirdDay, string fourthDay)
    {
        LocalNotifications.Add(nextDay);
        LocalNotifications.Add(thirdDay);
        LocalNotifications.Add(fourthDay);
    }

    #region Rewarded video

    public static bool IsGetFreeRewardVideoReady(bool isInterstitial, string getFreeLockKey)
    {
        return true;
    }

    /// <summary>The video starts at once and closes, watched to the end, one frame later.</summary>
    public static void PlayGetFreeRewardVideo(string getFreeLockKey, bool rewarded)
    {
        if (OnGetFreeRewardVideoStart != null) OnGetFreeRewardVideoStart(getFreeLockKey, 1);

        Action close = null;
        close = () =>
        {
            EnginePlayer.OnFrame -= close;
            unlockedVideos.Add(getFreeLockKey);
            if (OnGetFreeRewardVideoClose != null) OnGetFreeRewardVideoClose(getFreeLockKey, 1);
        };
        EnginePlayer.OnFrame += close;
    }

    /// <summary>True for a video that was played through.</summary>
    public static bool IsGetFreeUnlocked(string getFreeLockKey)
    {
        return unlockedVideos.Contains(getFreeLockKey);
    }

    #endregion

    public static void PlayUIImpactFeedback(int style) { }

    /// <summary>The "caches/" folder under Application.persistentDataPath, ending with a separator.</summary>
    public static string GetCachesFolderPath()
    {
        return Path.Combine(Application.persistentDataPath, "caches") + Path.DirectorySeparatorChar;
    }

    /// <summary>The text of the file under Application.streamingAssetsPath, or null when there is none.</summary>
    public static string ReadStreamingAssetsFileAllText(string relativePath)
    {
        string path = Path.Combine(Application.streamingAssetsPath, relativePath);
        return File.Exists(path) ? File.ReadAllText(path) : null;
    }

    public static void SharePhoto(string imagePath, string text)
    {
        Actions.Add("SharePhoto:" + imagePath + ":" + text);
    }

    public static void CallAction_Void(int actionID, string param)
    {
        Actions.Add(actionID + ":" + param);
    }

    public static bool IsAdsVisible()
    {
        return false;
    }

    public static void HideAds() { }

    public static void RemoveAds() { }

    public static bool IsIPhone()
    {
        return false;
    }
}
