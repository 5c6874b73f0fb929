/*
 * Holds one chapter's progress and its running scene. Coins, exp and level are kept as decimal
 * strings, saved through DataManager under keys that end with the chapter ID, and announced
 * through EventManager so the UI can refresh. The constructor loads the saved values. Attributes
 * are built lazily and feed most numbers here: the scene model follows attribute "103"'s level,
 * and queue size, spawn rate, device count and output read other attributes. SetActive(true)
 * starts a repeating consumer-spawn timer and UpgradeChapterModel swaps the model and re-places
 * the queued consumers. Offline earnings are measured from a saved timestamp and paid out through
 * AddCoin.
 */
using System;
using Consumer;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class ChapterControl : CommonObjectBase
{
    const int initLevel = 0;
    // 提炼
    public string expValue;
    public string outputCoefficient;
    public float speedCoefficient;
    public int outputLevel;
    public float speedLevel;
    public int chargesLevel;
    public string careatConsumerProbability;
    public float careatConsumerSpeed;
    public int chaptesType;

    // 提炼
    string curExp;
    string curCoin;
    public string chapterIndex;
    int curLevel;

    /// <summary>
    /// Overwritten on every read of GetTransformVending, so it only holds the last lookup.
    /// </summary>
    Transform transformVending;

    // 场景模型ID，根据等级改变外观 >> 来源于 控制属性103
    Dictionary<int, string> chapterModelDic;
    string curChapterModelID;
    
    int maxGuideInitCreate;

    /// <summary>
    /// Looks up the instantiated object for this chapter and its current model in ChapterManager's
    /// cache, then finds a fixed child path under it; it returns null if either cache level is
    /// missing, and Transform.Find also yields null if the path is absent.
    /// </summary>
    Transform GetTransformVending
    {
        get
        {
            if (!ChapterManager.inst.CacheObjDic.ContainsKey(soleID))
            {
                Debug.LogError("没有找到<" + soleID + ">物件");
                return null;
            }
            if (!ChapterManager.inst.CacheObjDic[soleID].ContainsKey(CurChapterModelID))
            {
                Debug.LogError("没有找到<" + soleID + " - " + CurChapterModelID + ">物件");
                return null;
            }
            transformVending = ChapterManager.inst.CacheObjDic[soleID][CurChapterModelID].transform.Find("Parent/Street_02_soda");
            return transformVending;
        }
    }
    /// <summary>
    /// Loaded once from config on first use; maps a threshold level to a model ID and is read by
    /// both model-resolution methods.
    /// </summary>
    public Dictionary<int, string> GetChapterModelDic
    {
        get
        {
            if (chapterModelDic == null)
            {
                ConfigManager.inst.GetChapterModelID(soleID, out chapterModelDic);
            }
            return chapterModelDic;
        }
    }
    /// <summary>
    /// Save key for the model ID, one per chapter, e.g. chapter "c1" gives
    /// "GetLocalData_CurChapterModelIDc1".
    /// </summary>
    string GetLocalData_CurChapterModelID
    {
        get
        {
            return "GetLocalData_CurChapterModelID" + soleID;
        }
    }
    /// <summary>
    /// The getter resolves in order: cached field, saved value, then the model picked from
    /// attribute "103"'s current level, which is saved at once. The setter takes a level as text,
    /// not a model ID, maps it to a model ID and saves it.
    /// </summary>
    public string CurChapterModelID
    {
        get
        {
            if (string.IsNullOrEmpty(curChapterModelID))
            {
                if (!DataManager.inst.GetData(GetLocalData_CurChapterModelID, out curChapterModelID))
                {
                    int level = GetAttributeInfoDic["103"].level;
                    SetCurChapterModelID(level);
                    DataManager.inst.SaveData(GetLocalData_CurChapterModelID, curChapterModelID);
                }
            }
            return curChapterModelID;
        }
        set
        {
            // int.Parse throws on non-numeric input; callers pass level.ToString().
            int level = int.Parse(value);
            SetCurChapterModelID(level);
            DataManager.inst.SaveData(GetLocalData_CurChapterModelID, curChapterModelID);
        }
    }

    /// <summary>
    /// Picks the model whose threshold key is the largest key not above level. With
    /// {1:"A",5:"B",10:"C"} and level 7, "A" is taken first and then replaced by "B" because 5
    /// &gt;= 1; "C" is skipped since 7 &lt; 10. If no key is &lt;= level, the field keeps its old
    /// value.
    /// </summary>
    void SetCurChapterModelID(int level)
    {
        var enumerator = GetChapterModelDic.GetEnumerator();
        var currLevel = 0;
        while (enumerator.MoveNext())
        {
            if (level >= enumerator.Current.Key)
            {
                if (currLevel <= enumerator.Current.Key)
                {
                    curChapterModelID = enumerator.Current.Value;
                    currLevel = enumerator.Current.Key;
                }
            }
        }
    }
    /// <summary>
    /// Recomputes the target model from attribute "103"'s GetLevel and compares it with the stored
    /// one; unlike SetCurChapterModelID it keeps the last matching entry in enumeration order
    /// rather than tracking the largest key.
    /// </summary>
    public bool IsNeedRefreshChapterModel
    {
        get
        {
            var enumerator = GetChapterModelDic.GetEnumerator();
            string targetModelID = null;
            int level = GetAttributeInfoDic["103"].GetLevel;
            while (enumerator.MoveNext())
            {
                if (level >= enumerator.Current.Key)
                {
                    targetModelID = enumerator.Current.Value;
                }
            }
            return CurChapterModelID != targetModelID;
        }
    }

    /// <summary>
    /// Reads the config value for the current level (GetLevel, before any increment) and scales it.
    /// For example a config value "120" with rewardMultiple 3 gives "360"; an unparsable value
    /// gives "0".
    /// </summary>
    public string GetRewardCoin(int rewardMultiple)
    {
        var upgradeRewardValue = ConfigChapter.Tem(soleID).upgredeRewardValue;
        var rewardStr = string.Empty;
        ConfigManager.inst.GetLevelConfigValue(GetLevel, upgradeRewardValue, out rewardStr);
        decimal rewardValue;
        if (decimal.TryParse(rewardStr, out rewardValue))
        {
            return (rewardValue * rewardMultiple).ToString();
        }
        return "0";
    }
    
    public void GetUnlockReward(object param)
    {
        UIManager.inst.OnOpen(UIType.UITip, UILayer.Top, "领取解锁奖励");
    }

    public void OnEnter(object param)
    {
        ChapterManager.inst.SwitchScene(soleID);
    }

    /// <summary>
    /// Write-only: assigning a decimal string adds it to the balance. Either side failing to parse
    /// logs and leaves the balance unchanged with nothing saved or dispatched.
    /// </summary>
    public string AddCoin
    {
        set
        {
            decimal curCoinValue;

            if (!decimal.TryParse(curCoin, out curCoinValue))
            {
                Debug.LogError("字符转化大数字失败！<" + curCoin + ">");
                return;
            }
            if (string.IsNullOrEmpty(value))
            {
                Debug.LogError("字符转化大数字失败！");
                return;
            }
            decimal addValue;
            if (!decimal.TryParse(value, out addValue))
            {
                Debug.LogError("字符转化大数字失败！<" + value + ">");
                return;
            }
            // Example: balance "100" plus "25.5" becomes "125.5", then it is saved and the coin,
            // red-dot and chapter-UI events fire.
            decimal sum = curCoinValue + addValue;  // 变化
            curCoin = sum.ToString();
            Common.PlaySoundEffect("Common:getCoin");
            // 保存数据
            DataManager.inst.SaveData("ChapterCurCoinValue" + soleID, curCoin);
            // 派发
            EventManager.inst.Dispatch("FLUSH_DATA_PLAYER_COIN", curCoin);
            EventManager.inst.Dispatch("Flush_Red_Dot_UI", CommonEnum.RedDotSystemType.ChapterItemLevelUp);
            EventManager.inst.Dispatch("FLUSH_CHAPTER_MANAGER_UI", null);
        }
    }

    /// <summary>
    /// Write-only counterpart of AddCoin; it plays no sound and does not dispatch
    /// FLUSH_CHAPTER_MANAGER_UI.
    /// </summary>
    public string MinusCoin
    {
        set
        {
            decimal curCoinValue;
            if (!decimal.TryParse(curCoin, out curCoinValue))
            {
                Debug.LogError("<" + curCoin + ">字符转化大数字失败！");
                return;
            }
            if (string.IsNullOrEmpty(value))
            {
                Debug.LogError("字符null！");
                return;
            }
            decimal minusValue;
            if (!decimal.TryParse(value, out minusValue))
            {
                Debug.LogError("<" + value + ">字符转化大数字失败！");
                return;
            }

            // 变化
            decimal sum = curCoinValue - minusValue;
            // Floors the balance at zero, e.g. "50" minus "80" stores "0".
            curCoin = (sum < 0 ? 0 : sum).ToString();
            // 保存数据
            DataManager.inst.SaveData("ChapterCurCoinValue" + soleID, curCoin);
            EventManager.inst.Dispatch("FLUSH_DATA_PLAYER_COIN", curCoin);
            EventManager.inst.Dispatch("Flush_Red_Dot_UI", CommonEnum.RedDotSystemType.ChapterItemLevelUp);
        }
    }

    /// <summary>
    /// Set by OnActiveAds_DoubleExp; while true, AddExp doubles every gain.
    /// </summary>
    bool isAdsDoubleExp;
    /// <summary>
    /// Adds exp but never levels up by itself: it only signals through events whether the next
    /// level is reachable, and UpgradeThat does the level change.
    /// </summary>
    public string AddExp
    {
        set
        {
            decimal curExpValue;

            // Reads through GetExp, so a missing in-memory value falls back to the saved one.
            if (!decimal.TryParse(GetExp, out curExpValue))
            {
                Debug.LogError("字符转化大数字失败！");
                return;
            }
            if (string.IsNullOrEmpty(value))
            {
                Debug.LogError("字符转化大数字失败！");
                return;
            }
            decimal addValue;
            if (!decimal.TryParse(value, out addValue))
            {
                Debug.LogError("字符转化大数字失败！<" + value + ">");
                return;
            }

            // Example: current "40", added "10" with doubling on stores "60".
            if (isAdsDoubleExp)
            {
                addValue *= 2;
            }
            decimal sum = curExpValue + addValue;
            // 变化
            curExp = sum.ToString();
            // 保存数据
            DataManager.inst.SaveData("ChapterCurExpValue" + soleID, GetExp);
            // When the threshold is met the level event and the guide trigger fire; otherwise only
            // the exp bar fraction is sent.
            if (IsCanLevelUp)
            {
                // 派发
                EventManager.inst.Dispatch("FLUSH_DATA_PLAYER_LEVEL", GetLevel);
                EventManager.inst.Dispatch("Active_Guide", null);
            }
            else
            {
                EventManager.inst.Dispatch("FLUSH_DATA_PLAYER_EXP", GetExpFillAmount);
            }
        }
    }

    /// <summary>
    /// Exp progress toward the next level as a 0–1 string. For example 30 of 120 gives "0.25";
    /// values at or over the need give "1"; a zero need or zero exp gives "0".
    /// </summary>
    public string GetExpFillAmount
    {
        get
        {
            decimal curExpValue;
            if (!decimal.TryParse(GetExp, out curExpValue))
            {
                Debug.LogError("字符转化大数字失败！");
                return "0";
            }
            decimal needValue;
            if (!decimal.TryParse(GetNextUpgradeNeedValue, out needValue))
            {
                Debug.LogError("字符转化大数字失败！");
                return "0";
            }
            if (needValue == 0 || curExpValue == 0)
            {
                return "0";
            }
            string fillAmount;
            if (needValue > curExpValue)
            {
                fillAmount = ((float)curExpValue / (float)needValue).ToString();
            }
            else
            {
                fillAmount = "1";
            }
            return fillAmount;
        }
    }

    /// <summary>
    /// Falls back to saved data when the field is empty; in the missing-save case it returns "0".
    /// </summary>
    public string GetCoin
    {
        get
        {
            if (string.IsNullOrEmpty(curCoin))
            {
                Debug.LogError("<" + soleID + "> 当前场景的 curCoin 还没有初始化！");
                if (DataManager.inst.GetData("ChapterCurCoinValue" + soleID, out curCoin))
                {
                    return curCoin;
                }
                else
                {
                    return "0";
                }
            }
            return curCoin;
        }
    }

    /// <summary>
    /// Same fallback as GetCoin, using the exp save key.
    /// </summary>
    public string GetExp
    {
        get
        {
            if ( string.IsNullOrEmpty(curExp))
            {
                Debug.LogError("<" + soleID + "> 当前场景的 curExp 还没有初始化！");
                if (DataManager.inst.GetData("ChapterCurExpValue" + soleID, out curExp))
                {
                    return curExp;
                }
                else
                {
                    return "0";
                }
            }
            return curExp;
        }
    }

    /// <summary>
    /// An empty chapterID logs and returns before any field is set, so later coin and exp parsing
    /// fails on the null strings.
    /// </summary>
    public ChapterControl(string chapterID, string configID, bool isUnlock)
    {
        if (string.IsNullOrEmpty(chapterID))
        {
            Debug.LogError("当前的章节id 为空！！！");
            return;
        }
        this.soleID = chapterID;
        // Takes only the last character, e.g. "c12" gives "2".
        this.chapterIndex = chapterID.Substring(chapterID.Length - 1);
        this.configID = configID;
        this.isUnlock = isUnlock;
        // Loads saved exp, coin and level before the object is used.
        RefreshInfo(chapterID);
    }

    public void Init()
    {

    }
    
    /// <summary>
    /// Cached from attribute "1"'s value; 0 doubles as "not loaded", so a configured 0 is parsed
    /// again on every call.
    /// </summary>
    int GetMaxGuideInitCreate
    {
        get
        {
            if (maxGuideInitCreate == 0)
            {
                maxGuideInitCreate = int.Parse(GetAttributeInfoDic["1"].GetOtherValue);
            }
            return maxGuideInitCreate;
        }
    }

    /// <summary>
    /// Spawns consumers straight into queue slots 0 to max-1; each spawn still needs an idle device
    /// or queue room and a slot position.
    /// </summary>
    void GuideInitCreate()
    {
        for (int i = 0; i < GetMaxGuideInitCreate; i++)
        {
            InstantiateConsumer(i);
        }
    }
    /// <summary>
    /// Spawned actors are named with a running count, e.g. "consumer:1", "consumer:2", so each name
    /// is distinct within this chapter.
    /// </summary>
    public const string consumerName = "consumer:";
    int curConsumerCount;
    /// <summary>
    /// Timer key shared by SetActive, which starts the spawn timer, and OnAttributeUpgrade, which
    /// changes its interval.
    /// </summary>
    const string playTimeKey = "InstantiateConsumer";
    /// <summary>
    /// Only true does anything: it switches the charge and consumer managers to this chapter,
    /// spawns one consumer at once, starts the repeating spawn timer at 1/rate and starts the
    /// vending output on the vending transform.
    /// </summary>
    public void SetActive(bool isOn)
    {
        if (isOn)
        {
            ChargesManager.inst.SwitchScene(soleID, GetCurDeviceCount);
            ConsumerManager.inst.SwitchScene(soleID);
            InstantiateConsumer();
            TimeHelper.inst.PlayTime(playTimeKey, GetCreateConsumerIntervalTime(), (param) =>
            {
                InstantiateConsumer();
            }, true, null);
            GetAttributeInfoDic["1"].OnPlayOutput_Vending(GetTransformVending);
        }
    }

    Vector3 startDoorPosition;
    /// <summary>
    /// Returns a zero vector if the chapter config is missing; if only the point is missing it
    /// returns the last value it found.
    /// </summary>
    public Vector3 GetStartDoorPosition
    {
        get {
            ChapterDate.ChapterInfo chapterInfo;
            if (!ConfigManager.inst.GetChapterDateItem(CurChapterModelID, out chapterInfo))
            {
                Debug.LogError("获取场景配置表失败！");
                return new Vector3();
            }
            ChapterDate.PointData pointData;
            if (chapterInfo.TryPointData(ChapterDate.PointType.StartDoorPosition, out pointData))
            {
                startDoorPosition = pointData.GetPosition(0);
            }
            return startDoorPosition;
        }
    }
    Vector3 endDoorPosition;
    /// <summary>
    /// Same lookup and fallbacks as GetStartDoorPosition, for the end door point.
    /// </summary>
    public Vector3 GetEndDoorPosition
    {
        get {
            ChapterDate.ChapterInfo chapterInfo;
            if (!ConfigManager.inst.GetChapterDateItem(CurChapterModelID, out chapterInfo))
            {
                Debug.LogError("获取场景配置表失败！");
                return new Vector3();
            }
            ChapterDate.PointData pointData;
            if (chapterInfo.TryPointData(ChapterDate.PointType.EndDoorPosition, out pointData))
            {
                endDoorPosition = pointData.GetPosition(0);
            }
            return endDoorPosition;
        }
    }

    /// <summary>
    /// Spawns only when a device is idle or the queue still has room; the counter only increases on
    /// a real spawn.
    /// </summary>
    bool InstantiateConsumer()
    {
        if (ChargesManager.inst.GetIdleControl != null || isCanEnqueue)
        {
            curConsumerCount++;
            ActorManager.inst.CreateActor(consumerName + curConsumerCount);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same gate, but places the actor at the given queue slot; a missing slot returns false
    /// without using a number.
    /// </summary>
    bool InstantiateConsumer(int queueIndex)
    {
        if (ChargesManager.inst.GetIdleControl != null || isCanEnqueue)
        {
            Vector3 position;
            if (!GetQueueItemPosition(queueIndex, out position))
            {
                return false;
            }
            curConsumerCount++;
            ActorManager.inst.CreateActor(consumerName + curConsumerCount, position);
            return true;
        }
        return false;
    }

    /// <summary>
    /// 0 means not loaded: it reloads from the save and caches it, or returns 1 without caching
    /// when nothing is saved.
    /// </summary>
    public int GetLevel
    {
        get
        {
            if (curLevel == 0)
            {
                Debug.LogError("<" + soleID + "> 当前场景的 curExp 还没有初始化！");
                string cacheLevel;
                if (DataManager.inst.GetData("ChapterCurLevel" + soleID, out cacheLevel))
                {
                    if (int.TryParse(cacheLevel, out this.curLevel))
                    {
                        return this.curLevel;
                    }
                }
                return 1;
            }
            return curLevel;
        }
    }

    /// <summary>
    /// True when exp reaches the next need. At max level the need is "0", so any non-negative exp
    /// passes.
    /// </summary>
    public bool IsCanLevelUp
    {
        get
        {
            decimal curExpValue;
            if (!decimal.TryParse(GetExp, out curExpValue))
            {
                Debug.LogError("转化失败！");
                return false;
            }
            decimal needValue;
            if (!decimal.TryParse(GetNextUpgradeNeedValue, out needValue))
            {
                Debug.LogError("转化失败！");
                return false;
            }
            return curExpValue >= needValue;
        }
    }

   [Serializable]
    public class ValueInfo
    {
        public int level;
        public string need;

        private int lastLevel;

        public string GetNeed(string soleID)
        {
            if (string.IsNullOrEmpty(need) || lastLevel != level)
            {
                if (!ConfigManager.inst.GetChapterUpgradeNeedValue(soleID, level, out need))
                {
                    return "0";
                }
                lastLevel = level;
            }
            return need;
        }
    }

    public ValueInfo nextUpgradeNeedValue;
    /// <summary>
    /// Points the cache at curLevel + 1 while below the max level, so at level 4 of 10 it returns
    /// the need for level 5; at or above the max it returns "0".
    /// </summary>
    public string GetNextUpgradeNeedValue
    {
        get
        {
            if (nextUpgradeNeedValue == null)
            {
                nextUpgradeNeedValue = new ValueInfo();
            }
            if (GetLevelMax > curLevel)
            {
                if (nextUpgradeNeedValue.level != curLevel + 1)
                {
                    nextUpgradeNeedValue.level = curLevel + 1;
                    
                    return nextUpgradeNeedValue.GetNeed(soleID);
                }
                else
                {
                    return nextUpgradeNeedValue.GetNeed(soleID);
                }
            }
            return "0";
        }
    }

    int levelMax;
    /// <summary>
    /// Cached from config; on lookup failure it returns 1 without caching, so the lookup is retried
    /// next time.
    /// </summary>
    public int GetLevelMax
    {
        get
        {
            if (levelMax == 0)
            {
                if (!ConfigManager.inst.GetChapterLevelMax(soleID, out levelMax))
                {
                    return 1;
                }
            }
            return levelMax;
        }
    }

    /// <summary>
    /// The ad path runs the upgrade only inside the rewarded-video completion callback; the coin
    /// path upgrades immediately. Neither checks isCanUpgrade first, and the callback receives
    /// UpgradeThat's bool.
    /// </summary>
    public void Upgrade(bool isAds, Handler upgradeCallBack)
    {
        if (isAds)
        {
            AuHelper.MtTack("levelUp", AuHelper.GetCurAccumulativeTime, (int)AuHelper.LevelUpType.Ads_Start);
            var type = AuRewardedVideo.AdsType.LevelUp;
            AuRewardedVideo.inst.Play(type.ToString(), type, (param) =>
            {
                AuHelper.MtTack("levelUp", AuHelper.GetCurAccumulativeTime, (int)AuHelper.LevelUpType.Ads_Complete);
                var result = UpgradeThat(isAds);

                if (upgradeCallBack != null)
                {
                    upgradeCallBack.Invoke(result);
                }
            }, null, null);
        }
        else
        {
            AuHelper.MtTack("levelUp", AuHelper.GetCurAccumulativeTime, (int)AuHelper.LevelUpType.Coin_Complete);
            var result = UpgradeThat(isAds);

            if (upgradeCallBack != null)
            {
                upgradeCallBack.Invoke(result);
            }
        }
    }

    /// <summary>
    /// Resets exp to "0", so any exp above the need is discarded. The coin reward is taken before
    /// the level increment, so it uses the old level's config, tripled for ads. Level and exp are
    /// then saved and the UI, task and guide events fire.
    /// </summary>
    bool UpgradeThat(bool isAds)
    {
        decimal curExpValue;
        if (!decimal.TryParse(curExp, out curExpValue))
        {
            Debug.LogError("转化失败 ！！！ -->> " + curExp);
            return false;
        }
        //  经验清零
        this.curExp = "0";

        AddCoin = isAds ?GetRewardCoin(3):GetRewardCoin(1);  //奖励 金币
        this.curLevel = this.curLevel + 1;

        // 保存数据
        DataManager.inst.SaveData("ChapterCurLevel" + soleID, this.curLevel.ToString());
        DataManager.inst.SaveData("ChapterCurExpValue" + soleID, this.curExp);

        EventManager.inst.Dispatch("FLUSH_DATA_PLAYER_EXP", "0");
        EventManager.inst.Dispatch("FLUSH_DATA_PLAYER_LEVEL", this.curLevel);
        EventManager.inst.Dispatch("Refresh_Task_UI", null);
        EventManager.inst.Dispatch("Active_Guide", null);
        return true;
    }

    /// <summary>
    /// Checks, in order, max level, an empty or unparsable need and not enough exp; only when all
    /// pass does needValue get the need string.
    /// </summary>
    public bool isCanUpgrade(out string needValue)
    {
        needValue = "0";
        if (curLevel >= GetLevelMax)
        {
            Debug.Log(string.Format("{0} 等级已经达到上限！levelMax：{1}", soleID, GetLevelMax));
            return false;
        }
        if (string.IsNullOrEmpty(GetNextUpgradeNeedValue))
        {
            Debug.LogError("没有找到id为：" + soleID + " 章节的消耗！ ");
            return false;
        }
        decimal nextNeedValue;
        if (!decimal.TryParse(GetNextUpgradeNeedValue, out nextNeedValue))
        {
            Debug.Log("转化失败 ！ -- >>>" + GetNextUpgradeNeedValue);
            return false;
        }
        decimal curExpValue;
        if (!decimal.TryParse(curExp, out curExpValue))
        {
            Debug.LogError("转化失败 ！！！ -->> " + curExp);
            return false;
        }
        if (curExpValue < nextNeedValue)
        {
            Debug.Log(string.Format(" {0} < {1}  -->> 经验不足！！！", curExpValue, nextNeedValue));
            return false;
        }
        needValue = GetNextUpgradeNeedValue;
        return true;
    }

    /// <summary>
    /// Moves the model to match attribute "103"'s level. Only on an actual change are the scene
    /// object, device positions, actor targets, queued actors and vending output refreshed; the
    /// callback runs either way with the next expand cost.
    /// </summary>
    public void UpgradeChapterModel(Handler callBack)
    {
        var level = GetAttributeInfoDic["103"].GetLevel;
        var lastChapterModelID = CurChapterModelID;
        CurChapterModelID = level.ToString();
        if (lastChapterModelID != CurChapterModelID)
        {
            ChapterManager.inst.RefreshObj(CurChapterModelID);
            ChargesManager.inst.RefreshDevicePosition(soleID, CurChapterModelID);
            ActorManager.inst.ResetTargetPosition(soleID, CurChapterModelID);
            ResetQueue();
            GetAttributeInfoDic["1"].OnPlayOutput_Vending(GetTransformVending);
        }
        if (callBack != null)
        {
            callBack(GetCurExpandNeedValue);
        }
    }

    /// <summary>
    /// The attribute's upgrade need times 13, e.g. "200" gives 2600; an unparsable need gives 0.
    /// </summary>
    public decimal GetCurExpandNeedValue
    {
        get {
            var upgradeNeedStr = GetAttributeInfoDic["103"].GetUpgradeNeed;
            decimal need = 0, offset = 13;
            if (!decimal.TryParse(upgradeNeedStr, out need))
            {
                Debug.LogError("<" + upgradeNeedStr + "> decimal.TryParse Error！");
            }
            need *= offset;
            return need;
        }
    }

    /// <summary>
    /// Same model switch as the Handler overload, driven by an explicit level and with no callback.
    /// </summary>
    public void UpgradeChapterModel(int level)
    {
        var lastChapterModelID = CurChapterModelID;
        CurChapterModelID = level.ToString();
        if (lastChapterModelID != CurChapterModelID)
        {
            ChapterManager.inst.RefreshObj(CurChapterModelID);
            ChargesManager.inst.RefreshDevicePosition(soleID, CurChapterModelID);
            ActorManager.inst.ResetTargetPosition(soleID, CurChapterModelID);
            ResetQueue();
            GetAttributeInfoDic["1"].OnPlayOutput_Vending(GetTransformVending);
        }
    }

    /// <summary>
    /// Raises the level by one without an exp check or coin reward, saves and shows a tip; at max
    /// level it only shows the tip from language entry "28".
    /// </summary>
    public void Debug_UpgradeLevel()
    {
        var tip = ConfigManager.inst.GetLanguage("28");
        if (curLevel >= GetLevelMax)
        {
            Debug.Log(string.Format("{0} 等级已经达到上限！levelMax：{1}", soleID, GetLevelMax));
            UIManager.inst.OnOpen(UIType.UITip, UILayer.Top, tip);
            return;
        }
        this.curLevel = this.curLevel + 1;
        this.curExp = "0";

        // 保存数据
        DataManager.inst.SaveData("ChapterCurLevel" + soleID, this.curLevel.ToString());
        DataManager.inst.SaveData("ChapterCurExpValue" + soleID, this.curExp);

        EventManager.inst.Dispatch("FLUSH_DATA_PLAYER_EXP", "0");
        EventManager.inst.Dispatch("FLUSH_DATA_PLAYER_LEVEL", this.curLevel);
        EventManager.inst.Dispatch("Refresh_Task_UI", null);

        tip = string.Format("{0}  -->>  {1}.Lv", ConfigManager.inst.GetLanguage("UpgradeLevelName"), GetLevel);
        UIManager.inst.OnOpen(UIType.UITip, UILayer.Top, tip);
    }
    
    public Dictionary<string, ChapterAttribute> attributeInfoDic;

    public List<ChapterAttribute> attributeList;
    /// <summary>
    /// Built once: one attribute per enum value from 提炼 to 自动提炼, then 101–103. Each is keyed by its
    /// number as text and given OnAttributeUpgrade as its upgrade callback. The list holds the same
    /// objects in build order. Dictionary lookups with a missing key throw KeyNotFoundException.
    /// </summary>
    public Dictionary<string, ChapterAttribute> GetAttributeInfoDic
    {
        get
        {
            if (attributeInfoDic == null)
            {
                attributeList = new List<ChapterAttribute>();
                attributeInfoDic = new Dictionary<string, ChapterAttribute>();
                for (int i = (int)UIChapterSubControlManager.ItemKnobbleType.提炼; i <= (int)UIChapterSubControlManager.ItemKnobbleType.自动提炼; i++)
                {
                    ChapterAttribute item = new ChapterAttribute(i, soleID, configID, OnAttributeUpgrade);
                    attributeList.Add(item);
                    attributeInfoDic.Add(i.ToString(), item);
                }
                for (int i = 101; i <= 103; i++)
                {
                    ChapterAttribute item = new ChapterAttribute(i, soleID, configID, OnAttributeUpgrade);
                    attributeList.Add(item);
                    attributeInfoDic.Add(i.ToString(), item);
                }
            }
            return attributeInfoDic;
        }
    }

    /// <summary>
    /// Interval is the reciprocal of the solicit rate, e.g. "0.5" gives 2; a failed parse leaves
    /// the rate 0, and float division then yields positive infinity.
    /// </summary>
    float GetCreateConsumerIntervalTime(string value = null)
    {
        if (string.IsNullOrEmpty(value))
        {
            value = GetAttributeInfoDic["2"].GetOtherValue_SolicitConsumer;
        }
        var solicitRate = 0f;
        if (!float.TryParse(value, out solicitRate))
        {
            Debug.LogError(" attribute 2  <" + value + ">");
        }
        return 1 / solicitRate;
    }

    /// <summary>
    /// The payload text is split on commas as "uid,value"; only 新队员 acts, changing the running
    /// spawn timer's interval from the value part. Other uids fall through with no effect.
    /// </summary>
    void OnAttributeUpgrade(object uidAndOtherValue)
    {
        string[] values = uidAndOtherValue.ToString().Split(',');
        int uid = int.Parse(values[0]);
        switch ((UIChapterSubControlManager.ItemKnobbleType)uid)
        {
            case UIChapterSubControlManager.ItemKnobbleType.提炼:

                break;
            case UIChapterSubControlManager.ItemKnobbleType.新队员:
                float time = GetCreateConsumerIntervalTime(values[1]);
                TimeHelper.inst.SetTime(playTimeKey, time);// 间隔时间
                break;
            case UIChapterSubControlManager.ItemKnobbleType.解锁设备:
                break;
            case UIChapterSubControlManager.ItemKnobbleType.设备等级:
                break;
            case UIChapterSubControlManager.ItemKnobbleType.自动提炼:

                break;
            case UIChapterSubControlManager.ItemKnobbleType.产出:

                break;
            case UIChapterSubControlManager.ItemKnobbleType.闯关需求减少:

                break;
            case UIChapterSubControlManager.ItemKnobbleType.解锁场景:

                break;
            case UIChapterSubControlManager.ItemKnobbleType.扩张:

                break;
        }
    }

    Vector3 startPosition;
    /// <summary>
    /// Unlike the door getters, a missing point also returns a zero vector rather than the last
    /// value.
    /// </summary>
    public Vector3 GetStartPosition
    {
        get
        {
            ChapterDate.ChapterInfo chapterInfo;
            if (!ConfigManager.inst.GetChapterDateItem(CurChapterModelID, out chapterInfo))
            {
                Debug.LogError("获取场景配置表失败！");
                return new Vector3();
            }
            ChapterDate.PointData pointData;
            if (chapterInfo.TryPointData(ChapterDate.PointType.StartPosition, out pointData))
            {
                startPosition = pointData.GetPosition(0);
            }
            else
            {
                Debug.LogError("获取场景配置表失败！");
                return new Vector3();
            }
            return startPosition;
        }
    }
    List<Vector3> endPositions;
    /// <summary>
    /// Null when the chapter config is missing; if only the point is missing it returns the
    /// previously fetched list, which may be null.
    /// </summary>
    public List<Vector3> GetEndPositions
    {
        get
        {
            ChapterDate.ChapterInfo chapterInfo;
            if (!ConfigManager.inst.GetChapterDateItem(CurChapterModelID, out chapterInfo))
            {
                Debug.LogError("获取场景配置表失败！");
                return null;
            }
            ChapterDate.PointData pointData;
            if (chapterInfo.TryPointData(ChapterDate.PointType.EndPosition, out pointData))
            {
                endPositions = pointData.GetPositionList;
            }
            return endPositions;
        }
    }

    string queuePositionLastID;
    string queueRotationLastID;
    public List<Vector3> queuePositions;
    public List<Quaternion> queueRotations;
    /// <summary>
    /// Rebuilt only when the model ID differs from the one it was last built for. It clears and
    /// refills the same list instance, so holders of the list see the new slots. The property call
    /// may first load the model ID into the field that is then recorded.
    /// </summary>
    public List<Vector3> GetQueuePositions
    {
        get
        {
            if (queuePositions == null)
            {
                queuePositions = new List<Vector3>();
            }
            if (queuePositionLastID != curChapterModelID)
            {
                ChapterDate.ChapterInfo chapterInfo;
                if (!ConfigManager.inst.GetChapterDateItem(CurChapterModelID, out chapterInfo))
                {
                    Debug.LogError(" " + soleID + " -- >> not get end Position !!!");
                    return null;
                }

                ChapterDate.PointData pointData;
                if (!chapterInfo.TryPointData(ChapterDate.PointType.QueuePosition, out pointData))
                {
                    Debug.LogError(" " + soleID + " -- >> not get end Position !!!");
                    return null;
                }

                queuePositions.Clear();
                var listEnumerator = pointData.GetPositionList.GetEnumerator();
                while (listEnumerator.MoveNext())
                {
                    queuePositions.Add(new Vector3(listEnumerator.Current.x, listEnumerator.Current.y, listEnumerator.Current.z));
                }
                queuePositionLastID = curChapterModelID;
            }
            return queuePositions;
        }
    }

    /// <summary>
    /// Same caching as GetQueuePositions, reading rotations from the QueuePosition point; both
    /// lists are indexed by queue slot.
    /// </summary>
    public List<Quaternion> GetQueueRotations
    {
        get
        {
            if (queueRotations == null)
            {
                queueRotations = new List<Quaternion>();
            }
            if (queueRotationLastID != curChapterModelID)
            {
                ChapterDate.ChapterInfo chapterInfo;
                if (!ConfigManager.inst.GetChapterDateItem(CurChapterModelID, out chapterInfo))
                {
                    Debug.LogError(" " + soleID + " -- >> not get queue Rotations !!!");
                    return null;
                }

                ChapterDate.PointData pointData;
                if (!chapterInfo.TryPointData(ChapterDate.PointType.QueuePosition, out pointData))
                {
                    Debug.LogError(" " + soleID + " -- >> not get queue Rotations !!!");
                    return null;
                }

                queueRotations.Clear();
                var listEnumerator = pointData.GetRotationList.GetEnumerator();
                while (listEnumerator.MoveNext())
                {
                    queueRotations.Add(new Quaternion(listEnumerator.Current.x, listEnumerator.Current.y, listEnumerator.Current.z, listEnumerator.Current.w));
                }
                queueRotationLastID = curChapterModelID;
            }
            return queueRotations;
        }
    }

    /// <summary>
    /// Returns false with a default position when the slot list is unavailable or index is out of
    /// range.
    /// </summary>
    public bool GetQueueItemPosition(int index, out Vector3 position)
    {
        position = default(Vector3);
        var queuePositions = GetQueuePositions;
        if (queuePositions == null)
        {
            Debug.LogError(string.Format("没有<{0}>这个 队列 坐标", index));
            return false;
        }
        if (queuePositions.Count <= index)
        {
            Debug.LogError(string.Format("没有<{0}>这个 队列 坐标", index));
            return false;
        }
        position = queuePositions[index];
        return true;
    }
    public bool GetQueueItemRotation(int index, out Quaternion rotation)
    {
        rotation = default(Quaternion);
        var queueRotations = GetQueueRotations;
        if (queueRotations == null)
        {
            Debug.Log(string.Format("没<{0}>有这个位置坐标", index));
            return false;
        }
        if (queueRotations.Count <= index)
        {
            Debug.Log(string.Format("没<{0}>有这个位置坐标", index));
            return false;
        }
        rotation = queueRotations[index];
        return true;
    }

    /// <summary>
    /// Number of queue slots in the current model's layout.
    /// </summary>
    int CurCanQueueCount
    {
        get
        {
            return GetQueuePositions.Count;
        }
    }

    /// <summary>
    /// Room exists only while the queue is below both the slot count and the cap in attribute "1"'s
    /// value. For example with 6 slots, a cap of "4" and 4 queued, it returns false; an unparsable
    /// cap also returns false.
    /// </summary>
    public bool isCanEnqueue
    {
        get
        {
            if (curQueueCount >= CurCanQueueCount)
            {
                return false;
            }
            var otherValue = GetAttributeInfoDic["1"].otherValue;
            var maxQueueCount = 0;
            if (!int.TryParse(otherValue, out maxQueueCount))
            {
                Debug.LogError(otherValue + " 转化数值不成功！");
                return false;
            }
            if (curQueueCount >= maxQueueCount)
            {
                return false;
            }
            return true;
        }
    }

    Queue<QueueState> queueActor;
    int curQueueCount;
    /// <summary>
    /// The new entry gets slot count-1, e.g. the third queued consumer gets slot 2. Every entry is
    /// then retargeted. If there is no slot the entry still stays queued and Vector3.zero is
    /// returned.
    /// </summary>
    public Vector3 Enqueue(QueueState queueState)
    {
        if (queueActor == null)
        {
            queueActor = new Queue<QueueState>();
        }
        queueActor.Enqueue(queueState);
        curQueueCount = queueActor.Count;

        Vector3 position;
        if (!GetQueueItemPosition(curQueueCount - 1, out position))
        {
            Debug.LogError("获取坐标位置，失败！！！");
            return Vector3.zero;
        }
         RefreshQueue();
        return position;
    }

    /// <summary>
    /// Removes the head, lets it leave, then retargets the rest so each moves up one slot.
    /// </summary>
    public bool Dequeue()
    {
        if (queueActor == null)
        {
            return false;
        }
        if (curQueueCount <= 0)
        {
            Debug.Log("当前队列中没有学员！");
            return false;
        }
        QueueState curItemData = queueActor.Dequeue();
        curQueueCount = queueActor.Count;

        curItemData.Dequeue();
        RefreshQueue();
        return true;
    }

    /// <summary>
    /// Teleports queued actors onto the current model's slots after a layout change; it stops at
    /// the first slot that lacks a position or rotation.
    /// </summary>
    void ResetQueue()
    {
        if (queueActor == null)
        {
            Debug.Log("队列是空的，因此不支持刷新操作！");
            return;
        }
        if (curQueueCount <= 0)
        {
            Debug.Log("当前队列中没有学员！");
            return;
        }
        var enumerator = queueActor.GetEnumerator();
        int index = 0;
        while (enumerator.MoveNext())
        {
            Vector3 position;
            Quaternion rotation;
            if (!GetQueueItemPosition(index, out position) || !GetQueueItemRotation(index, out rotation))
            {
                break;
            }
            enumerator.Current.actor.ResetPosition(position, rotation);
            index++;
        }
    }
    /// <summary>
    /// Sets movement targets rather than teleporting. It indexes the slot lists directly, unlike
    /// ResetQueue, so it expects no more queued entries than slots.
    /// </summary>
    bool RefreshQueue()
    {
        if (queueActor == null)
        {
            Debug.Log("队列是空的，因此不支持刷新操作！");
            return false;
        }
        if (curQueueCount <= 0)
        {
            Debug.Log("当前队列中没有学员！");
            return false;
        }
        var enumerator = queueActor.GetEnumerator();
        int index = 0;
        while (enumerator.MoveNext())
        {
            Vector3 position = GetQueuePositions[index];
            Quaternion rotation = GetQueueRotations[index];
            enumerator.Current.RefreshTargetPosition(position, rotation);
            index++;
        }
        return true;
    }

    /// <summary>
    /// Device use time is attribute "102"'s value × (1 − tutor bonus percent / 100) × attribute
    /// "4"'s value. For example 10, a 20% bonus and 0.8 give 10 × 0.8 × 0.8 = 6.4; a parse failure
    /// returns 1.
    /// </summary>
    public float GetOtherValue_UseDeviceTime
    {
        get
        {
            string attribute102_otherValue = GetAttributeInfoDic["102"].GetOtherValue;
            float otherValue_consumers;
            if (!float.TryParse(attribute102_otherValue, out otherValue_consumers))
            {
                Debug.LogError("<" + attribute102_otherValue + ">  -- !!!");
                return 1;
            }

            // 章节设备加速
            string attribute4_otherValue = GetAttributeInfoDic["4"].GetOtherValue;
            float otherValue_chapterSpeedUp;
            if (!float.TryParse(attribute4_otherValue, out otherValue_chapterSpeedUp))
            {
                Debug.LogError("<" + attribute102_otherValue + ">  -- !!!");
                return 1;
            }
            
            decimal offsetValue = TutorManager.inst.GetValueExtra(TutorManager.ExtraValueType.UseDeviceTime);
            offsetValue = 1 - offsetValue / 100;
            
            return otherValue_consumers * (float)offsetValue * otherValue_chapterSpeedUp;
        }

    }

    /// <summary>
    /// True while unlocked devices are fewer than the chapter's configured maximum.
    /// </summary>
    public bool IsCanUnlockDevice
    {
        get
        {
            int curDeviceCount = GetCurDeviceCount;
            int maxDeviceCount = GetDeviceMaxCount;
            return curDeviceCount < maxDeviceCount;
        }
    }

    int deviceMaxCount;
    int GetDeviceMaxCount
    {
        get
        {
            if (deviceMaxCount == 0)
            {
                var cfg = ConfigChapter.Tem(soleID);
                deviceMaxCount = cfg.deviceMaxCount;
            }
            return deviceMaxCount;
        }
    }

    int curDeviceCount;
    /// <summary>
    /// Starts from the initial count; once attribute "103" is unlocked, its value replaces it. The
    /// result is cached in the field, and UnlockDevice overwrites it directly.
    /// </summary>
    int GetCurDeviceCount
    {
        get
        {
            if (curDeviceCount == 0)
            {
                string key = "103";
                curDeviceCount = GetInitDeviceCount;
                // 如果查看数据 103 属性
                if (!GetAttributeInfoDic[key].isUnlock)
                {
                    return curDeviceCount;
                }
                var segment = GetAttributeInfoDic[key].otherValue;
                if (!string.IsNullOrEmpty(segment))
                {
                    if (!int.TryParse(segment, out curDeviceCount))
                    {
                        Debug.LogError("<config chapter --" + key + "--otherValue_Ati_103>配置表错误！<" + segment + ">");
                    }
                }
                else
                {
                    Debug.LogError("<config chapter --" + key + "--otherValue_Ati_103>配置表 内容 null ！");
                }
            }
            return curDeviceCount;
        }
    }

    int initDeviceCount;
    int GetInitDeviceCount
    {
        get
        {
            if (initDeviceCount == 0)
            {
                ConfigManager.inst.GetChapterInitDeviceUnlockCount(soleID, out initDeviceCount);
            }
            return initDeviceCount;
        }
    }

    // 产出
    public string GetOutput
    {
        get
        {
            // Average output per unlocked consumer, divided by device use time, times attribute
            // "102"'s level, plus vending value over VendingOutputTimeBase. For example all 100,
            // unlocked 4, time 5, level 2 and vending 150 give 100/4/5×2 + 150/10 = 25.
            return (ConsumerManager.inst.GetAllOutput / ConsumerManager.inst.GetCurUnlockCount  // 平均
                / (decimal)GetOtherValue_UseDeviceTime
                * GetAttributeInfoDic["102"].GetLevel
                + decimal.Parse(GetVendingOtherValue) / decimal.Parse(VendingOutputTimeBase)
                ).ToString();
        }
    }
    public string GetUnlockChapterNeedValue
    {
        get
        {
            return "1000";
        }
    }
    public string GetUnlockChapterRewardValue
    {
        get
        {
            return "1000";
        }
    }
    /// <summary>
    /// Adds the levels of unlocked attributes against the sum of every attribute's max level. For
    /// example an unlocked level 3, a locked level 2 and max levels 10 and 10 give "3/20".
    /// </summary>
    public string GetProgressValue
    {
        get
        {
            int maxValue = 0, curValue = 0;
            var enumerator = GetAttributeInfoDic.GetEnumerator();
            while (enumerator.MoveNext())
            {
                if (enumerator.Current.Value.isUnlock)
                {
                    curValue += enumerator.Current.Value.level;
                }
                maxValue += enumerator.Current.Value.GetLevelMax;
            }
            return string.Format("{0}/{1}", curValue, maxValue);
        }
    }
    /// <summary>
    /// Attribute "101"'s value raised by a percentage, e.g. "20" with "50" gives 30. On failure
    /// output may still hold the unparsed text while false is returned.
    /// </summary>
    public bool GetConsumerOutputExp(string consumerMultiplying, out string output)
    {
        output = null;
        ChapterAttribute attribute;
        if (!GetAttributeInfoDic.TryGetValue("101", out attribute))
        {
            Debug.LogError("没有找到这个属性 <'101'>");
            return false;
        }
        output = attribute.otherValue;
        decimal baseValue;
        if (!decimal.TryParse(output, out baseValue))
        {
            Debug.LogError("转化失败 <" + output + ">");
            return false;
        }
        decimal multiplyingValue;
        if (!decimal.TryParse(consumerMultiplying, out multiplyingValue))
        {
            Debug.LogError("转化失败 <" + consumerMultiplying + ">");
            return false;
        }
        output = (baseValue * (1 + multiplyingValue / 100)).ToString();

        return true;
    }
    /// <summary>
    /// Divisor applied to the vending value in GetOutput.
    /// </summary>
    public const string VendingOutputTimeBase = "10";
    /// <summary>
    /// Like GetConsumerOutputExp but reads GetOtherValue and multiplies directly, e.g. "20" with
    /// "1.5" gives 30.
    /// </summary>
    public bool GetCurOutput(string consumerMultiplying, out string output)
    {
        output = null;
        ChapterAttribute attribute;
        if (!GetAttributeInfoDic.TryGetValue("101", out attribute))
        {
            Debug.LogError("没有找到这个属性 <'101'>");
            return false;
        }
        output = attribute.GetOtherValue;
        decimal baseValue;
        if (!decimal.TryParse(output, out baseValue))
        {
            Debug.LogError("转化失败 <" + output + ">");
            return false;
        }
        decimal multiplyingValue;
        if (!decimal.TryParse(consumerMultiplying, out multiplyingValue))
        {
            Debug.LogError("转化失败 <" + consumerMultiplying + ">");
            return false;
        }
        output = (baseValue * multiplyingValue).ToString();

        return true;
    }

    /// <summary>
    /// Takes the device count from attribute "103"'s value, tells the charge manager, then removes
    /// the head of the waiting queue.
    /// </summary>
    public bool UnlockDevice(int level)
    {
        var segment = GetAttributeInfoDic["103"].otherValue;
        int deviceCount;
        if (int.TryParse(segment, out deviceCount))
        {
            curDeviceCount = deviceCount;
            ChargesManager.inst.OnUnlockDevice(soleID, GetCurDeviceCount);
            Dequeue();
            return true;
        }
        else
        {
            Debug.LogError("<" + segment + ">字符转化失败！！！");
            return false;
        }
    }

    public bool UpgradeDevice(int attributeLevel)
    {
        // Converts the attribute level into a device level by subtracting the max device count,
        // e.g. 12 − 8 = 4.
        var level = attributeLevel - GetDeviceMaxCount;
        return ChargesManager.inst.OnUpgradeDevice(soleID, level);
    }

    /// <summary>
    /// Missing saves default to exp "0", coin "0" and level "1". A level that fails to parse leaves
    /// curLevel at 0, which makes GetLevel reload it later.
    /// </summary>
    void RefreshInfo(string chapterID)
    {
        string dataKey = "ChapterCurExpValue" + chapterID;
        if (!DataManager.inst.GetData(dataKey, out curExp))
        {
            curExp = "0";
            Debug.Log("场景数据刷新失败 ， 没有存档数据 ！ ");
        }
        dataKey = "ChapterCurCoinValue" + chapterID;
        if (!DataManager.inst.GetData(dataKey, out curCoin))
        {
            curCoin = "0";
            Debug.Log("场景数据刷新失败 ， 没有存档数据 ！ ");
        }
        dataKey = "ChapterCurLevel" + chapterID;
        string cacheLevel;
        if (!DataManager.inst.GetData(dataKey, out cacheLevel))
        {
            cacheLevel = "1";
            Debug.Log("场景数据刷新失败 ， 没有存档数据 ! ");
        }
        if (!int.TryParse(cacheLevel, out this.curLevel))
        {
            Debug.Log("场景数据转换失败！！cacheLevel：" + cacheLevel + " -->> curLevel");
        }
        // Reading the property is what fills the next-level need cache.
        _ = GetNextUpgradeNeedValue;
    }

    /// <summary>
    /// 50 + base price × (attribute "5" value + tutor bonus), e.g. base 2, value 3 and bonus 1 give
    /// 58; any parse failure returns null.
    /// </summary>
    public string GetVendingOtherValue
    {
        get
        {
            string basePrice = GetAttributeInfoDic["3"].GetOtherValue;
            decimal basePriceValue;
            if (!decimal.TryParse(basePrice, out basePriceValue))
            {
                Debug.LogError(" otherValue <" + basePrice + "> 0.0 为什么转化失败了！？");
                return null;
            }
            decimal autoRefineValue;
            string attribute5_otherValue = GetAttributeInfoDic["5"].GetOtherValue;
            if (!decimal.TryParse(attribute5_otherValue, out autoRefineValue))
            {
                Debug.LogError(" otherValue <" + attribute5_otherValue + "> 0.0 为什么转化失败了！？");
                return null;
            }
            // 自动提炼加速
            var offsetValue = TutorManager.inst.GetValueExtra(TutorManager.ExtraValueType.VendingOutput);
            decimal result = 0;
            result = 50 + basePriceValue * (autoRefineValue + offsetValue);
            return result.ToString();
        }
    }

    public double GetVendingOtherValueTime_ShowTime
    {

        get
        {
            return 60;
        }
    }

    DateTime curVendingActiveDateTime;
    public double GetVendingActive_ShowTimeMax
    {
        get
        {
            return 30 * 60;
        }
    }
    public void ActiveVendingDateTime()
    {
        curVendingActiveDateTime = GameManager.inst.GetCurDateTime;
    }
    /// <summary>
    /// Seconds since activation plus 60, capped at 1800. Activation 100 seconds ago gives 160.
    /// Before ActiveVendingDateTime is called the field is DateTime.MinValue, so the result is the
    /// 1800 cap.
    /// </summary>
    public double GetVendingOtherValueTime
    {
        get
        {
            var seconds = (GameManager.inst.GetCurDateTime - curVendingActiveDateTime).TotalSeconds + GetVendingOtherValueTime_ShowTime;
            return Math.Min(seconds, GetVendingActive_ShowTimeMax);
        }
    }
    string GetDataKey_OfflineEarnings
    {
        get
        {
            return "OfflinEarningTime" + soleID;
        }
    }

    public bool IsCanUnlock { get; internal set; }

    /// <summary>
    /// Offline spans shorter than this many seconds pay nothing.
    /// </summary>
    const float defaultOfflineEarningStartTime = 300f;

    /// <summary>
    /// The timestamp is skipped only when the guide is unfinished and the network is also
    /// unreachable; it is stored with DateTime.ToString and read back with DateTime.TryParse.
    /// </summary>
    public void StartOfflineEarnings(DateTime curDateTime)
    {
        if (!GuideManager.inst.IsCompleteAllGuide && !AuHelper.IsNetworkReachable)
        {
            return;
        }
        DataManager.inst.SaveData(GetDataKey_OfflineEarnings, curDateTime.ToString());
    }
    public void EndOfflineEarnings(DateTime now)
    {
        string strCacheDateTime;
        if (!DataManager.inst.GetData(GetDataKey_OfflineEarnings, out strCacheDateTime))
        {
            Debug.Log("<" + GetDataKey_OfflineEarnings + "> -- >> 没有离线收益的戳记录！");
            return;
        }
        DateTime lastSeeDateTime;
        if (!DateTime.TryParse(strCacheDateTime, out lastSeeDateTime))
        {
            Debug.Log("<" + strCacheDateTime + "> -- >> 时间戳转化失败！");
            return;
        }
        // The timestamp is removed before the minimum-time check, so a short absence also uses it
        // up.
        PlayerPrefs.DeleteKey(GetDataKey_OfflineEarnings);
        var timeValue = now - lastSeeDateTime;
        var offlineEarningsSeconds = timeValue.TotalSeconds;
        if (offlineEarningsSeconds < defaultOfflineEarningStartTime)
        {
            return;
        }

        // 获取离线时长上限
        var chapterCfg = ConfigChapter.Tem(soleID);
        if (chapterCfg == null)
        {
            Debug.LogError("没有找到<" + soleID + ">配置表");
            return;
        }
        // The cap is the config limit plus the tutor bonus in minutes converted to seconds.
        var maxOfflineSeconds = chapterCfg.offlineEarningsTime;

        // 离线收益时长
        var offsetValue = TutorManager.inst.GetValueExtra(TutorManager.ExtraValueType.OffLineOutput);
        maxOfflineSeconds += (float)offsetValue * 60;

        if (offlineEarningsSeconds > maxOfflineSeconds)
        {
            offlineEarningsSeconds = maxOfflineSeconds;
        }
        decimal outputValue;
        if (!decimal.TryParse(GetOutput, out outputValue))
        {
            Debug.LogError(" <" + GetOutput + "> 转化失败");
            return;
        }
        // 计算产出
        outputValue *= 0.05m;  // 离线时产出5%的金币
        outputValue *= (decimal)offlineEarningsSeconds;
        UIManager.inst.OnOpen(UIType.UIOfflineEarningsPopWindow, UILayer.Centre, string.Format("{0}:{1}", outputValue, offlineEarningsSeconds));
    }

    /// <summary>
    /// 获取离线收益
    /// </summary>
    /// <param name="type"></param>
    /// <param name="offlineEarningValue"></param>
    public void GetOfflineEarning(ChapterManager.OfflineEarningType type, string offlineEarningValue)
    {
        if (string.IsNullOrEmpty(offlineEarningValue))
        {
            Debug.LogError(" 传入的离线收益数值不可为空~ ");
            return;
        }
        // Goes through AddCoin, so parsing, saving, sound and events match every other coin gain.
        AddCoin = offlineEarningValue;
    }

    bool isUseDeviceSpeedUp;
    public void OnActiveAds_UseDeviceSpeedUp(bool value)
    {
        isUseDeviceSpeedUp = value;
        EventManager.inst.Dispatch("Active_UI_ADS_Use_Device_Speed_Up",isUseDeviceSpeedUp);
    }

    public void OnActiveAds_DoubleExp(bool value)
    {
        // AddExp reads this flag on every gain until it is set back to false.
        isAdsDoubleExp = value;
        EventManager.inst.Dispatch("Flush_UI_Ads_Double_Exp",isAdsDoubleExp);
    }
}
