// Stand-in for the maker's SDK analytics and reporter (MagicTavernHelper, RenveVanHelper, AppsFlyerEventHelper, ActiveReporterCompent): events are kept in public lists; nothing leaves the machine.
using System.Collections.Generic;

public class MagicTavernHelper
{
    private static MagicTavernHelper instance;
    public static MagicTavernHelper inst
    {
        get { return instance ?? (instance = new MagicTavernHelper()); }
    }

    public static readonly List<string> Events = new List<string>();

    public void Init(string appID, string secret) { }

    public void MT_OnApplicationPause(bool pause)
    {
        Events.Add("pause:" + pause);
    }
}

public class RenveVanHelper
{
    public enum ADS_FAILED { None, NetworkNotReachable, NotReady, UserCancel }

    private static RenveVanHelper instance;
    public static RenveVanHelper inst
    {
        get { return instance ?? (instance = new RenveVanHelper()); }
    }

    /// <summary>Each event as "name:param,param,...".</summary>
    public static readonly List<string> Events = new List<string>();

    public void Track(string eventName, params object[] param)
    {
        Events.Add(eventName + ":" + string.Join(",", param ?? new object[0]));
    }

    public void TrackADS(int state, int adsType, ADS_FAILED failed)
    {
        Events.Add("ads:" + state + "," + adsType + "," + failed);
    }

    public void MT_OnApplicationPause(bool pause)
    {
        Events.Add("pause:" + pause);
    }
}

public static class AppsFlyerEventHelper
{
    public static readonly List<string> Events = new List<string>();

    public static void Init(string devKey, string appID) { }

    public static void TrackEvent(string eventName)
    {
        Events.Add(eventName);
    }
}

/// <summary>The in-game log reporter; here a kept object "Reporter", active while it is shown.</summary>
public class ActiveReporterCompent
{
    private static ActiveReporterCompent instance;
    public static ActiveReporterCompent inst
    {
        get { return instance ?? (instance = new ActiveReporterCompent()); }
    }

    private UnityEngine.GameObject reporter;

    public void Active(bool active)
    {
        if (active && !reporter)
        {
            reporter = new UnityEngine.GameObject("Reporter");
            UnityEngine.Object.DontDestroyOnLoad(reporter);
        }
        if (reporter)
        {
            reporter.SetActive(active);
        }
    }
}
