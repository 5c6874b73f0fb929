/*
 * Keeps an eight-entry turntable table in one static dictionary, filled once by Dic on first use.
 * Both Lis and Tem call Dic before reading, so callers need no setup. Each entry ties an area slot
 * to its area type, its accumulate and target values, a language key and a probability value. Lis
 * matches keys by whole colon-separated segments, and Tem needs the exact joined key.
 */
using System.Collections.Generic;

public class ConfigTurntable
{
    protected static Dictionary<string, ConfigTurntable> msData = new Dictionary<string, ConfigTurntable>();
    protected static bool msIsInit = false;

    public string key;/// <summary>
/// id
/// </summary>
    public string soleID;/// <summary>
/// 格子索引
/// </summary>
    public int areaIndex;/// <summary>
/// 格子类型
/// </summary>
    public string areaType;/// <summary>
/// 累计值
/// </summary>
    public float accumulateValue;/// <summary>
/// 达到值
/// </summary>
    public float targetValue;/// <summary>
/// 对应的说明文案
/// </summary>
    public string languageKey;/// <summary>
/// 概率（读目标值概率策划也做啦）
/// </summary>
    public float probabilityValue;/// <summary>
/// 查询
/// </summary>
    public static List<ConfigTurntable> Lis(params object[] keys)
    {
        Dic();
        string tQueryStr = "";
        foreach (var tKey in keys)
        {
            // Lis("turntable") builds "turntable:" and returns all eight entries. Because a colon
            // is also appended to each stored key, Lis("turntable", 1) matches only "turntable:1"
            // and not a key such as "turntable:10".
            tQueryStr = tQueryStr + tKey.ToString() + ":";
        }

        var tList = new List<ConfigTurntable>();
        foreach (var tKeyValue in msData)
        {
            if ((tKeyValue.Key.ToString() + ":").StartsWith(tQueryStr))
            {
                tList.Add(tKeyValue.Value);
            }
        }

        return tList;
    }

    public static Dictionary<string, ConfigTurntable> Dic()
    {
        if(!msIsInit)
        {
            msIsInit = true;
            ConfigTurntable t = new ConfigTurntable();
            // In every entry key and soleID are equal, and areaIndex is the key's number minus
            // one. Here "turntable:1" has areaIndex 0 and "turntable:8" has areaIndex 7, so the
            // indexes cover 0 to 7 with no gaps.
            t.key = "turntable:1";
            t.soleID = "turntable:1";
            t.areaIndex = 0;
            // Entries 1 to 7 alternate between OutputUp (odd numbers) and ImmediateGet (even
            // numbers). Entry 8 is the only GetPool entry.
            t.areaType = "OutputUp";
            // accumulateValue is 10 in all eight entries. Only targetValue differs among entries
            // of the same type.
            t.accumulateValue = 10;
            t.targetValue = 30;
            t.languageKey = "turntableitem1";
            // The eight probability values are 12, 20, 18, 18, 10, 7, 5 and 10, and they add up to
            // exactly 100. Changing one without adjusting another changes that total.
            t.probabilityValue = 12;
            msData.Add(t.key, t);
            t = new ConfigTurntable();
            t.key = "turntable:2";
            t.soleID = "turntable:2";
            t.areaIndex = 1;
            t.areaType = "ImmediateGet";
            t.accumulateValue = 10;
            t.targetValue = 20;
            t.languageKey = "turntableitem2";
            t.probabilityValue = 20;
            msData.Add(t.key, t);
            t = new ConfigTurntable();
            t.key = "turntable:3";
            t.soleID = "turntable:3";
            t.areaIndex = 2;
            t.areaType = "OutputUp";
            t.accumulateValue = 10;
            t.targetValue = 60;
            t.languageKey = "turntableitem3";
            t.probabilityValue = 18;
            msData.Add(t.key, t);
            t = new ConfigTurntable();
            t.key = "turntable:4";
            t.soleID = "turntable:4";
            t.areaIndex = 3;
            t.areaType = "ImmediateGet";
            t.accumulateValue = 10;
            t.targetValue = 50;
            t.languageKey = "turntableitem4";
            t.probabilityValue = 18;
            msData.Add(t.key, t);
            t = new ConfigTurntable();
            t.key = "turntable:5";
            t.soleID = "turntable:5";
            t.areaIndex = 4;
            t.areaType = "OutputUp";
            t.accumulateValue = 10;
            t.targetValue = 90;
            t.languageKey = "turntableitem5";
            t.probabilityValue = 10;
            msData.Add(t.key, t);
            t = new ConfigTurntable();
            t.key = "turntable:6";
            t.soleID = "turntable:6";
            t.areaIndex = 5;
            t.areaType = "ImmediateGet";
            t.accumulateValue = 10;
            t.targetValue = 100;
            t.languageKey = "turntableitem6";
            t.probabilityValue = 7;
            msData.Add(t.key, t);
            t = new ConfigTurntable();
            t.key = "turntable:7";
            t.soleID = "turntable:7";
            t.areaIndex = 6;
            t.areaType = "OutputUp";
            t.accumulateValue = 10;
            t.targetValue = 180;
            t.languageKey = "turntableitem7";
            t.probabilityValue = 5;
            msData.Add(t.key, t);
            t = new ConfigTurntable();
            t.key = "turntable:8";
            t.soleID = "turntable:8";
            t.areaIndex = 7;
            t.areaType = "GetPool";
            t.accumulateValue = 10;
            // The GetPool entry is the only one with targetValue 0. The other entries range from
            // 20 (entry 2) to 180 (entry 7).
            t.targetValue = 0;
            t.languageKey = "turntableitem8";
            t.probabilityValue = 10;
            msData.Add(t.key, t);
        }
        return msData;
    }

    public static ConfigTurntable Tem(params object[] keys)
    {
        Dic();
        // Tem("turntable", 3) joins its segments to "turntable:3" and returns the third OutputUp
        // entry. A key that is not in the table returns null rather than throwing.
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
