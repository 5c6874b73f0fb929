/*
 * Keeps a fixed table of red-dot entries in one static dictionary with keys such as "system:1".
 * Dic fills the table the first time it runs, and both lookups call it first, so no setup call is
 * needed. Tem returns one entry by exact key, and Lis returns every entry whose key starts with
 * the given segments.
 */
using System.Collections.Generic;

public class ConfigRedDotSystem
{
    protected static Dictionary<string, ConfigRedDotSystem> msData = new Dictionary<string, ConfigRedDotSystem>();
    /// <summary>
    /// Set to true before the three entries are added, so later calls to Dic skip the fill and
    /// return the same dictionary instance that callers already hold.
    /// </summary>
    protected static bool msIsInit = false;

    public string key;/// <summary>
/// 唯一ID
/// </summary>
    public string soleID;/// <summary>
/// 系统类型
/// </summary>
    public string systemType;/// <summary>
/// 当前红点要预制
/// </summary>
    public string targetValue;/// <summary>
/// 查询
/// </summary>
    public static List<ConfigRedDotSystem> Lis(params object[] keys)
    {
        Dic();
        // Each segment gets a trailing colon, and the entry key gets one too before the
        // comparison, so segments must match whole. Lis("system", 1) builds "system:1:", which
        // matches "system:1:" but would not match "system:10:". With no arguments the query is
        // empty and every entry is returned.
        string tQueryStr = "";
        foreach (var tKey in keys)
        {
            tQueryStr = tQueryStr + tKey.ToString() + ":";
        }

        var tList = new List<ConfigRedDotSystem>();
        foreach (var tKeyValue in msData)
        {
            if ((tKeyValue.Key.ToString() + ":").StartsWith(tQueryStr))
            {
                tList.Add(tKeyValue.Value);
            }
        }

        return tList;
    }

    public static Dictionary<string, ConfigRedDotSystem> Dic()
    {
        if(!msIsInit)
        {
            msIsInit = true;
            ConfigRedDotSystem t = new ConfigRedDotSystem();
            t.key = "system:1";
            t.soleID = "system:1";
            t.systemType = "ChapterUnlock";
            t.targetValue = "Down/_UIGame/_Tsfm_Top/_Tsfm_TopLeft/_Btn_WitchScene/_Img_Red_WitchScene";
            msData.Add(t.key, t);
            t = new ConfigRedDotSystem();
            t.key = "system:2";
            t.soleID = "system:2";
            t.systemType = "Achievement";
            t.targetValue = "Down/_UIGame/_Tsfm_Top/_Tsfm_TopLeft/_Btn_Achievement/_Img_Red_Achievement";
            msData.Add(t.key, t);
            t = new ConfigRedDotSystem();
            t.key = "system:3";
            t.soleID = "system:3";
            t.systemType = "ChapterItemLevelUp";
            t.targetValue = "Down/_UIGame/_Tsfm_Down/DownRight/_Tsfm_OtherLevelUpPop/_Img_Red_OtherLevelUpPop";
            msData.Add(t.key, t);
        }
        return msData;
    }

    public static ConfigRedDotSystem Tem(params object[] keys)
    {
        Dic();
        // Segments are joined with colons, so Tem("system", 2) and Tem("system:2") both find the
        // Achievement entry. An unknown key returns null, and a call with no arguments throws
        // IndexOutOfRangeException at keys[0].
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
