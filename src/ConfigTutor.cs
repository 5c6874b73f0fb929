/*
 * Holds the tutor table as six hard-coded rows, built into a static dictionary keyed by key on the
 * first call of Dic, Lis or Tem and returned from then on. Tem joins its arguments with ':' and
 * looks up that exact key, returning null when it is absent. Lis returns every row whose key, with
 * ':' appended, starts with its arguments each followed by ':'. Fields such as upgradeNeed and
 * paramLanguageKey name further config or language entries that this code only stores.
 */
using System;
using System.Collections.Generic;
using System.Text;

public class ConfigTutor
{
    /// <summary>
    /// Every caller shares this table. Callers receive the same row objects, so changing a returned
    /// row changes it for every later lookup.
    /// </summary>
    protected static Dictionary<string,ConfigTutor> msData = new Dictionary<string,ConfigTutor>();
    /// <summary>
    /// Once set, Dic returns the table at once without adding rows again.
    /// </summary>
    protected static bool msIsInit = false;

    public string key;
    public string soleID;
    public string configID;
    public int maxLevel;
    /// <summary>
    /// Costs such as unlockNeed are kept as text, and turning them into numbers is left to whoever
    /// reads them.
    /// </summary>
    public string unlockNeed;
    public string modelName;
    public string positionPath;
    public bool defaultUnlock;
    public string extraValueType;
    public string upgradeNeed;
    public string effectItem1;
    public string effectItem2;
    public string paramLanguageKey;

    /// <summary>
    /// For example, Lis("tutor") builds "tutor:", which every row's "tutor:N:" starts with, so all
    /// rows are returned. Lis("tutor", 1) builds "tutor:1:", which matches tutor:1 but would not
    /// match a key like tutor:10, thanks to the trailing colon. With no arguments the prefix is
    /// empty and every row matches.
    /// </summary>
    public static List<ConfigTutor> Lis(params object[] keys)
    {
        Dic();
        string endWith = "";
        foreach(var k in keys)
            endWith += k.ToString() + ":";
        
        List<ConfigTutor> result = new List<ConfigTutor>();
        // Each key gets ':' appended before the test so that a partial number cannot match a
        // longer one.
        foreach(var item in msData)
        {
            if((item.Key.ToString() + ":").StartsWith(endWith)){
                result.Add(item.Value);
            }
        }
        return result;
    }

    public static Dictionary<string,ConfigTutor> Dic()
    {
        if(msIsInit){
            return msData;
        }
        // The flag is set before the rows are added, and Dictionary.Add throws on a repeated key,
        // so every row's key must be distinct.
        msIsInit = true;
        ConfigTutor item0 = new ConfigTutor();
        item0.key = @"tutor:1";
        item0.soleID = @"tutor:1";
        item0.configID = @"config:1";
        item0.maxLevel = 20;
        item0.unlockNeed = @"50";
        item0.modelName = @"tutor_1";
        item0.positionPath = @"Parent/TutorPoint_1";
        item0.defaultUnlock = false;
        item0.extraValueType = @"VendingOutput";
        item0.upgradeNeed = @"ConfigLevel:tutor_upgradeNeed_Item1";
        item0.effectItem1 = @"ConfigLevel:tutor_effectItem1_Item1";
        item0.effectItem2 = @"ConfigLevel:tutor_effectItem2_Item1";
        item0.paramLanguageKey = @"tutor:1Param";
        msData.Add(item0.key, item0);
        ConfigTutor item1 = new ConfigTutor();
        item1.key = @"tutor:2";
        item1.soleID = @"tutor:2";
        item1.configID = @"config:2";
        item1.maxLevel = 20;
        item1.unlockNeed = @"100";
        item1.modelName = @"tutor_2";
        item1.positionPath = @"Parent/TutorPoint_2";
        item1.defaultUnlock = false;
        item1.extraValueType = @"UseDeviceTime";
        item1.upgradeNeed = @"ConfigLevel:tutor_upgradeNeed_Item2";
        item1.effectItem1 = @"ConfigLevel:tutor_effectItem1_Item2";
        item1.effectItem2 = @"ConfigLevel:tutor_effectItem2_Item2";
        item1.paramLanguageKey = @"tutor:2Param";
        msData.Add(item1.key, item1);
        ConfigTutor item2 = new ConfigTutor();
        item2.key = @"tutor:3";
        item2.soleID = @"tutor:3";
        item2.configID = @"config:3";
        item2.maxLevel = 20;
        item2.unlockNeed = @"200";
        item2.modelName = @"tutor_3";
        item2.positionPath = @"Parent/TutorPoint_3";
        item2.defaultUnlock = false;
        item2.extraValueType = @"SolicitConsumer";
        item2.upgradeNeed = @"ConfigLevel:tutor_upgradeNeed_Item3";
        item2.effectItem1 = @"ConfigLevel:tutor_effectItem1_Item3";
        item2.effectItem2 = @"ConfigLevel:tutor_effectItem2_Item3";
        item2.paramLanguageKey = @"tutor:3Param";
        msData.Add(item2.key, item2);
        ConfigTutor item3 = new ConfigTutor();
        item3.key = @"tutor:4";
        item3.soleID = @"tutor:4";
        item3.configID = @"config:4";
        item3.maxLevel = 20;
        item3.unlockNeed = @"400";
        item3.modelName = @"tutor_4";
        item3.positionPath = @"Parent/TutorPoint_4";
        item3.defaultUnlock = false;
        item3.extraValueType = @"OffLineOutput";
        item3.upgradeNeed = @"ConfigLevel:tutor_upgradeNeed_Item4";
        item3.effectItem1 = @"ConfigLevel:tutor_effectItem1_Item4";
        item3.effectItem2 = @"ConfigLevel:tutor_effectItem2_Item4";
        item3.paramLanguageKey = @"tutor:4Param";
        msData.Add(item3.key, item3);
        ConfigTutor item4 = new ConfigTutor();
        item4.key = @"tutor:5";
        item4.soleID = @"tutor:5";
        item4.configID = @"config:5";
        item4.maxLevel = 20;
        item4.unlockNeed = @"800";
        item4.modelName = @"tutor_5";
        item4.positionPath = @"Parent/TutorPoint_5";
        item4.defaultUnlock = false;
        item4.extraValueType = @"AdsOutput";
        item4.upgradeNeed = @"ConfigLevel:tutor_upgradeNeed_Item5";
        item4.effectItem1 = @"ConfigLevel:tutor_effectItem1_Item5";
        item4.effectItem2 = @"ConfigLevel:tutor_effectItem2_Item5";
        item4.paramLanguageKey = @"tutor:5Param";
        msData.Add(item4.key, item4);
        ConfigTutor item5 = new ConfigTutor();
        item5.key = @"tutor:6";
        item5.soleID = @"tutor:6";
        item5.configID = @"config:6";
        item5.maxLevel = 20;
        item5.unlockNeed = @"1500";
        item5.modelName = @"tutor_6";
        item5.positionPath = @"Parent/TutorPoint_6";
        item5.defaultUnlock = false;
        item5.extraValueType = @"SolicitConsumer";
        item5.upgradeNeed = @"ConfigLevel:tutor_upgradeNeed_Item6";
        item5.effectItem1 = @"ConfigLevel:tutor_effectItem1_Item6";
        item5.effectItem2 = @"ConfigLevel:tutor_effectItem2_Item6";
        item5.paramLanguageKey = @"tutor:6Param";
        msData.Add(item5.key, item5);
        return msData;
    }
    /// <summary>
    /// For example, Tem("tutor", 3) looks up "tutor:3". keys[0] is read unconditionally, so a call
    /// with no arguments throws.
    /// </summary>
    public static ConfigTutor Tem(params object[] keys)
    {
        Dic();
        // Arguments need not be strings, because each is converted with ToString; an int 3 becomes
        // "3".
        StringBuilder endWith = new StringBuilder(keys[0].ToString());

        if (keys.Length > 1)
        {
            for (int index = 1; index < keys.Length; ++index)
            {
                endWith.Append(":").Append(keys[index].ToString());
            }
        }

        ConfigTutor result = null;
        if (msData.TryGetValue(endWith.ToString(), out result))
        {
            return result;
        }
        return null;
    }
}
