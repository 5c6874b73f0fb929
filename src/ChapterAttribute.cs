/*
 * Models one upgradable chapter attribute, keyed by uid, whose level is saved per chapter and
 * whose icon, cost, value and limits come from ConfigManager. The constructor calls RefreshData,
 * which loads cached fields once and re-reads level-dependent values on each call. Unlock and
 * Upgrade save the level, call RefreshData, then CallBack, which applies the effect by uid. Costs
 * get a TutorManager percentage discount before being compared with coin strings, and a vending
 * object cycles coin output through a Threed_Trigger and a TimeHelper timer.
 */
using UnityEngine;

[System.Serializable]
public class ChapterAttribute
{
    /// <summary> 序列 </summary>
    public int uid;
    /// <summary> 章节 </summary>
    private string chapterID;
    /// <summary> 配置 </summary>
    private string configID;
    /// <summary> 移速系数比例 </summary>
    private const float speedMaxRatio = 2;
    /// <summary> 最大等级 </summary>
    private int levelMax;
    /// <summary> 解锁需要的等级 </summary>
    public int unlockNeedLevel;
    /// <summary> 当前等级 </summary>
    public int level;
    /// <summary> 是否解锁 </summary>
    public bool isUnlock;
    /// <summary> 升级消耗 </summary>
    public string upgradeNeed;
    /// <summary> 功能图标名字 </summary>
    public string iconName;
    /// <summary> 数值（一级） </summary>
    public string otherValue;

    /// <summary> 用于设备升级的回调 </summary>
    public Handler OnUpgrade;
    /// <summary> 1级时的数值 </summary>
    private string baseValue;

    /// <summary>
    /// A uid below 1 is only logged, not rejected. unlockNeedLevel starts at -1 and level at 0 so
    /// that RefreshData knows both still have to be loaded.
    /// </summary>
    public ChapterAttribute(int uid, string chapterID, string configID, Handler OnUpgrade)
    {
        if (uid < 1)
        {
            Debug.LogError("uid 必须从1 开始 !");
        }
        this.chapterID = chapterID;
        this.configID = configID;
        this.uid = uid;
        this.unlockNeedLevel = -1;
        this.OnUpgrade = OnUpgrade;
        this.RefreshData();
    }

    /// <summary>
    /// Without an icon entry for this chapter and uid the method returns at once, leaving level,
    /// cost and values unloaded. Otherwise iconName loads while empty, unlockNeedLevel while
    /// negative and level while 0. upgradeNeed, otherValue and baseValue are re-read on every call.
    /// </summary>
    public void RefreshData()
    {
        if (!SingletonTemplate<ConfigManager>.inst.GetChapterAttributeIconName(this.chapterID, uid, out string iconString))
        {
            return;
        }
        // AuHelper.GetValue takes the part of the icon string under the key "{uid}:", e.g. "3:"
        // for uid 3.
        string key = string.Format("{0}:", uid);
        if (string.IsNullOrEmpty(this.iconName))
        {
            if (AuHelper.GetValue(iconString, key, out string iconName_))
            {
                this.iconName = iconName_;
            }
            else
            {
                Debug.LogError(string.Format(" <{0} -- {1}> 配置表内容出错 ！", this.chapterID, uid));
            }
        }
        if (this.unlockNeedLevel < 0)
        {
            SingletonTemplate<ConfigManager>.inst.GetAttributeUnlockNeedLevel(this.chapterID, uid, out this.unlockNeedLevel);
        }
        string data;
        // Level 0 means not yet loaded. A saved entry marks the attribute unlocked and supplies
        // its level; without one it stays locked and InitLevel sets the start level. A saved level
        // of 0 keeps this branch open, so the save is read again on the next refresh.
        if (this.level == 0)
        {
            if (SingletonTemplate<DataManager>.inst.GetData(this.GetDataKey, out data))
            {
                this.isUnlock = true;
                if (!int.TryParse(data, out this.level))
                {
                    Debug.LogError("存档的数据 转化格式失败！");
                }
            }
            else
            {
                this.isUnlock = false;
                this.InitLevel();
            }
        }
        // The cost is for the next level, clamped to 1..levelMax: level 3 of 5 reads the level-4
        // cost, level 5 of 5 the level-5 cost, level 0 the level-1 cost. baseValue below is read
        // with level argument 0.
        SingletonTemplate<ConfigManager>.inst.GetChapterAttributeUpgradeNeed(chapterID, Mathf.Clamp(this.GetLevel + 1, 1, this.GetLevelMax), uid, out this.upgradeNeed);
        SingletonTemplate<ConfigManager>.inst.GetChapterAttributeOtherValue(this.chapterID, this.GetLevel, uid, out this.otherValue);
        SingletonTemplate<ConfigManager>.inst.GetChapterAttributeOtherValue(this.chapterID, 0, uid, out this.baseValue);
    }

    public string GetBaseValue { get { return this.baseValue; } }

    /// <summary>
    /// Applies the TutorManager coefficient as a percentage discount: upgradeNeed 200 with
    /// coefficient 25 gives 200 × 0.75 = "150.00". A coefficient of 0 or less means no discount,
    /// and a string that fails to parse yields "0".
    /// </summary>
    public string GetUpgradeNeed
    {
        get
        {
            if (!decimal.TryParse(this.upgradeNeed, out decimal _upgradeNeed))
            {
                Debug.LogError("<" + this.upgradeNeed + "> -- !!!!");
                return "0";
            }
            if (!decimal.TryParse(SingletonTemplate<TutorManager>.inst.GetMultiplyingCoefficient, out decimal multiplyingCoefficient))
            {
                Debug.LogError("<" + SingletonTemplate<TutorManager>.inst.GetMultiplyingCoefficient + "> -- !!!!");
                return "0";
            }
            if (multiplyingCoefficient <= 0)
            {
                multiplyingCoefficient = 1;
            }
            else
            {
                multiplyingCoefficient = decimal.One - multiplyingCoefficient / 100;
            }
            return (_upgradeNeed * multiplyingCoefficient).ToString();
        }
    }

    public bool GetIsUnlock { get { return this.isUnlock; } }

    public string GetDataKey
    {
        get { return string.Format("{0}:{1}:{2}", "ChapterAttribute", this.chapterID, this.uid); }
    }

    /// <summary>
    /// While unlockNeedLevel is still the constructor's -1, any curLevel of -1 or more passes.
    /// </summary>
    public bool GetCanUnlock(int curLevel)
    {
        return this.unlockNeedLevel <= curLevel;
    }

    /// <summary>
    /// targetValue starts as language entry "20" and is returned that way at max level. Otherwise
    /// it becomes the AuHelper.TryStringToString form of the discounted cost, which is also the
    /// amount checked against curCoin.
    /// </summary>
    public bool GetCanUpgrade(string curCoin, out string targetValue)
    {
        targetValue = SingletonTemplate<ConfigManager>.inst.GetLanguage("20");
        if (this.level >= this.GetLevelMax)
        {
            return false;
        }
        if (!AuHelper.TryStringToString(this.GetUpgradeNeed, out targetValue))
        {
            Debug.LogError("转换错误！<" + this.GetUpgradeNeed + ">--<targetValue>");
            return false;
        }

        return this.GetCanUpgrade(curCoin, this.GetUpgradeNeed);
    }

    public bool GetCanUpgrade(string curCoin)
    {
        return this.GetCanUpgrade(curCoin, this.GetUpgradeNeed);
    }

    /// <summary>
    /// Returns false at max level or when either amount is empty or unparsable. Otherwise both are
    /// compared as decimals, so "150" against "150.00" passes.
    /// </summary>
    public bool GetCanUpgrade(string curCoin, string needCoin)
    {
        if (this.level >= this.GetLevelMax)
        {
            return false;
        }
        if (string.IsNullOrEmpty(curCoin))
        {
            Debug.LogError("传入的字节是空的！检查传入的操作是否合法！");
            return false;
        }
        if (!decimal.TryParse(curCoin, out decimal _curToken))
        {
            Debug.LogError("转换错误！<" + curCoin + ">--<targetValue>");
            return false;
        }

        if (!decimal.TryParse(needCoin, out decimal _needCoin))
        {
            Debug.LogError("转换错误！<" + needCoin + ">--<targetValue>");
            return false;
        }
        return _curToken >= _needCoin;
    }

    /// <summary>
    /// Only uids 1, 101, 102 and 103 start at level 1; any other uid keeps its current level, 0 for
    /// a fresh attribute.
    /// </summary>
    private void InitLevel()
    {
        switch (this.uid)
        {
            case 1:
            case 101:
            case 102:
            case 103:
                this.level = 1;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The callback gets the discounted cost from the upgradeNeed loaded by the last RefreshData,
    /// before the refresh below reloads it. CallBack then applies the effect.
    /// </summary>
    public void Unlock(Handler callBack)
    {
        this.isUnlock = true;
        this.InitLevel();
        SingletonTemplate<DataManager>.inst.SaveData(this.GetDataKey, this.level.ToString());
        if (callBack != null)
        {
            callBack(this.GetUpgradeNeed);
        }
        this.RefreshData();
        this.CallBack();
    }

    public void Upgrade(Handler callBack)
    {
        // The cost is captured first because RefreshData replaces upgradeNeed with the next
        // level's cost, and the callback needs the amount for this upgrade. The level is capped at
        // GetLevelMax, so at max the same level is saved again.
        string paidUpgradeNeed = this.GetUpgradeNeed;
        this.level++;
        this.level = Mathf.Min(this.level, this.GetLevelMax);
        SingletonTemplate<DataManager>.inst.SaveData(this.GetDataKey, this.level.ToString());
        this.RefreshData();
        if (callBack != null)
        {
            callBack(paidUpgradeNeed);
        }
        if (this.OnUpgrade != null)
        {
            this.OnUpgrade(string.Format("{0},{1}", uid, otherValue));
        }
        this.CallBack();
        SingletonTemplate<EventManager>.inst.Dispatch("Refresh_Task_UI", null);
    }

    /// <summary>
    /// Applies the current level by uid. 102 sets actor move speed and device-use time. 103 unlocks
    /// the chapter's device when IsCanUnlockDevice holds and otherwise upgrades it, passing this
    /// level. Uids 1 to 5 only pick a record type. Once one of those reaches max level,
    /// "statusRecord" is tracked with the levels of attributes "101", "102" and "103".
    /// </summary>
    public void CallBack()
    {
        var recordType = CommonEnum.MT_StatusRecordType.Default;
        var _chapterControl = SingletonBehaviour<ChapterManager>.inst.GetCurChapterControl;
        switch (this.uid)
        {
            case 1:
                recordType = CommonEnum.MT_StatusRecordType.Item_1;
                break;
            case 2:
                recordType = CommonEnum.MT_StatusRecordType.Item_2;
                break;
            case 3:
                recordType = CommonEnum.MT_StatusRecordType.Item_3;
                break;
            case 4:
                recordType = CommonEnum.MT_StatusRecordType.Item_4;
                break;
            case 5:
                recordType = CommonEnum.MT_StatusRecordType.Item_5;
                break;
            case 101:
                break;
            case 102:
                SingletonBehaviour<Consumer.ActorManager>.inst.SetMoveSpeed(this.GetCurMoveSpeed);
                SingletonBehaviour<Consumer.ActorManager>.inst.SetUseDeviceTime(_chapterControl.GetOtherValue_UseDeviceTime);
                break;
            case 103:
                if (_chapterControl.IsCanUnlockDevice)
                {
                    if (!_chapterControl.UnlockDevice(this.level))
                    {
                        Debug.LogError("解锁设备失败！");
                    }
                }
                else
                {
                    if (!_chapterControl.UpgradeDevice(this.level))
                    {
                        Debug.LogError("强化设备失败！");
                    }
                }
                break;
            default:
                break;
        }
        if (this.GetLevel >= this.GetLevelMax)
        {
            if (recordType != CommonEnum.MT_StatusRecordType.Default)
            {
                AuHelper.MtTack("statusRecord", AuHelper.GetCurAccumulativeTime, (int)recordType, _chapterControl.GetAttributeInfoDic["101"].GetLevel, _chapterControl.GetAttributeInfoDic["102"].GetLevel, _chapterControl.GetAttributeInfoDic["103"].GetLevel, _chapterControl.soleID);
            }
        }
    }

    /// <summary>
    /// Reuses or adds the Threed_Trigger, clears its effect and routes its callback to AddCoin. A
    /// timer keyed by VendingTimeKey plus chapterID waits the show time, then shows the output
    /// computed when it fires.
    /// </summary>
    public void OnPlayOutput_Vending(Transform transformVending)
    {
        if (!transformVending.GetComponent<Threed_Trigger>())
        {
            this.threed_Trigger = transformVending.gameObject.AddComponent<Threed_Trigger>();
        }
        else
        {
            this.threed_Trigger = transformVending.GetComponent<Threed_Trigger>();
        }
        this.threed_Trigger.ActiveEffect(null);
        this.threed_Trigger.callBack = new Handler(this.AddCoin);
        var _chapterControl = SingletonBehaviour<ChapterManager>.inst.GetCurChapterControl;
        SingletonBehaviour<TimeHelper>.inst.PlayTime(VendingTimeKey + this.chapterID, _chapterControl.GetVendingOtherValueTime_ShowTime, (object param) =>
        {
            _chapterControl.ActiveVendingDateTime();
            this.threed_Trigger.ActiveEffect(GetOutput_Vending.ToString());
        }, false);
    }

    /// <summary>
    /// Output is time / 10 × value: time 30 and value "2" give 6.
    /// </summary>
    private decimal GetOutput_Vending
    {
        get
        {
            var cur = SingletonBehaviour<ChapterManager>.inst.GetCurChapterControl;
            return (decimal)cur.GetVendingOtherValueTime / decimal.Parse("10") * decimal.Parse(cur.GetVendingOtherValue);
        }
    }

    private const string VendingTimeKey = "VendingTimeKey";
    private Threed_Trigger threed_Trigger;

    /// <summary>
    /// Adds the output through the chapter's AddCoin setter, clears the effect, restarts the timer
    /// and shows a coin effect at the trigger's x and z, 1.9 up, turned -45 degrees. temCoin is
    /// fixed here, so the restarted timer shows this amount.
    /// </summary>
    private void AddCoin(object param)
    {
        var temCoin = this.GetOutput_Vending.ToString();
        var _chapterControl = SingletonBehaviour<ChapterManager>.inst.GetCurChapterControl;
        _chapterControl.AddCoin = temCoin;
        this.threed_Trigger.ActiveEffect(null);
        SingletonBehaviour<TimeHelper>.inst.PlayTime(VendingTimeKey + this.chapterID, _chapterControl.GetVendingOtherValueTime_ShowTime, (object _null) =>
        {
            _chapterControl.ActiveVendingDateTime();
            this.threed_Trigger.ActiveEffect(temCoin);
        }, false);
        SingletonTemplate<EventManager>.inst.Dispatch("SHOW_CONSUMER_EFFECT_OUTPUT_COIN", new EffectInfo()
        {
            message = AuHelper.TryStringToString(temCoin),
            showTime = 1,
            prefabName = "effect_RewardCoin",
            targetPosition = new Vector3(this.threed_Trigger.transform.position.x, 1.9f, this.threed_Trigger.transform.position.z),
            targetRotation = Quaternion.Euler(0, -45, 0)
        });
    }

    /// <summary>
    /// levelMax 0 means not loaded. The config value is cached on first access; if it stays 0, the
    /// lookup repeats next time.
    /// </summary>
    public int GetLevelMax
    {
        get
        {
            if (this.levelMax == 0)
            {
                if (!SingletonTemplate<ConfigManager>.inst.GetChapterAttributeLevelMax(this.chapterID, this.uid, out this.levelMax))
                {
                    Debug.LogError("配置表出错 " + this.chapterID);
                }
            }
            return this.levelMax;
        }
    }

    /// <summary>
    /// Raises otherValue by the SolicitConsumer extra as a percentage: 10 with extra 20 gives 10 ×
    /// 1.2 = "12.0". An unparsable otherValue gives "0".
    /// </summary>
    public string GetOtherValue_SolicitConsumer
    {
        get
        {
            if (!decimal.TryParse(otherValue, out decimal _otherValue))
            {
                Debug.LogError("<" + otherValue + ">  -- !!!");
                return "0";
            }
            decimal valueExtra = SingletonTemplate<TutorManager>.inst.GetValueExtra(TutorManager.ExtraValueType.SolicitConsumer);
            valueExtra = decimal.One + valueExtra / 100;

            return (_otherValue * valueExtra).ToString();
        }

    }

    /// <summary>
    /// Scales linearly from 0 at level 0 to speedMaxRatio at max level: level 5 of 10 gives 1.
    /// </summary>
    public float GetCurMoveSpeed
    {
        get { return speedMaxRatio / GetLevelMax * this.level; }
    }

    public int GetLevel
    {
        get { return this.level; }
    }

    /// <summary>
    /// Receive_Output and Interaction_Count values are in ten-thousandths and become a multiplier:
    /// "2500" gives 1.25. float.Parse throws on non-numeric text.
    /// </summary>
    public string GetOtherValue
    {
        get
        {
            switch (this.uid)
            {
                case (int)ChapterConfigType.Receive_Output:
                case (int)ChapterConfigType.Interaction_Count:
                    return (1 + float.Parse(this.otherValue) / 10000).ToString();
                case (int)ChapterConfigType.Solicit_Consumer_Extra_Output:
                    return this.otherValue;
                default:
                    return this.otherValue;
            }
        }
    }

    /// <summary>
    /// A Solicit_Consumer_Extra_Output value of 0.75 shows as 50, from (0.75 - 0.5) / 0.5 × 100. A
    /// Receive_Output or Interaction_Count value of 2500 shows as 25.
    /// </summary>
    public string GetOtherValue_UI
    {
        get
        {
            switch (this.uid)
            {
                case (int)ChapterConfigType.Solicit_Consumer_Extra_Output:
                    {
                        return ((float.Parse(this.otherValue) - 0.5f) / 0.5f * 100f).ToString();
                    }
                case (int)ChapterConfigType.Receive_Output:
                case (int)ChapterConfigType.Interaction_Count:
                    {
                        return (float.Parse(this.otherValue) / 100f).ToString();
                    }
                default:
                    return this.otherValue;
            }
        }
    }
}
