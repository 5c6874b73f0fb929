/*
 * Holds a fixed table of three chapter records keyed "chapter:1" to "chapter:3", built in code the
 * first time any static accessor runs. Lis and Tem both call Dic first, so the table is filled
 * lazily and then shared through the static msData. Tem joins its arguments with ":" and looks up
 * that exact key. Lis joins them into a prefix and returns every record whose key starts with it.
 * Many string fields hold "ConfigLevel:..." names or delimited lists that this class keeps as text
 * and never parses.
 */
using System;
using System.Collections.Generic;
using System.Text;

public class ConfigChapter
{
    /// <summary>
    /// Shared table of every record, keyed by the key field. Dic fills it once and returns it
    /// directly, so a caller that changes the returned dictionary changes what Lis and Tem see
    /// later.
    /// </summary>
    protected static Dictionary<string,ConfigChapter> msData = new Dictionary<string,ConfigChapter>();
    /// <summary>
    /// Set to true at the start of Dic's first run, so every later call to Dic returns msData at
    /// once without adding the records again.
    /// </summary>
    protected static bool msIsInit = false;

    /// <summary>
    /// Lookup key of the record, in the form "chapter:N"; chapterID and soleID hold the same text
    /// in all three records.
    /// </summary>
    public string key;
    public string chapterID;
    public string soleID;
    /// <summary>
    /// Integer set per chapter: 0 for chapter 1, 30 for chapter 2 and 40 for chapter 3.
    /// </summary>
    public int unlock;
    public int initDeviceUnlockCount;
    public int deviceMaxCount;
    public int levelMax;
    public float offlineEarningsTime;
    /// <summary>
    /// This field and offlineEarningsValue hold "ConfigLevel:..." strings that name entries outside
    /// this class; nothing here resolves them.
    /// </summary>
    public string upgredeRewardValue;
    public string offlineEarningsValue;
    /// <summary>
    /// Semicolon-separated "id:iconName" pairs; the ids 1-5 and 101-103 are the same suffixes used
    /// by the _Ati_ fields below.
    /// </summary>
    public string attributeIconName;
    /// <summary>
    /// Semicolon-separated entries, each a number and a "chapter:x.y" id joined by a comma; all
    /// three records carry the same text.
    /// </summary>
    public string modelID;
    /// <summary>
    /// Each of the four need values is numeric text ("500" in every record), so callers must parse
    /// it before doing arithmetic.
    /// </summary>
    public string unlockModel_Item1_NeedValue;
    public string unlockModel_Item2_NeedValue;
    public string unlockModel_Item3_NeedValue;
    public string unlockModel_Item4_NeedValue;
    public string chapter_UpgradeNeed;
    /// <summary>
    /// Numeric text, "60" in every record.
    /// </summary>
    public string time_otherValue_Ati_3;
    /// <summary>
    /// The eight _Ati_ groups use the suffixes 1-5 and 101-103. Each suffix has an otherValue
    /// string, a max level, an unlock level and an upgradeNeed string.
    /// </summary>
    public string otherValue_Ati_1;
    public string otherValue_Ati_2;
    public string otherValue_Ati_3;
    public string otherValue_Ati_4;
    public string otherValue_Ati_5;
    public string otherValue_Ati_101;
    public string otherValue_Ati_102;
    public string otherValue_Ati_103;
    /// <summary>
    /// Chapter 1 caps suffixes 1-5 at 20 and 101-103 at 48. Chapters 2 and 3 use 20, 40, 30, 30 and
    /// 30 for suffixes 1-5, and 72 for 101-103.
    /// </summary>
    public int maxLevel_Ati_1;
    public int maxLevel_Ati_2;
    public int maxLevel_Ati_3;
    public int maxLevel_Ati_4;
    public int maxLevel_Ati_5;
    public int maxLevel_Ati_101;
    public int maxLevel_Ati_102;
    public int maxLevel_Ati_103;
    /// <summary>
    /// Same in all three chapters: 1 for suffixes 1, 2 and 101-103, then 5, 10 and 15 for suffixes
    /// 3, 4 and 5.
    /// </summary>
    public int unlockLevel_Ati_1;
    public int unlockLevel_Ati_2;
    public int unlockLevel_Ati_3;
    public int unlockLevel_Ati_4;
    public int unlockLevel_Ati_5;
    public int unlockLevel_Ati_101;
    public int unlockLevel_Ati_102;
    public int unlockLevel_Ati_103;
    public string upgradeNeed_Ati_1;
    public string upgradeNeed_Ati_2;
    public string upgradeNeed_Ati_3;
    public string upgradeNeed_Ati_4;
    public string upgradeNeed_Ati_5;
    public string upgradeNeed_Ati_101;
    public string upgradeNeed_Ati_102;
    public string upgradeNeed_Ati_103;

    /// <summary>
    /// Returns every record whose key matches the given leading segments. Each argument's ToString
    /// is followed by ":", and each key also gets a ":" appended before the StartsWith test, so
    /// only whole segments match. Lis("chapter") builds "chapter:" and returns all three records,
    /// while Lis("chapter", 2) builds "chapter:2:" and matches only "chapter:2". With no arguments
    /// the prefix is empty and every record is returned. A null argument throws on ToString.
    /// </summary>
    public static List<ConfigChapter> Lis(params object[] keys)
    {
        // Makes sure the table is filled before it is scanned.
        Dic();
        string endWith = "";
        foreach(var k in keys)
            endWith += k.ToString() + ":";
        
        List<ConfigChapter> result = new List<ConfigChapter>();
        // Walks the whole table, so the cost grows with the record count; results come in the
        // dictionary's enumeration order.
        foreach(var item in msData)
        {
            // Without the appended colon, the key "chapter:2" could never match the prefix
            // "chapter:2:". The trailing colon on the prefix also stops "chapter:1" from matching
            // a key such as "chapter:10".
            if((item.Key.ToString() + ":").StartsWith(endWith)){
                result.Add(item.Value);
            }
        }
        return result;
    }

    /// <summary>
    /// Fills msData on the first call and returns the same dictionary on every call. Records are
    /// added with Add, which throws on a duplicate key, so each key assigned below must be
    /// distinct.
    /// </summary>
    public static Dictionary<string,ConfigChapter> Dic()
    {
        if(msIsInit){
            return msData;
        }
        // Marked before the records are built; from here on every call takes the early return
        // above.
        msIsInit = true;
        // Each record is built field by field and then added under its key. The three records
        // share one layout and differ mainly in key, unlock, levelMax, the _Ati_ max levels and
        // the item number inside their ConfigLevel names.
        ConfigChapter item0 = new ConfigChapter();
        item0.key = @"chapter:1";
        item0.chapterID = @"chapter:1";
        item0.soleID = @"chapter:1";
        item0.unlock = 0;
        item0.initDeviceUnlockCount = 1;
        item0.deviceMaxCount = 24;
        item0.levelMax = 48;
        item0.offlineEarningsTime = 0;
        item0.upgredeRewardValue = @"ConfigLevel:UpgradeRewardValue_ChapterItem1";
        item0.offlineEarningsValue = @"ConfigLevel:OfflineEarningValue_ChapterItem1";
        item0.attributeIconName = @"1:icon_tu01;2:icon_tu02;3:icon_tu03;4:icon_tu04;5:icon_tu05;101:icon_tubiao01;102:icon_tubiao02;103:icon_tubiao03";
        item0.modelID = @"0,chapter:1.1;6,chapter:1.2;12,chapter:1.3;18,chapter:1.4";
        item0.unlockModel_Item1_NeedValue = @"500";
        item0.unlockModel_Item2_NeedValue = @"500";
        item0.unlockModel_Item3_NeedValue = @"500";
        item0.unlockModel_Item4_NeedValue = @"500";
        item0.chapter_UpgradeNeed = @"ConfigLevel:chapter_UpgradeNeed_Item1";
        item0.time_otherValue_Ati_3 = @"60";
        item0.otherValue_Ati_1 = @"ConfigLevel:chapter_Item1_otherValue_Ati_1";
        item0.otherValue_Ati_2 = @"ConfigLevel:chapter_Item1_otherValue_Ati_2";
        item0.otherValue_Ati_3 = @"ConfigLevel:chapter_Item1_otherValue_Ati_3";
        item0.otherValue_Ati_4 = @"ConfigLevel:chapter_Item1_otherValue_Ati_4";
        item0.otherValue_Ati_5 = @"ConfigLevel:chapter_Item1_otherValue_Ati_5";
        item0.otherValue_Ati_101 = @"ConfigLevel:chapter_Item1_otherValue_Ati_101";
        item0.otherValue_Ati_102 = @"ConfigLevel:chapter_Item1_otherValue_Ati_102";
        item0.otherValue_Ati_103 = @"ConfigLevel:chapter_Item1_otherValue_Ati_103";
        item0.maxLevel_Ati_1 = 20;
        item0.maxLevel_Ati_2 = 20;
        item0.maxLevel_Ati_3 = 20;
        item0.maxLevel_Ati_4 = 20;
        item0.maxLevel_Ati_5 = 20;
        item0.maxLevel_Ati_101 = 48;
        item0.maxLevel_Ati_102 = 48;
        item0.maxLevel_Ati_103 = 48;
        item0.unlockLevel_Ati_1 = 1;
        item0.unlockLevel_Ati_2 = 1;
        item0.unlockLevel_Ati_3 = 5;
        item0.unlockLevel_Ati_4 = 10;
        item0.unlockLevel_Ati_5 = 15;
        item0.unlockLevel_Ati_101 = 1;
        item0.unlockLevel_Ati_102 = 1;
        item0.unlockLevel_Ati_103 = 1;
        item0.upgradeNeed_Ati_1 = @"ConfigLevel:chapter_Item1_upgradeNeed_Ati_1";
        item0.upgradeNeed_Ati_2 = @"ConfigLevel:chapter_Item1_upgradeNeed_Ati_2";
        item0.upgradeNeed_Ati_3 = @"ConfigLevel:chapter_Item1_upgradeNeed_Ati_3";
        item0.upgradeNeed_Ati_4 = @"ConfigLevel:chapter_Item1_upgradeNeed_Ati_4";
        item0.upgradeNeed_Ati_5 = @"ConfigLevel:chapter_Item1_upgradeNeed_Ati_5";
        item0.upgradeNeed_Ati_101 = @"ConfigLevel:chapter_Item1_upgradeNeed_Ati_101";
        item0.upgradeNeed_Ati_102 = @"ConfigLevel:chapter_Item1_upgradeNeed_Ati_102";
        item0.upgradeNeed_Ati_103 = @"ConfigLevel:chapter_Item1_upgradeNeed_Ati_103";
        // Keyed by the key field, so Tem("chapter", 1) and Tem("chapter:1") both find this record.
        msData.Add(item0.key, item0);
        ConfigChapter item1 = new ConfigChapter();
        item1.key = @"chapter:2";
        item1.chapterID = @"chapter:2";
        item1.soleID = @"chapter:2";
        item1.unlock = 30;
        item1.initDeviceUnlockCount = 1;
        item1.deviceMaxCount = 24;
        item1.levelMax = 99;
        item1.offlineEarningsTime = 0;
        item1.upgredeRewardValue = @"ConfigLevel:UpgradeRewardValue_ChapterItem2";
        item1.offlineEarningsValue = @"ConfigLevel:OfflineEarningValue_ChapterItem2";
        item1.attributeIconName = @"1:icon_tu01;2:icon_tu02;3:icon_tu03;4:icon_tu04;5:icon_tu05;101:icon_tubiao01;102:icon_tubiao02;103:icon_tubiao03";
        item1.modelID = @"0,chapter:1.1;6,chapter:1.2;12,chapter:1.3;18,chapter:1.4";
        item1.unlockModel_Item1_NeedValue = @"500";
        item1.unlockModel_Item2_NeedValue = @"500";
        item1.unlockModel_Item3_NeedValue = @"500";
        item1.unlockModel_Item4_NeedValue = @"500";
        item1.chapter_UpgradeNeed = @"ConfigLevel:chapter_UpgradeNeed_Item2";
        item1.time_otherValue_Ati_3 = @"60";
        item1.otherValue_Ati_1 = @"ConfigLevel:chapter_Item2_otherValue_Ati_1";
        item1.otherValue_Ati_2 = @"ConfigLevel:chapter_Item2_otherValue_Ati_2";
        item1.otherValue_Ati_3 = @"ConfigLevel:chapter_Item2_otherValue_Ati_3";
        item1.otherValue_Ati_4 = @"ConfigLevel:chapter_Item2_otherValue_Ati_4";
        item1.otherValue_Ati_5 = @"ConfigLevel:chapter_Item2_otherValue_Ati_5";
        item1.otherValue_Ati_101 = @"ConfigLevel:chapter_Item2_otherValue_Ati_101";
        item1.otherValue_Ati_102 = @"ConfigLevel:chapter_Item2_otherValue_Ati_102";
        item1.otherValue_Ati_103 = @"ConfigLevel:chapter_Item2_otherValue_Ati_103";
        item1.maxLevel_Ati_1 = 20;
        item1.maxLevel_Ati_2 = 40;
        item1.maxLevel_Ati_3 = 30;
        item1.maxLevel_Ati_4 = 30;
        item1.maxLevel_Ati_5 = 30;
        item1.maxLevel_Ati_101 = 72;
        item1.maxLevel_Ati_102 = 72;
        item1.maxLevel_Ati_103 = 72;
        item1.unlockLevel_Ati_1 = 1;
        item1.unlockLevel_Ati_2 = 1;
        item1.unlockLevel_Ati_3 = 5;
        item1.unlockLevel_Ati_4 = 10;
        item1.unlockLevel_Ati_5 = 15;
        item1.unlockLevel_Ati_101 = 1;
        item1.unlockLevel_Ati_102 = 1;
        item1.unlockLevel_Ati_103 = 1;
        item1.upgradeNeed_Ati_1 = @"ConfigLevel:chapter_Item2_upgradeNeed_Ati_1";
        item1.upgradeNeed_Ati_2 = @"ConfigLevel:chapter_Item2_upgradeNeed_Ati_2";
        item1.upgradeNeed_Ati_3 = @"ConfigLevel:chapter_Item2_upgradeNeed_Ati_3";
        item1.upgradeNeed_Ati_4 = @"ConfigLevel:chapter_Item2_upgradeNeed_Ati_4";
        item1.upgradeNeed_Ati_5 = @"ConfigLevel:chapter_Item2_upgradeNeed_Ati_5";
        item1.upgradeNeed_Ati_101 = @"ConfigLevel:chapter_Item2_upgradeNeed_Ati_101";
        item1.upgradeNeed_Ati_102 = @"ConfigLevel:chapter_Item2_upgradeNeed_Ati_102";
        item1.upgradeNeed_Ati_103 = @"ConfigLevel:chapter_Item2_upgradeNeed_Ati_103";
        msData.Add(item1.key, item1);
        ConfigChapter item2 = new ConfigChapter();
        item2.key = @"chapter:3";
        item2.chapterID = @"chapter:3";
        item2.soleID = @"chapter:3";
        item2.unlock = 40;
        item2.initDeviceUnlockCount = 1;
        item2.deviceMaxCount = 24;
        item2.levelMax = 99;
        item2.offlineEarningsTime = 0;
        item2.upgredeRewardValue = @"ConfigLevel:UpgradeRewardValue_ChapterItem3";
        item2.offlineEarningsValue = @"ConfigLevel:OfflineEarningValue_ChapterItem3";
        item2.attributeIconName = @"1:icon_tu01;2:icon_tu02;3:icon_tu03;4:icon_tu04;5:icon_tu05;101:icon_tubiao01;102:icon_tubiao02;103:icon_tubiao03";
        item2.modelID = @"0,chapter:1.1;6,chapter:1.2;12,chapter:1.3;18,chapter:1.4";
        item2.unlockModel_Item1_NeedValue = @"500";
        item2.unlockModel_Item2_NeedValue = @"500";
        item2.unlockModel_Item3_NeedValue = @"500";
        item2.unlockModel_Item4_NeedValue = @"500";
        item2.chapter_UpgradeNeed = @"ConfigLevel:chapter_UpgradeNeed_Item3";
        item2.time_otherValue_Ati_3 = @"60";
        item2.otherValue_Ati_1 = @"ConfigLevel:chapter_Item3_otherValue_Ati_1";
        item2.otherValue_Ati_2 = @"ConfigLevel:chapter_Item3_otherValue_Ati_2";
        item2.otherValue_Ati_3 = @"ConfigLevel:chapter_Item3_otherValue_Ati_3";
        item2.otherValue_Ati_4 = @"ConfigLevel:chapter_Item3_otherValue_Ati_4";
        item2.otherValue_Ati_5 = @"ConfigLevel:chapter_Item3_otherValue_Ati_5";
        item2.otherValue_Ati_101 = @"ConfigLevel:chapter_Item3_otherValue_Ati_101";
        item2.otherValue_Ati_102 = @"ConfigLevel:chapter_Item3_otherValue_Ati_102";
        item2.otherValue_Ati_103 = @"ConfigLevel:chapter_Item3_otherValue_Ati_103";
        item2.maxLevel_Ati_1 = 20;
        item2.maxLevel_Ati_2 = 40;
        item2.maxLevel_Ati_3 = 30;
        item2.maxLevel_Ati_4 = 30;
        item2.maxLevel_Ati_5 = 30;
        item2.maxLevel_Ati_101 = 72;
        item2.maxLevel_Ati_102 = 72;
        item2.maxLevel_Ati_103 = 72;
        item2.unlockLevel_Ati_1 = 1;
        item2.unlockLevel_Ati_2 = 1;
        item2.unlockLevel_Ati_3 = 5;
        item2.unlockLevel_Ati_4 = 10;
        item2.unlockLevel_Ati_5 = 15;
        item2.unlockLevel_Ati_101 = 1;
        item2.unlockLevel_Ati_102 = 1;
        item2.unlockLevel_Ati_103 = 1;
        item2.upgradeNeed_Ati_1 = @"ConfigLevel:chapter_Item3_upgradeNeed_Ati_1";
        item2.upgradeNeed_Ati_2 = @"ConfigLevel:chapter_Item3_upgradeNeed_Ati_2";
        item2.upgradeNeed_Ati_3 = @"ConfigLevel:chapter_Item3_upgradeNeed_Ati_3";
        item2.upgradeNeed_Ati_4 = @"ConfigLevel:chapter_Item3_upgradeNeed_Ati_4";
        item2.upgradeNeed_Ati_5 = @"ConfigLevel:chapter_Item3_upgradeNeed_Ati_5";
        item2.upgradeNeed_Ati_101 = @"ConfigLevel:chapter_Item3_upgradeNeed_Ati_101";
        item2.upgradeNeed_Ati_102 = @"ConfigLevel:chapter_Item3_upgradeNeed_Ati_102";
        item2.upgradeNeed_Ati_103 = @"ConfigLevel:chapter_Item3_upgradeNeed_Ati_103";
        msData.Add(item2.key, item2);
        return msData;
    }
    /// <summary>
    /// Joins all arguments with ":" and looks the result up as an exact key, returning null when no
    /// record has it. Tem("chapter", 3) builds "chapter:3" and returns the third record, while
    /// Tem("chapter") builds "chapter" and returns null. keys[0] is read unconditionally, so
    /// calling it with no arguments throws IndexOutOfRangeException.
    /// </summary>
    public static ConfigChapter Tem(params object[] keys)
    {
        Dic();
        StringBuilder endWith = new StringBuilder(keys[0].ToString());

        // Unlike Lis, no trailing colon is added; separators go only between arguments.
        if (keys.Length > 1)
        {
            for (int index = 1; index < keys.Length; ++index)
            {
                endWith.Append(":").Append(keys[index].ToString());
            }
        }

        ConfigChapter result = null;
        // On a miss TryGetValue leaves result null, and the method returns null.
        if (msData.TryGetValue(endWith.ToString(), out result))
        {
            return result;
        }
        return null;
    }
}
