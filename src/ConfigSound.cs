/*
 * Keeps a fixed sound table in one static dictionary, filled once by Dic on first use, with keys
 * such as "Common:button". Lis and Tem both call Dic before reading. Lis returns entries by
 * whole-segment key prefix, and Tem returns one entry by exact colon-joined key or null.
 */
using System.Collections.Generic;

public class ConfigSound
{
    protected static Dictionary<string, ConfigSound> msData = new Dictionary<string, ConfigSound>();
    protected static bool msIsInit = false;

    public string key;/// <summary>
/// 互斥
/// </summary>
    public string MutexSoundID;/// <summary>
/// 互斥并ID停止
/// </summary>
    public string MutexAndStopSoundID;/// <summary>
/// 音乐Key
/// </summary>
    public string Name;/// <summary>
/// 延时播放
/// </summary>
    public float Delay;/// <summary>
/// 是否循环
/// </summary>
    public bool IsLoop;/// <summary>
/// 音量
/// </summary>
    public float Volume;/// <summary>
/// 查询
/// </summary>
    public static List<ConfigSound> Lis(params object[] keys)
    {
        Dic();
        string tQueryStr = "";
        foreach (var tKey in keys)
        {
            // The query gets a trailing colon after each segment, so Lis("Common") becomes
            // "Common:" and returns all three entries. A call with no arguments also returns all
            // of them.
            tQueryStr = tQueryStr + tKey.ToString() + ":";
        }

        var tList = new List<ConfigSound>();
        foreach (var tKeyValue in msData)
        {
            if ((tKeyValue.Key.ToString() + ":").StartsWith(tQueryStr))
            {
                tList.Add(tKeyValue.Value);
            }
        }

        return tList;
    }

    public static Dictionary<string, ConfigSound> Dic()
    {
        if(!msIsInit)
        {
            msIsInit = true;
            ConfigSound t = new ConfigSound();
            t.key = "Common:button";
            t.MutexSoundID = "";
            t.MutexAndStopSoundID = "";
            t.Name = "button";
            t.Delay = 0;
            t.IsLoop = false;
            t.Volume = 1;
            msData.Add(t.key, t);
            t = new ConfigSound();
            t.key = "Common:bg";
            t.MutexSoundID = "";
            t.MutexAndStopSoundID = "";
            t.Name = "bg";
            t.Delay = 0;
            // bg is the only entry with IsLoop set to true. The other two do not loop.
            t.IsLoop = true;
            t.Volume = 1;
            msData.Add(t.key, t);
            t = new ConfigSound();
            t.key = "Common:getCoin";
            // getCoin names its own key in MutexSoundID. The other two entries set both mutex
            // fields to empty strings.
            t.MutexSoundID = "Common:getCoin";
            t.MutexAndStopSoundID = "";
            t.Name = "getCoin";
            t.Delay = 0;
            t.IsLoop = false;
            // getCoin is the only entry below full volume: 0.7 against 1 for button and bg.
            t.Volume = 0.7f;
            msData.Add(t.key, t);
        }
        return msData;
    }

    public static ConfigSound Tem(params object[] keys)
    {
        Dic();
        // Tem("Common", "bg") joins its segments to "Common:bg". At least one argument is
        // required, because keys[0] is read without a length check.
        System.Text.StringBuilder tTmpKey = new System.Text.StringBuilder(keys[0].ToString());
        if (keys.Length > 1)
        {
            for (int i = 1; i < keys.Length; i++)
            {
                tTmpKey.Append(":").Append(keys[i].ToString());
            }
        }

        if (msData.TryGetValue(tTmpKey.ToString(), out var tRet))
        {
            return tRet;
        }

        return null;
    }
}
