/*
 * Holds one tutor or consumer entry built from a ConfigTutor or ConfigConsumer, with its level
 * saved under a type-specific key. Effect values and upgrade cost are found in two steps:
 * AuHelper.TryVariableValue reads a named field of the config object, and that value is resolved
 * for a level through ConfigManager.GetLevelConfigValue. The constructor copies the config, loads
 * the saved level, fills the cached values and shows an unlocked tutor's model. Unlock and Upgrade
 * spend chapter tokens, track the spend, save the level and refresh the same values. The GetIsCan
 * properties compare cached costs with ChapterManager's token string.
 */
using UnityEngine;

public class CommonControlBase : CommonObjectBase
{
    public enum CommonType
    {
        Default,
        Tutor,
        Consumer
    }

    /// <summary>
    /// Decides which config field is filled and which save-key prefix is used; Default gets
    /// neither.
    /// </summary>
    private CommonType curCommonType;

    private Transform modelTransform;   //某个物体的Transform
    private string cacheName;

    private string description;
    private int level;
    private int maxLevel;
    private string positionPath;
    private string upgradeNeed;
    public string unlockNeed;
    public string modelName;
    public string effectItem1;
    public string effectItem2;
    public string nextEffectItem1;
    public string nextEffectItem2;
    public string unlockCondition;
    /// <summary>
    /// Only the config matching curCommonType is set; RefreshOtherItemValue logs and returns false
    /// when it is null.
    /// </summary>
    private ConfigTutor configTutor;
    private ConfigConsumer configConsumer;
    private string getEffectValue_UI;

    public int GetMaxLevel
    {
        get { return this.maxLevel; }
    }

    public bool GetIsUnlock
    {
        get { return this.isUnlock; }
    }

    /// <summary>
    /// False at max level. Otherwise the cached upgradeNeed is compared as a decimal with
    /// ChapterManager's token string, and a parse failure on either side gives false.
    /// </summary>
    public bool GetIsCanUpgrade
    {
        get
        {
            if (GetIsLevelMax)
            {
                return false;
            }
            if (!decimal.TryParse(this.upgradeNeed, out decimal needCoin))
            {
                UnityEngine.Debug.LogError(string.Format("数值转化失败 <{0}>", this.upgradeNeed));
                return false;
            }
            if (!decimal.TryParse(SingletonBehaviour<ChapterManager>.inst.GetToken, out decimal curToken))
            {
                UnityEngine.Debug.LogError("数值转化失败 <" + SingletonBehaviour<ChapterManager>.inst.GetToken + ">");
                return false;
            }
            return needCoin <= curToken;
        }
    }

    /// <summary>
    /// Same test against unlockNeed, with no level check.
    /// </summary>
    public bool GetIsCanUnlock
    {
        get
        {
            if (!decimal.TryParse(this.unlockNeed, out decimal needCoin))
            {
                UnityEngine.Debug.LogError(string.Format("数值转化失败 <{0}>", this.unlockNeed));
                return false;
            }
            if (!decimal.TryParse(SingletonBehaviour<ChapterManager>.inst.GetToken, out decimal curToken))
            {
                UnityEngine.Debug.LogError("数值转化失败 <" + SingletonBehaviour<ChapterManager>.inst.GetToken + ">");
                return false;
            }
            return needCoin <= curToken;
        }
    }

    /// <summary>
    /// Save key per type, e.g. "TutorLevel" + soleID for a tutor.
    /// </summary>
    private string GetDataKey
    {
        get
        {
            switch (this.curCommonType)
            {
                case CommonType.Default:
                    return "";
                case CommonType.Tutor:
                    return "TutorLevel" + this.soleID;
                case CommonType.Consumer:
                    return "ConsumerLevel" + this.soleID;
                default:
                    return "";
            }
        }
    }

    /// <summary>
    /// Language keys are soleID + "Name" and soleID + "Description". A result is cached only while
    /// non-empty, so an empty lookup is retried on every access.
    /// </summary>
    public string GetName
    {
        get
        {
            if (string.IsNullOrEmpty(this.cacheName))
            {
                this.cacheName = SingletonTemplate<ConfigManager>.inst.GetLanguage(this.soleID + "Name");
            }
            return this.cacheName;
        }
    }

    public string GetDescription
    {
        get
        {
            if (string.IsNullOrEmpty(this.description))
            {
                this.description = SingletonTemplate<ConfigManager>.inst.GetLanguage(this.soleID + "Description");
            }
            return this.description;
        }
    }

    public int GetLevel
    {
        get { return this.level; }
    }

    public string GetModelID
    {
        get { return this.modelName; }
    }

    public bool GetIsLevelMax
    {
        get
        {
            return this.level >= this.maxLevel;
        }
    }

    private const string upgradeNeed_VariableName = "upgradeNeed";
    /// <summary>
    /// Reloads the next-level cost when the cache is empty or "0".
    /// </summary>
    public string GetUpgradeNeedValue
    {
        get
        {
            if (string.IsNullOrEmpty(this.upgradeNeed) || this.upgradeNeed == "0")
            {
                this.RefreshOtherItemValue(upgradeNeed_VariableName, out this.upgradeNeed);
            }
            return this.upgradeNeed;
        }
    }

    public string GetUnlockNeedValue
    {
        get { return this.unlockNeed; }
    }

    /// <summary>
    /// Effect strings are fractions: "0.2" gives a multiplier of 1.2 here and 20 in the _UI
    /// properties. double.Parse throws on non-numeric text.
    /// </summary>
    public double GetOutputValueUp
    {
        get { return 1 + double.Parse(this.effectItem1); }
    }

    public double GetExpValueUp
    {
        get { return 1 + double.Parse(this.effectItem2); }
    }

    public virtual double GetNextOutputValueUp_UI
    {
        get { return double.Parse(this.nextEffectItem1) * 100; }
    }

    public virtual double GetNextExpValueUp_UI
    {
        get { return double.Parse(this.nextEffectItem2) * 100; }
    }

    public virtual double GetOutputValueUp_UI
    {
        get { return double.Parse(this.effectItem1) * 100; }
    }

    public virtual double GetExpValueUp_UI
    {
        get { return double.Parse(this.effectItem2) * 100; }
    }

    public virtual string GetEffectValue_UIString
    {
        get
        {
            return this.getEffectValue_UI;
        }
    }

    /// <summary>
    /// Returns "" for a level above max. A level above the current one uses the cached next-level
    /// values, which are always current level + 1 whatever level is asked. Otherwise the current
    /// values are used. Index 1 picks the output effect and any other index the exp effect; the
    /// number goes into the GetEffectValue_UIString format.
    /// </summary>
    public virtual string GetEffectValue_UI(int index, int level)
    {
        if (level > this.GetMaxLevel)
        {
            return "";
        }
        double value = 0;
        if (level > this.GetLevel)
        {
            value = this.GetNextExpValueUp_UI;
            if (index == 1)
            {
                value = GetNextOutputValueUp_UI;
            }
        }
        else
        {
            value = this.GetExpValueUp_UI;
            if (index == 1)
            {
                value = GetOutputValueUp_UI;
            }
        }
        return string.Format(this.GetEffectValue_UIString, value);
    }

    /// <summary>
    /// A Tutor also copies positionPath and a Consumer its unlockCondition; Default copies nothing.
    /// A saved level overrides the config's defaultUnlock: above 0 means unlocked, 0 means locked.
    /// Values are refreshed only after the level is known, because they are looked up by level.
    /// </summary>
    public CommonControlBase(object config, CommonType type)
    {
        this.curCommonType = type;
        switch (this.curCommonType)
        {
            case CommonType.Tutor:

                this.configTutor = config as ConfigTutor;
                this.soleID = this.configTutor.soleID;
                this.configID = this.configTutor.configID;
                this.maxLevel = this.configTutor.maxLevel;
                this.unlockNeed = this.configTutor.unlockNeed;
                this.modelName = this.configTutor.modelName;
                this.positionPath = this.configTutor.positionPath;
                this.isUnlock = this.configTutor.defaultUnlock;
                break;
            case CommonType.Consumer:
                this.configConsumer = config as ConfigConsumer;
                this.soleID = configConsumer.soleID;
                this.configID = configConsumer.configID;
                this.maxLevel = this.configConsumer.maxLevel;
                this.unlockNeed = this.configConsumer.unlockNeedValue;
                this.modelName = configConsumer.modelName;
                this.isUnlock = this.configConsumer.defaultUnlock;
                this.unlockCondition = configConsumer.unlockCondition;
                break;

        }
        if (SingletonTemplate<DataManager>.inst.GetData(this.GetDataKey, out string data))
        {
            if (!int.TryParse(data, out this.level))
            {
                Debug.LogError("<" + data + ">  转化 int 失败！");
            }
            this.isUnlock = this.level > 0;
        }
        this.RefreshEffectValue();
        this.RefreshOtherItemValue(upgradeNeed_VariableName, out this.upgradeNeed);
        if (this.isUnlock && this.curCommonType == CommonType.Tutor)
        {
            this.ShowModel();
        }
    }

    /// <summary>
    /// Current effects use the level capped at maxLevel and next effects level + 1 with the same
    /// cap, so at max level both pairs are equal.
    /// </summary>
    private void RefreshEffectValue()
    {
        this.RefreshOtherItemValue("effectItem1", out this.effectItem1);
        this.RefreshOtherItemValue("effectItem2", out this.effectItem2);

        this.RefreshOtherItemValue("effectItem1", this.level + 1, out this.nextEffectItem1);
        this.RefreshOtherItemValue("effectItem2", this.level + 1, out this.nextEffectItem2);
    }

    /// <summary>
    /// Effect fields use min(maxLevel, level). upgradeNeed uses the next level clamped to
    /// 1..maxLevel, so level 0 of 5 reads the level-1 cost and level 5 of 5 the level-5 cost. The
    /// field's value from the config object is the key passed to GetLevelConfigValue, and any
    /// failed step logs and returns false.
    /// </summary>
    private bool RefreshOtherItemValue(string variableName, out string targetValue)
    {
        targetValue = null;
        int level = Mathf.Min(this.maxLevel, this.GetLevel);
        if (variableName == upgradeNeed_VariableName)
        {
            level = Mathf.Clamp(this.GetLevel + 1, 1, this.maxLevel);
        }
        object configObject = null;
        switch (this.curCommonType)
        {
            case CommonType.Tutor:
                if (this.configTutor == null)
                {
                    Debug.LogError(" <" + this.soleID + "> ConfigTutor is null !!");
                    return false;
                }
                configObject = this.configTutor;
                break;
            case CommonType.Consumer:
                if (this.configConsumer == null)
                {
                    Debug.LogError(" <" + this.soleID + "> configConsumer is null !!");
                    return false;
                }
                configObject = this.configConsumer;
                break;
        }
        if (!AuHelper.TryVariableValue<object>(configObject, variableName, out object variableValue))
        {
            Debug.LogError("<" + variableName + ">ConfigTutor  is not get  !");
            return false;
        }
        if (!SingletonTemplate<ConfigManager>.inst.GetLevelConfigValue(level, variableValue.ToString(), out targetValue))
        {
            Debug.LogError(string.Format("< {0}- {1} - {2} - {3}> config level not get !", this.soleID, variableName, level, variableValue.ToString()));
            return false;
        }

        return true;
    }

    /// <summary>
    /// Same lookup for an explicit level, capped at maxLevel only, with no lower bound and no
    /// upgradeNeed case.
    /// </summary>
    private bool RefreshOtherItemValue(string variableName, int level, out string targetValue)
    {
        targetValue = null;
        int clampedLevel = Mathf.Min(this.maxLevel, level);
        object configObject = null;
        switch (this.curCommonType)
        {
            case CommonType.Tutor:
                if (this.configTutor == null)
                {
                    Debug.LogError(" <" + this.soleID + "> ConfigTutor is null !!");
                    return false;
                }
                configObject = this.configTutor;
                break;
            case CommonType.Consumer:
                if (this.configConsumer == null)
                {
                    Debug.LogError(" <" + this.soleID + "> configConsumer is null !!");
                    return false;
                }
                configObject = this.configConsumer;
                break;
        }
        if (!AuHelper.TryVariableValue<object>(configObject, variableName, out object variableValue))
        {
            Debug.LogError("<" + variableName + ">ConfigTutor  is not get  !");
            return false;
        }
        if (!SingletonTemplate<ConfigManager>.inst.GetLevelConfigValue(clampedLevel, variableValue.ToString(), out targetValue))
        {
            Debug.LogError(string.Format("< {0}- {1} - {2} - {3}> config level not get !", this.soleID, variableName, clampedLevel, variableValue.ToString()));
            return false;
        }
        return true;
    }

    /// <summary>
    /// The model is instantiated once and cached. Later calls only move it to the Transform
    /// ChapterManager finds for positionPath, copying position and rotation, and activate it if
    /// hidden.
    /// </summary>
    public void ShowModel()
    {
        if (!this.modelTransform)
        {
            var prefab = SingletonTemplate<LoadAssetManager>.inst.LoadPrefab(this.modelName, LoadAssetManager.PrefabConfigDataType.Game);
            if (prefab)
            {
                this.modelTransform = GameObject.Instantiate(prefab).transform;
                this.modelTransform.localRotation = default(Quaternion);
                this.modelTransform.localScale = Vector3.one;
            }
        }

        if (!SingletonBehaviour<ChapterManager>.inst.GetTargetPosition(this.positionPath, out Transform targetTrans))
        {
            Debug.LogError("没能成功显示导师模型！");
            return;
        }
        this.modelTransform.position = targetTrans.position;
        this.modelTransform.rotation = targetTrans.rotation;
        if (!this.modelTransform.gameObject.activeSelf)
        {
            this.modelTransform.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Only the unlock state is checked here; GetIsCanUpgrade holds the cost and max-level test.
    /// The cached upgradeNeed is spent and tracked as "useDiamond" before it is replaced. The new
    /// level is saved before effects and the next cost are reloaded for it.
    /// </summary>
    public virtual bool Upgrade()
    {
        if (!this.isUnlock)
        {
            Debug.LogError("先解锁再升级！");
            return false;
        }
        SingletonBehaviour<ChapterManager>.inst.MinusToken(this.upgradeNeed);
        this.level++;
        var _source = CommonEnum.MT_source_UseDiamondType.Default;
        switch (this.curCommonType)
        {
            case CommonType.Tutor:
                _source = CommonEnum.MT_source_UseDiamondType.UpgradeTutor;
                break;
            case CommonType.Consumer:
                _source = CommonEnum.MT_source_UseDiamondType.UpgradeConsumer;
                break;
        }
        AuHelper.MtTack("useDiamond", this.upgradeNeed, (int)_source, this.soleID, AuHelper.GetCurAccumulativeTime, this.GetLevel);
        SingletonTemplate<DataManager>.inst.SaveData(GetDataKey, this.level.ToString());
        this.RefreshEffectValue();
        this.RefreshOtherItemValue(upgradeNeed_VariableName, out this.upgradeNeed);
        return true;
    }

    /// <summary>
    /// Spends unlockNeed, sets and saves level 1, and tracks the spend with the same source values
    /// as Upgrade. A tutor's model is shown, values reload for level 1, and the chapter UI and
    /// achievement red dot are told to refresh.
    /// </summary>
    public virtual bool Unlock()
    {
        SingletonBehaviour<ChapterManager>.inst.MinusToken(this.GetUnlockNeedValue);
        this.isUnlock = true;
        this.level = 1;
        var _source = CommonEnum.MT_source_UseDiamondType.Default;
        switch (this.curCommonType)
        {
            case CommonType.Tutor:
                _source = CommonEnum.MT_source_UseDiamondType.UpgradeTutor;
                break;
            case CommonType.Consumer:
                _source = CommonEnum.MT_source_UseDiamondType.UpgradeConsumer;
                break;
        }
        AuHelper.MtTack("useDiamond", this.unlockNeed, (int)_source, this.soleID, AuHelper.GetCurAccumulativeTime, this.GetLevel);
        SingletonTemplate<DataManager>.inst.SaveData(this.GetDataKey, this.level.ToString());
        if (this.curCommonType == CommonType.Tutor)
        {
            this.ShowModel();
        }
        this.RefreshEffectValue();
        this.RefreshOtherItemValue(upgradeNeed_VariableName, out this.upgradeNeed);
        SingletonTemplate<EventManager>.inst.Dispatch("FLUSH_CHAPTER_MANAGER_UI", null);
        SingletonTemplate<EventManager>.inst.Dispatch("Flush_Red_Dot_UI", CommonEnum.RedDotSystemType.Achievement);
        return true;
    }
}

/// <summary>
/// Identity and unlock state that CommonControlBase sets from config and save data.
/// </summary>
[System.Serializable]
public class CommonObjectBase
{
    /// <summary> 独一无二的ID </summary>
    public string soleID;
    /// <summary> 配置ID </summary>
    public string configID;
    /// <summary> 是否解锁 </summary>
    public bool isUnlock;
    /// <summary> 名字 </summary>
    public string name;
}
