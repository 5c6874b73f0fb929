/*
 * Holds a fixed table of twelve device records keyed "device:X.Y", with X from 1 to 3 and Y from 1
 * to 4, built in code on the first call to any static accessor. Lis and Tem call Dic first, which
 * fills the shared msData once. Lis returns the records whose colon-separated key starts with the
 * given segments. Tem returns the one record whose key equals the arguments joined by ":". The
 * ConfigLevel-prefixed fields are kept as text and not resolved here.
 */
using System;
using System.Collections.Generic;
using System.Text;

public class ConfigCharges
{
    /// <summary>
    /// Shared table returned directly by Dic; changes made through that reference are seen by later
    /// Lis and Tem calls.
    /// </summary>
    protected static Dictionary<string,ConfigCharges> msData = new Dictionary<string,ConfigCharges>();
    /// <summary>
    /// True once Dic has started filling msData; later calls return at once.
    /// </summary>
    protected static bool msIsInit = false;

    /// <summary>
    /// Exact lookup key; soleID repeats it in every record.
    /// </summary>
    public string key;
    public string soleID;
    /// <summary>
    /// Follows the key's X.Y part as "anim_X.Y"; defaultModelName likewise is "device_X.Ya".
    /// </summary>
    public string animationName;
    /// <summary>
    /// 2 in all twelve records.
    /// </summary>
    public int intensifyLevelMax;
    /// <summary>
    /// This field and intensifyOtherValue hold "ConfigLevel:..." names with X_Y suffixes; this
    /// class stores them as plain strings.
    /// </summary>
    public string modelName;
    public string intensifyOtherValue;
    public string defaultModelName;

    /// <summary>
    /// Builds a prefix from each argument followed by ":" and returns every record whose key plus
    /// ":" starts with it. Only ":" separates segments, so Lis("device") returns all twelve records
    /// and Lis("device", "1.2") returns just "device:1.2". Lis("device", 1) builds "device:1:" and
    /// returns none, because "device:1.1:" does not start with it.
    /// </summary>
    public static List<ConfigCharges> Lis(params object[] keys)
    {
        Dic();
        string endWith = "";
        foreach(var k in keys)
            endWith += k.ToString() + ":";
        
        List<ConfigCharges> result = new List<ConfigCharges>();
        foreach(var item in msData)
        {
            // Appending ":" to the key lets a prefix that ends in ":" match a full key such as
            // "device:1.2".
            if((item.Key.ToString() + ":").StartsWith(endWith)){
                result.Add(item.Value);
            }
        }
        return result;
    }

    /// <summary>
    /// Adds the twelve records, from device:1.1 to device:3.4, on the first call and returns the
    /// same dictionary on later calls. Add throws on a repeated key, so the keys must stay unique.
    /// </summary>
    public static Dictionary<string,ConfigCharges> Dic()
    {
        if(msIsInit){
            return msData;
        }
        msIsInit = true;
        ConfigCharges item0 = new ConfigCharges();
        item0.key = @"device:1.1";
        item0.soleID = @"device:1.1";
        item0.animationName = @"anim_1.1";
        item0.intensifyLevelMax = 2;
        item0.modelName = @"ConfigLevel:deviceModelNameItem1_1";
        item0.intensifyOtherValue = @"ConfigLevel:deviceintensifyOtherValueItem1_1";
        item0.defaultModelName = @"device_1.1a";
        msData.Add(item0.key, item0);
        ConfigCharges item1 = new ConfigCharges();
        item1.key = @"device:1.2";
        item1.soleID = @"device:1.2";
        item1.animationName = @"anim_1.2";
        item1.intensifyLevelMax = 2;
        item1.modelName = @"ConfigLevel:deviceModelNameItem1_2";
        item1.intensifyOtherValue = @"ConfigLevel:deviceintensifyOtherValueItem1_2";
        item1.defaultModelName = @"device_1.2a";
        msData.Add(item1.key, item1);
        ConfigCharges item2 = new ConfigCharges();
        item2.key = @"device:1.3";
        item2.soleID = @"device:1.3";
        item2.animationName = @"anim_1.3";
        item2.intensifyLevelMax = 2;
        item2.modelName = @"ConfigLevel:deviceModelNameItem1_3";
        item2.intensifyOtherValue = @"ConfigLevel:deviceintensifyOtherValueItem1_3";
        item2.defaultModelName = @"device_1.3a";
        msData.Add(item2.key, item2);
        ConfigCharges item3 = new ConfigCharges();
        item3.key = @"device:1.4";
        item3.soleID = @"device:1.4";
        item3.animationName = @"anim_1.4";
        item3.intensifyLevelMax = 2;
        item3.modelName = @"ConfigLevel:deviceModelNameItem1_4";
        item3.intensifyOtherValue = @"ConfigLevel:deviceintensifyOtherValueItem1_4";
        item3.defaultModelName = @"device_1.4a";
        msData.Add(item3.key, item3);
        ConfigCharges item4 = new ConfigCharges();
        item4.key = @"device:2.1";
        item4.soleID = @"device:2.1";
        item4.animationName = @"anim_2.1";
        item4.intensifyLevelMax = 2;
        item4.modelName = @"ConfigLevel:deviceModelNameItem2_1";
        item4.intensifyOtherValue = @"ConfigLevel:deviceintensifyOtherValueItem2_1";
        item4.defaultModelName = @"device_2.1a";
        msData.Add(item4.key, item4);
        ConfigCharges item5 = new ConfigCharges();
        item5.key = @"device:2.2";
        item5.soleID = @"device:2.2";
        item5.animationName = @"anim_2.2";
        item5.intensifyLevelMax = 2;
        item5.modelName = @"ConfigLevel:deviceModelNameItem2_2";
        item5.intensifyOtherValue = @"ConfigLevel:deviceintensifyOtherValueItem2_2";
        item5.defaultModelName = @"device_2.2a";
        msData.Add(item5.key, item5);
        ConfigCharges item6 = new ConfigCharges();
        item6.key = @"device:2.3";
        item6.soleID = @"device:2.3";
        item6.animationName = @"anim_2.3";
        item6.intensifyLevelMax = 2;
        item6.modelName = @"ConfigLevel:deviceModelNameItem2_3";
        item6.intensifyOtherValue = @"ConfigLevel:deviceintensifyOtherValueItem2_3";
        item6.defaultModelName = @"device_2.3a";
        msData.Add(item6.key, item6);
        ConfigCharges item7 = new ConfigCharges();
        item7.key = @"device:2.4";
        item7.soleID = @"device:2.4";
        item7.animationName = @"anim_2.4";
        item7.intensifyLevelMax = 2;
        item7.modelName = @"ConfigLevel:deviceModelNameItem2_4";
        item7.intensifyOtherValue = @"ConfigLevel:deviceintensifyOtherValueItem2_4";
        item7.defaultModelName = @"device_2.4a";
        msData.Add(item7.key, item7);
        ConfigCharges item8 = new ConfigCharges();
        item8.key = @"device:3.1";
        item8.soleID = @"device:3.1";
        item8.animationName = @"anim_3.1";
        item8.intensifyLevelMax = 2;
        item8.modelName = @"ConfigLevel:deviceModelNameItem3_1";
        item8.intensifyOtherValue = @"ConfigLevel:deviceintensifyOtherValueItem3_1";
        item8.defaultModelName = @"device_3.1a";
        msData.Add(item8.key, item8);
        ConfigCharges item9 = new ConfigCharges();
        item9.key = @"device:3.2";
        item9.soleID = @"device:3.2";
        item9.animationName = @"anim_3.2";
        item9.intensifyLevelMax = 2;
        item9.modelName = @"ConfigLevel:deviceModelNameItem3_2";
        item9.intensifyOtherValue = @"ConfigLevel:deviceintensifyOtherValueItem3_2";
        item9.defaultModelName = @"device_3.2a";
        msData.Add(item9.key, item9);
        ConfigCharges item10 = new ConfigCharges();
        item10.key = @"device:3.3";
        item10.soleID = @"device:3.3";
        item10.animationName = @"anim_3.3";
        item10.intensifyLevelMax = 2;
        item10.modelName = @"ConfigLevel:deviceModelNameItem3_3";
        item10.intensifyOtherValue = @"ConfigLevel:deviceintensifyOtherValueItem3_3";
        item10.defaultModelName = @"device_3.3a";
        msData.Add(item10.key, item10);
        ConfigCharges item11 = new ConfigCharges();
        item11.key = @"device:3.4";
        item11.soleID = @"device:3.4";
        item11.animationName = @"anim_3.4";
        item11.intensifyLevelMax = 2;
        item11.modelName = @"ConfigLevel:deviceModelNameItem3_4";
        item11.intensifyOtherValue = @"ConfigLevel:deviceintensifyOtherValueItem3_4";
        item11.defaultModelName = @"device_3.4a";
        msData.Add(item11.key, item11);
        return msData;
    }
    /// <summary>
    /// Exact lookup: Tem("device", "2.3") and Tem("device:2.3") both build "device:2.3" and return
    /// that record. A numeric argument goes through ToString, so a floating-point 2.3 yields "2.3"
    /// only under a culture whose decimal separator is a dot. A missing key returns null, and a
    /// call with no arguments throws on keys[0].
    /// </summary>
    public static ConfigCharges Tem(params object[] keys)
    {
        Dic();
        StringBuilder endWith = new StringBuilder(keys[0].ToString());

        if (keys.Length > 1)
        {
            for (int index = 1; index < keys.Length; ++index)
            {
                endWith.Append(":").Append(keys[index].ToString());
            }
        }

        ConfigCharges result = null;
        // A missing key leaves result null and falls through to the final return.
        if (msData.TryGetValue(endWith.ToString(), out result))
        {
            return result;
        }
        return null;
    }
}
