/*
 * Reads game configuration: localized text from ConfigLanguage, per-chapter settings from
 * ConfigChapter rows keyed by chapter ID, per-level values from ConfigLevel rows keyed "level:N",
 * and chapter data loaded once through LoadAssetManager. Most chapter getters follow one path.
 * They look up the row, build a variable name (sometimes with an attribute uid appended) and pass
 * both to AuHelper.GetVariableValue, whose result they return. When a chapter cell holds text
 * starting with "ConfigLevel:", GetLevelConfigValue follows it into the ConfigLevel row for the
 * requested level. Each getter returns a success flag, writes its result through an out parameter
 * and logs an error when the chapter row is missing.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 用于获取配置表数据！
/// </summary>
public class ConfigManager : SingletonTemplate<ConfigManager>
{
    /// <summary>
    /// Chapter data cached by GetChapterDateItem after the first successful load and reused by
    /// every later call.
    /// </summary>
    ChapterDate cacheChapterDate;




    #region ////当前场景配置表Key



    const string configChapterItem1 = "ConfigChapterItem1";
    const string configChapterItem2 = "ConfigChapterItem2";
    const string configChapterItem3 = "ConfigChapterItem3";




    #endregion



    #region //配置变量名

    //ConfigLevel配置表
    const string configLevel_VariableNamePrefix = "ConfigLevel:";


    /// <summary>
    /// Prefixes for per-attribute variable names; the getters append the attribute uid, so uid 2
    /// with the unlock prefix gives "unlockLevel_Ati_2".
    /// </summary>
    const string variableName_unlockLevelAti = "unlockLevel_Ati_";
    const string variableName_otherValueAti = "otherValue_Ati_";
    const string variableName_upgradeNeedAti = "upgradeNeed_Ati_";
    const string variableName_maxLevelAti = "maxLevel_Ati_";



    //章节属性ID
    const string variableName_attributeIconName = "attributeIconName";


    //3dModelID
    const string variableName_ModelID = "modelID";


    //解锁升级需求
    const string variableName_UpgradeNeed = "chapter_UpgradeNeed";





    //章节等级
    const string variableName_MaxLevel = "levelMax";





    //章节最大容量
    const string variableName_DeviceMaxCount = "deviceMaxCount";



    //章节默认解锁数量
    const string variableName_InitDeviceUnlockCount = "initDeviceUnlockCount";



    #endregion


    #region 配置表处理逻辑

    /// <summary>
    /// Recognizes a cell value that points into ConfigLevel: "ConfigLevel:output" gives true with
    /// "output", while null, empty or any text without the leading prefix gives false and a null
    /// name. Replace removes every occurrence of the prefix, not only the leading one.
    /// </summary>
    static bool GetConfigLevelKey(string value, out string configLevel_VariableName)
    {
        configLevel_VariableName = null;
        if (string.IsNullOrEmpty(value))
            return false;

        if (!value.StartsWith(configLevel_VariableNamePrefix))
        {
            return false;
        }
        else
        {
            configLevel_VariableName = value.Replace(configLevel_VariableNamePrefix, null);
            return true;
        }
    }

    #endregion






    /// <summary>
    /// 通过Key获取语言！
    /// </summary>
    public string GetLanguage(string key)
    {
        // An empty key is logged and answered with null, unlike an unknown key, which falls
        // through and comes back unchanged.
        if (string.IsNullOrEmpty(key))
        {
            Debug.LogError("查找字符的时候，传入的key值为空！！！！");
            return null;
        }
        else
        {
            // Defaults to the key itself, so a key with no ConfigLanguage entry is returned as its
            // own text.
            string content = key;

            ConfigLanguage configLanguage = ConfigLanguage.Tem(key);
            if (configLanguage != null)
            {
                // Chinese in any variant picks the Chinese column; English and every other device
                // language use the English column.
                switch (Application.systemLanguage)
                {

                    case SystemLanguage.Chinese:
                    case SystemLanguage.ChineseSimplified:
                    case SystemLanguage.ChineseTraditional:
                        content = configLanguage?.Chinese;
                        break;
                    case SystemLanguage.English:
                        content = configLanguage?.English;
                        break;
                    default:
                        content = configLanguage?.English;
                        break;

                }




                // When GameManager reports debug mode, the language chosen inside the game
                // overrides the device language; a choice other than Chinese or English keeps the
                // device-based result.
                if (GameManager.inst.GetIsDebug)
                {
                    switch (GameManager.inst.GetCurSystemLanguage)
                    {
                        case GameManager.SystemLanguage.Chinese:
                            return configLanguage?.Chinese;
                        case GameManager.SystemLanguage.English:
                            return configLanguage?.English;
                        default:
                            break;
                    }
                }
            }

            return content;
        }


    }





    /// <summary>
    /// 通过ID读取当前章节的属性模型！
    /// </summary>
    public bool GetChapterDateItem(string id, out ChapterDate.ChapterInfo date)
    {
        date = null;

        if (string.IsNullOrEmpty(id))
        {
            Debug.Log("get chapter date item failed  !!! because chapter id is null !");
            return false;
        }

        // Loads only while nothing usable is cached, so after a failed load the next call tries
        // again.
        if (!cacheChapterDate)
        {
            if (!LoadAssetManager.inst.GetChapterDate(out cacheChapterDate))
            {
                Debug.Log("id: " + id + " get chapter date item failed  !!!");
                return false;
            }
        }


        // Looks up the entry for this id in the cached data; the early returns above leave date
        // null.
        if (!cacheChapterDate.GetDateItem(id, out date))
        {
            Debug.Log("get chapter datet item failed !!!");
            return false;
        }

        return true;
    }


    /// <summary>
    /// 通过配置表获取数据变量名,targetValue为查询变量的时候返回传入的值
    /// </summary>
    public bool GetLevelConfigValue(int level, string configKey, out string targetValue)
    {
        // Preset to the incoming key so that a value that is not a ConfigLevel reference reaches
        // the caller unchanged, together with false.
        targetValue = configKey;
        if (!ConfigManager.GetConfigLevelKey(configKey, out string configLevel_VariableName))
        {
            return false;
        }
        else
        {

            // The row key comes from the level: level 3 with "ConfigLevel:output" reads variable
            // "output" from row "level:3". configKey is overwritten here, but targetValue already
            // holds the original text.
            configKey = string.Format("level:{0}", level);
            ConfigLevel configLevel = ConfigLevel.Tem(configKey);

            if(configLevel != null)
            {
                return AuHelper.GetVariableValue<ConfigLevel>(configLevel, configLevel_VariableName, out targetValue);
            }
            else
            {
                Debug.LogError("配置表<ConfigLevel>中的变量名<" + configLevel_VariableName + ">为空！");
                return false;
            }

           
        }
    }



    #region 配置表读取



    /// <summary>
    /// 获取当前属性u1的解锁需求对应的等级！
    /// </summary>
    public bool GetAttributeUnlockNeedLevel(string chapterID, int uid, out int needLevel)
    {
        // 1 is what the caller receives when the chapter row is missing.
        needLevel = 1;

        ConfigChapter configChapter = ConfigChapter.Tem(chapterID);
        if(configChapter != null)
        {
            string variableName = string.Format("{0}{1}", variableName_unlockLevelAti, uid);
            return AuHelper.GetVariableValue<ConfigChapter>(configChapter, variableName, out needLevel);
        }
        else
        {
            Debug.LogError("配置表<ConfigChapter>中的key<" + chapterID +">为空！");
            return false;
        }
    }

    



    /// <summary>
    /// 获取当前章节属性的其它属性！
    /// </summary>
    public bool GetChapterAttributeOtherValue(string chapterID, int level, int uid, out string otherValue)
    {
        // "0" stays for the caller when the chapter row is missing, or when reading its variable
        // fails.
        otherValue = "0";

        ConfigChapter configChapter = ConfigChapter.Tem(chapterID);
        
        if(configChapter != null)
        {
            //attributeLevelKey 其它属性
            string variableName = string.Format("{0}{1}", variableName_otherValueAti, uid);
            // The chapter cell holds a key rather than the value; GetLevelConfigValue resolves a
            // "ConfigLevel:" key for the given level, while any other cell text comes back as the
            // result together with false.
            if (AuHelper.GetVariableValue<ConfigChapter>(configChapter, variableName, out string outKey))
            {
                return GetLevelConfigValue(level, outKey, out otherValue);
            }
        }

        // Reached both when the row is missing and when reading the variable fails; both cases log
        // the same chapter-key message.
        Debug.LogError("配置表<ConfigChapter>中的key<" + chapterID + ">为空！");
        return false;
    }




    /// <summary>
    /// 获取章节属性的升级需求！
    /// </summary>
    public bool GetChapterAttributeUpgradeNeed(string chapterID, int level,int uid, out string upgradeNeed)
    {
        upgradeNeed = "0";

        ConfigChapter configChapter =  ConfigChapter.Tem(chapterID);
        
        if(configChapter != null)
        {
            string configOutKey = null;

            string variableName = string.Format("{0}{1}", variableName_upgradeNeedAti, uid);
            // Resolved per level the same way as the other-value getter: uid 1 at level 5 reads
            // cell "upgradeNeed_Ati_1", then its ConfigLevel reference in row "level:5".
            if (AuHelper.GetVariableValue<ConfigChapter>(configChapter, variableName, out configOutKey)){
                return GetLevelConfigValue(level, configOutKey, out upgradeNeed);
            }
        }


        Debug.LogError("配置表<" + chapterID + ">中的key<upgradeNeed>为空！");
        return false;
    }



    /// <summary>
    /// 通过当前属性读取当前属性最大等级！
    /// </summary>
    public bool GetChapterAttributeLevelMax(string chapterID, int uid, out int levelMax)
    {
        // 0 stays when the chapter row is missing, unlike the chapter-level getter below, which
        // leaves 1.
        levelMax = 0;
        ConfigChapter configChapter = ConfigChapter.Tem(chapterID);

        if(configChapter != null)
        {
            string variableName = string.Format("{0}{1}",variableName_maxLevelAti,uid);

            return AuHelper.GetVariableValue<ConfigChapter>(configChapter, variableName, out levelMax);
        }
        else
        {
            Debug.LogError("配置表<" + chapterID + ">中的key<maxLevel_Ati_>为空！");
            return false;
        }
    }




    /// <summary>
    /// 读取当前属性的图标名称！
    /// </summary>
    public bool GetChapterAttributeIconName(string chapterID, int uid, out string attributeIconName)
    {
        attributeIconName = null;
        ConfigChapter configChapter = ConfigChapter.Tem(chapterID);

        if (configChapter != null)
        {
           return AuHelper.GetVariableValue<ConfigChapter>(configChapter, variableName_attributeIconName, out attributeIconName);
        }
        else
        {
            Debug.LogError("配置表<" + chapterID + ">中的key<attributeIconName>为空！");
            return false;
        }
    }






    /// <summary>
    /// 获取章节的模型！key 为当前物块的索引 ，value 为 当前模型名称
    /// </summary>
    public bool GetChapterModelID(string chapterID, out Dictionary<int, string> modelID)
    {
        modelID = null;
        ConfigChapter configChapter = ConfigChapter.Tem(chapterID);

        // A missing row and a failed read both go to the else branch; otherwise the cell text is
        // parsed by AuHelper.TryStringToStringDic, whose result decides the return value.
        if (configChapter != null && AuHelper.GetVariableValue<ConfigChapter>(configChapter, variableName_ModelID, out string configOutKey))
        {
            return  AuHelper.TryStringToStringDic(configOutKey, out modelID);
        }
        else
        {
            Debug.LogError("配置表<" + chapterID + ">中的key<modelID>为空！");
            return false;
        }
    }





    /// <summary>
    /// 获取配置表开放需求！
    /// </summary>
    public bool GetChapterUpgradeNeedValue(string chapterID, int level, out string need)
    {
        need = null;
        ConfigChapter configChapter = ConfigChapter.Tem(chapterID);

        // The chapter_UpgradeNeed cell is resolved through GetLevelConfigValue, so a
        // "ConfigLevel:..." reference gives the value for this level.
        if (configChapter != null && AuHelper.GetVariableValue<ConfigChapter>(configChapter, variableName_UpgradeNeed, out string configOutKey))
        {
            return GetLevelConfigValue(level, configOutKey, out need);
        }
        else
        {
            Debug.LogError("配置表<" + chapterID + ">中的key<chapter_UpgradeNeed>为空！");
            return false;
        }


    }






    /// <summary>
    /// 通过当前章节ID获取当前章节的最大等级！
    /// </summary>
    public bool GetChapterLevelMax( string chapterID, out int levelMax)
    {
        // 1 stays when the chapter row is missing; the two count getters below keep the same
        // default of 1.
        levelMax = 1;

        ConfigChapter configChapter = ConfigChapter.Tem(chapterID);

        if (configChapter != null)
        {
            return AuHelper.GetVariableValue<ConfigChapter>(configChapter, variableName_MaxLevel, out levelMax);
        }
        else
        {
            Debug.LogError("配置表<" + chapterID + ">中的key<levelMax>为空！");
            return false;
        }

    }




    /// <summary>
    /// 获取物块最大容量！
    /// </summary>
    public bool GetChapterDeviceMaxCount( string chapterID, out int deviceMaxCount)
    {
        deviceMaxCount = 1;

        ConfigChapter configChapter = ConfigChapter.Tem(chapterID);

        if (configChapter != null)
        {
            return AuHelper.GetVariableValue<ConfigChapter>(configChapter, variableName_DeviceMaxCount, out deviceMaxCount);
        }
        else
        {
            Debug.LogError("配置表<" + chapterID + ">中的key<deviceMaxCount>为空！");
            return false;
        }

    }



    /// <summary>
    /// 获取章节默认解锁物块数量！
    /// </summary>
    public bool GetChapterInitDeviceUnlockCount( string chapterID, out int initDeviceCount)
    {
        initDeviceCount = 1;

        ConfigChapter configChapter = ConfigChapter.Tem(chapterID);

        if (configChapter != null)
        {
            return AuHelper.GetVariableValue<ConfigChapter>(configChapter, variableName_InitDeviceUnlockCount, out initDeviceCount);
        }
        else
        {
            Debug.LogError("配置表<" + chapterID + ">中的key<initDeviceUnlockCount>为空！");
            return false;
        }
    }


    /// <summary>
    /// 通过当前的物块，随机生成一个新的物块！
    /// </summary>
    public bool GetChapterCreateConsumerID_Random( string configID, string configKey, out string consumerID)
    {
        consumerID = "actor:1";

        return true;
    }












    #endregion

}
