/*
 * Holds a fixed table of eight actor records keyed "actor:1" to "actor:8", filled in code the
 * first time Lis, Tem or Dic runs and then shared through the static msData. Tem finds one record
 * by joining its arguments with ":" into an exact key. Lis returns every record whose key begins
 * with the given colon-separated segments. Each record's unlockCondition holds a key in the
 * ConfigChapter format, while the ConfigLevel-prefixed fields stay as unresolved text.
 */
using System;
using System.Collections.Generic;
using System.Text;

public class ConfigConsumer
{
    /// <summary>
    /// Shared table that Dic returns as-is; it is the one instance all accessors read.
    /// </summary>
    protected static Dictionary<string,ConfigConsumer> msData = new Dictionary<string,ConfigConsumer>();
    /// <summary>
    /// Becomes true when Dic first runs; every later call returns the existing table.
    /// </summary>
    protected static bool msIsInit = false;

    /// <summary>
    /// Lookup key "actor:N"; soleID repeats it, and configID uses the same N as "config:N".
    /// </summary>
    public string key;
    public string soleID;
    public string configID;
    public string iconName;
    /// <summary>
    /// 20 for all eight actors.
    /// </summary>
    public int maxLevel;
    /// <summary>
    /// True only for actor:1 and actor:2.
    /// </summary>
    public bool defaultUnlock;
    /// <summary>
    /// Holds a chapter key: "chapter:1" for actors 1-4, "chapter:2" for actors 5-6 and "chapter:3"
    /// for actors 7-8. ConfigChapter.Tem(unlockCondition) returns the matching chapter record.
    /// </summary>
    public string unlockCondition;
    /// <summary>
    /// Numeric text, "25" for every actor, to be parsed by the caller.
    /// </summary>
    public string unlockNeedValue;
    public string modelName;
    public string output;
    public string upgradeNeed;
    public string effectItem1;
    public string effectItem2;
    /// <summary>
    /// The record's key followed by "Param", e.g. "actor:3Param".
    /// </summary>
    public string paramLanguageKey;

    /// <summary>
    /// Returns records whose key plus ":" starts with the arguments, each followed by ":".
    /// Lis("actor") and Lis() with no arguments both return all eight. Lis("actor", 1) builds
    /// "actor:1:", which would not match a key such as "actor:10", since "actor:10:" differs right
    /// after "actor:1".
    /// </summary>
    public static List<ConfigConsumer> Lis(params object[] keys)
    {
        Dic();
        string endWith = "";
        foreach(var k in keys)
            endWith += k.ToString() + ":";
        
        List<ConfigConsumer> result = new List<ConfigConsumer>();
        foreach(var item in msData)
        {
            // The colon added to the key lets the final segment of a full key such as "actor:1"
            // match the prefix "actor:1:".
            if((item.Key.ToString() + ":").StartsWith(endWith)){
                result.Add(item.Value);
            }
        }
        return result;
    }

    /// <summary>
    /// Adds the eight records on the first call only, with the flag set first. Add throws on a
    /// repeated key, so every key below must be unique.
    /// </summary>
    public static Dictionary<string,ConfigConsumer> Dic()
    {
        if(msIsInit){
            return msData;
        }
        msIsInit = true;
        ConfigConsumer item0 = new ConfigConsumer();
        item0.key = @"actor:1";
        item0.soleID = @"actor:1";
        item0.configID = @"config:1";
        item0.iconName = @"actorIcon_01";
        item0.maxLevel = 20;
        item0.defaultUnlock = true;
        item0.unlockCondition = @"chapter:1";
        item0.unlockNeedValue = @"25";
        item0.modelName = @"actor_1";
        item0.output = @"ConfigLevel:consumer_Output_Item1";
        item0.upgradeNeed = @"ConfigLevel:consumer_UpgradeNeed_Item1";
        item0.effectItem1 = @"ConfigLevel:consumer_effectItem1_Item1";
        item0.effectItem2 = @"ConfigLevel:consumer_effectItem2_Item1";
        item0.paramLanguageKey = @"actor:1Param";
        msData.Add(item0.key, item0);
        ConfigConsumer item1 = new ConfigConsumer();
        item1.key = @"actor:2";
        item1.soleID = @"actor:2";
        item1.configID = @"config:2";
        item1.iconName = @"actorIcon_02";
        item1.maxLevel = 20;
        item1.defaultUnlock = true;
        item1.unlockCondition = @"chapter:1";
        item1.unlockNeedValue = @"25";
        item1.modelName = @"actor_2";
        item1.output = @"ConfigLevel:consumer_Output_Item2";
        item1.upgradeNeed = @"ConfigLevel:consumer_UpgradeNeed_Item2";
        item1.effectItem1 = @"ConfigLevel:consumer_effectItem1_Item2";
        item1.effectItem2 = @"ConfigLevel:consumer_effectItem2_Item2";
        item1.paramLanguageKey = @"actor:2Param";
        msData.Add(item1.key, item1);
        ConfigConsumer item2 = new ConfigConsumer();
        item2.key = @"actor:3";
        item2.soleID = @"actor:3";
        item2.configID = @"config:3";
        item2.iconName = @"actorIcon_03";
        item2.maxLevel = 20;
        item2.defaultUnlock = false;
        item2.unlockCondition = @"chapter:1";
        item2.unlockNeedValue = @"25";
        item2.modelName = @"actor_3";
        item2.output = @"ConfigLevel:consumer_Output_Item3";
        item2.upgradeNeed = @"ConfigLevel:consumer_UpgradeNeed_Item3";
        item2.effectItem1 = @"ConfigLevel:consumer_effectItem1_Item3";
        item2.effectItem2 = @"ConfigLevel:consumer_effectItem2_Item3";
        item2.paramLanguageKey = @"actor:3Param";
        msData.Add(item2.key, item2);
        ConfigConsumer item3 = new ConfigConsumer();
        item3.key = @"actor:4";
        item3.soleID = @"actor:4";
        item3.configID = @"config:4";
        item3.iconName = @"actorIcon_04";
        item3.maxLevel = 20;
        item3.defaultUnlock = false;
        item3.unlockCondition = @"chapter:1";
        item3.unlockNeedValue = @"25";
        item3.modelName = @"actor_4";
        item3.output = @"ConfigLevel:consumer_Output_Item4";
        item3.upgradeNeed = @"ConfigLevel:consumer_UpgradeNeed_Item4";
        item3.effectItem1 = @"ConfigLevel:consumer_effectItem1_Item4";
        item3.effectItem2 = @"ConfigLevel:consumer_effectItem2_Item4";
        item3.paramLanguageKey = @"actor:4Param";
        msData.Add(item3.key, item3);
        ConfigConsumer item4 = new ConfigConsumer();
        item4.key = @"actor:5";
        item4.soleID = @"actor:5";
        item4.configID = @"config:5";
        item4.iconName = @"actorIcon_05";
        item4.maxLevel = 20;
        item4.defaultUnlock = false;
        item4.unlockCondition = @"chapter:2";
        item4.unlockNeedValue = @"25";
        item4.modelName = @"actor_5";
        item4.output = @"ConfigLevel:consumer_Output_Item5";
        item4.upgradeNeed = @"ConfigLevel:consumer_UpgradeNeed_Item5";
        item4.effectItem1 = @"ConfigLevel:consumer_effectItem1_Item5";
        item4.effectItem2 = @"ConfigLevel:consumer_effectItem2_Item5";
        item4.paramLanguageKey = @"actor:5Param";
        msData.Add(item4.key, item4);
        ConfigConsumer item5 = new ConfigConsumer();
        item5.key = @"actor:6";
        item5.soleID = @"actor:6";
        item5.configID = @"config:6";
        item5.iconName = @"actorIcon_06";
        item5.maxLevel = 20;
        item5.defaultUnlock = false;
        item5.unlockCondition = @"chapter:2";
        item5.unlockNeedValue = @"25";
        item5.modelName = @"actor_6";
        item5.output = @"ConfigLevel:consumer_Output_Item6";
        item5.upgradeNeed = @"ConfigLevel:consumer_UpgradeNeed_Item6";
        item5.effectItem1 = @"ConfigLevel:consumer_effectItem1_Item6";
        item5.effectItem2 = @"ConfigLevel:consumer_effectItem2_Item6";
        item5.paramLanguageKey = @"actor:6Param";
        msData.Add(item5.key, item5);
        ConfigConsumer item6 = new ConfigConsumer();
        item6.key = @"actor:7";
        item6.soleID = @"actor:7";
        item6.configID = @"config:7";
        item6.iconName = @"actorIcon_07";
        item6.maxLevel = 20;
        item6.defaultUnlock = false;
        item6.unlockCondition = @"chapter:3";
        item6.unlockNeedValue = @"25";
        item6.modelName = @"actor_7";
        item6.output = @"ConfigLevel:consumer_Output_Item7";
        item6.upgradeNeed = @"ConfigLevel:consumer_UpgradeNeed_Item7";
        item6.effectItem1 = @"ConfigLevel:consumer_effectItem1_Item7";
        item6.effectItem2 = @"ConfigLevel:consumer_effectItem2_Item7";
        item6.paramLanguageKey = @"actor:7Param";
        msData.Add(item6.key, item6);
        ConfigConsumer item7 = new ConfigConsumer();
        item7.key = @"actor:8";
        item7.soleID = @"actor:8";
        item7.configID = @"config:8";
        item7.iconName = @"actorIcon_08";
        item7.maxLevel = 20;
        item7.defaultUnlock = false;
        item7.unlockCondition = @"chapter:3";
        item7.unlockNeedValue = @"25";
        item7.modelName = @"actor_8";
        item7.output = @"ConfigLevel:consumer_Output_Item8";
        item7.upgradeNeed = @"ConfigLevel:consumer_UpgradeNeed_Item8";
        item7.effectItem1 = @"ConfigLevel:consumer_effectItem1_Item8";
        item7.effectItem2 = @"ConfigLevel:consumer_effectItem2_Item8";
        item7.paramLanguageKey = @"actor:8Param";
        msData.Add(item7.key, item7);
        return msData;
    }
    /// <summary>
    /// Joins the arguments with ":" and returns the record with exactly that key, or null.
    /// Tem("actor", 5) builds "actor:5" and returns the record whose unlockCondition is
    /// "chapter:2". Tem("actor") returns null because no key equals "actor". At least one argument
    /// is needed, since keys[0] is read first.
    /// </summary>
    public static ConfigConsumer Tem(params object[] keys)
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

        ConfigConsumer result = null;
        // A missing key leaves result null and falls through to the final return.
        if (msData.TryGetValue(endWith.ToString(), out result))
        {
            return result;
        }
        return null;
    }
}
