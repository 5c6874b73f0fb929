/*
 * Tracks one achievement type as an ordered chain of reward steps taken from the achievement
 * config list for that type. The number of steps the player has claimed is stored as text under a
 * per-type key, and that number indexes the config list to pick the current target, reward and
 * item name. Subclasses supply GetCurValue or IsCanGetReward. GetReward pays the current step's
 * tokens, advances and saves the count, refreshes the cached target fields and asks the red-dot UI
 * to refresh.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class AchievementBase
{
    /// <summary>
    /// Both persistence keys and the config lookup are built from this value.
    /// </summary>
    public CommonEnum.AchievementType type;

    /// <summary>
    /// Cached claimed-step count as text; null or empty means it has not yet been loaded from
    /// DataManager.
    /// </summary>
    string curGetRewardProgress;

    //key
    /// <summary>
    /// 已经领取到那个奖励成就
    /// </summary>
    public string GetDataKey
    {
        get
        {
            // The prefix ends with a space, so type TurntableNumber gives the key
            // "AchievementGetRewardProgress TurntableNumber".
            return string.Format("{0}{1}", "AchievementGetRewardProgress ", type);
        }
    }

    /// <summary>
    /// 全部完成的key值，完成了一次就可以设置为 true
    /// </summary>
    public string GetDataKey_IsComplete
    {
        get
        {
            return string.Format("{0}{1}GetDataKey_IsComplete", "AchievementGetRewardProgress ", type);
        }
    }
    /// <summary>
    /// 当前领取到那个奖励
    /// </summary>
    public string GetCurGetRewardProgress
    {
        get
        {
            if (string.IsNullOrEmpty(curGetRewardProgress))
            {
                // With nothing stored the count falls back to "0", so a new player starts at the
                // first config entry.
                if (!DataManager.inst.GetData(GetDataKey, out curGetRewardProgress))
                {
                    curGetRewardProgress = "0";
                }
            }
            return curGetRewardProgress;
        }
    }
    CommonEnum.MoneyType rewardType;
    /// <summary>
    /// 奖励的类型
    /// </summary>
    public CommonEnum.MoneyType GetRewardType
    {
        get
        {
            // The enum's default value doubles as the not-yet-parsed marker, so a reward type
            // equal to that value is parsed again on every read.
            if (rewardType == default)
            {
                string typeStr = GetCurRewardConfig.rewardType;
                if (!Enum.TryParse(typeStr, out rewardType))
                {
                    Debug.LogError("CommonEnum.MoneyType    <" + typeStr + ">  Enum.TryParse Error ");
                    return CommonEnum.MoneyType.Default;
                }
            }
            return rewardType;
        }
    }
    List<ConfigAchievement> rewardsConfig;
    /// <summary>
    /// 获取当前成就任务的所有奖励配置
    /// </summary>
    public List<ConfigAchievement> GetRewardConfigs
    {
        get
        {
            if (rewardsConfig == null)
            {
                rewardsConfig = new List<ConfigAchievement>();
                // The list is copied only once; later reads return this same cached list.
                List<ConfigAchievement> configs = ConfigAchievement.Lis(type.ToString());
                for (int i = 0; i < configs.Count; i++)
                {
                    rewardsConfig.Add(configs[i]);
                }
            }
            return rewardsConfig;
        }
    }

    /// <summary>
    /// 当前成就任务的奖励配置
    /// </summary>
    public ConfigAchievement GetCurRewardConfig
    {
        get
        {
            if (!int.TryParse(GetCurGetRewardProgress, out int index))
            {
                Debug.LogError(" <" + GetCurGetRewardProgress + "> 转换int失败！");
                return null;
            }
            if (GetRewardConfigs.Count <= 0)
            {
                Debug.LogError(string.Format("<{0}> 成就配置表数据获取失败！", type));
                return null;
            }
            // The index is clamped into the list, so a count past the end keeps returning the last
            // step: with 3 configs and progress "3", index 2 is used.
            return GetRewardConfigs[Mathf.Clamp(index, 0, GetRewardConfigs.Count - 1)];
        }
    }
    /// <summary>
    /// 是否可以领取奖励
    /// </summary>
    public virtual bool IsCanGetReward
    {
        get
        {
            // Reaching the target is enough, e.g. 50 against a target of 50 is claimable.
            return GetCurValue >= GetCurTargetValue;
        }
    }
    bool isComplete;
    string isCompleteString;

    /// <summary>
    /// 是否完成了最后一次目标(全部完成)
    /// </summary>
    public virtual bool IsComplete
    {
        get
        {
            // While fewer steps are claimed than there are configs, the chain is unfinished
            // whatever the stored flag says; only after that is the saved flag read and cached.
            if (int.Parse(GetCurGetRewardProgress) < GetRewardConfigs.Count)
            {
                return false;
            }
            if (string.IsNullOrEmpty(isCompleteString))
            {
                if (!DataManager.inst.GetData(GetDataKey_IsComplete, out isCompleteString))
                {
                    isCompleteString = false.ToString();
                }
                if (!bool.TryParse(isCompleteString, out isComplete))
                {
                    Debug.LogError("<" + isCompleteString + ">  转化 bool 失败！");
                }
            }
            return isComplete;
        }
        set
        {
            // Whatever value is assigned, true is stored; GetReward assigns it after a claim
            // whenever IsComplete reads false.
            isComplete = true;
            DataManager.inst.SaveData(GetDataKey_IsComplete, isComplete.ToString());
        }
    }

    /// <summary>
    /// 当前值
    /// </summary>
    public  virtual float GetCurValue
    {
        get
        {
            // The base measure is 0; subclasses return the progress that IsCanGetReward compares
            // with the target.
            return 0;
        }
    }

    string CurTargetSoleID;
    /// <summary>
    /// 当前目标的 SoleID   单位SoleID    Tutor的SoleID
    /// </summary>
    public string GetCurTargetSoleID
    {
        get
        {
            // Only null marks the unloaded state, so an empty targetValue is cached as it is.
            if (CurTargetSoleID == null)
            {
                CurTargetSoleID = GetCurRewardConfig.targetValue;
            }
            return CurTargetSoleID;
        }
    }

    string curItemName;

    /// <summary>
    /// 获取当前成就任务的 的道具名称 策划英文名字,本地化
    /// </summary>
    public virtual string GetCurItemName
    {
        get
        {
            if (curItemName == null)
            {
                string targetSoleID = GetCurRewardConfig.targetValue;
                // The name stays null when the step has no target id, so the lookup runs again on
                // the next read.
                if (!string.IsNullOrEmpty(targetSoleID))
                {
                    curItemName = ConfigManager.inst.GetLanguage(targetSoleID + "Name");
                }
            }
            return curItemName;
        }
    }

    float curTargetValue;

    /// <summary>
    /// 获取当前目标
    /// </summary>
    public float GetCurTargetValue
    {
        get
        {
            // 0 marks "not loaded", so a step whose configured value is 0 is read from the config
            // on every call.
            if (curTargetValue == 0)
            {
                curTargetValue = GetCurRewardConfig.value;
            }
            return curTargetValue;
        }
    }

    public AchievementBase(CommonEnum.AchievementType type)
    {
        this.type = type;
    }
    public virtual bool GetReward(out string message)
    {
        message = null;
        // The claim is refused with a localized message before anything is paid or saved.
        if (!IsCanGetReward)
        {
            message = ConfigManager.inst.GetLanguage("notGet");
            return false;
        }
        if (!int.TryParse(GetCurGetRewardProgress, out int index))
        {
            Debug.LogError("<" + GetCurGetRewardProgress + "> int 值 转换失败! ");
            return false;
        }
        //设置埋点上下文
        AuHelper.MtTack("achievement", AuHelper.GetCurAccumulativeTime, GetCurRewardConfig.soleID);
        // Tokens come from the step being claimed, because progress has not advanced yet.
        ChapterManager.inst.AddToken(GetCurRewardConfig.rewardValue, CommonEnum.MT_source_GetDiamond.Achievement, GetCurRewardConfig.soleID);
        // Advance and persist; with 3 configs, claiming at "2" saves "3", after which
        // GetCurRewardConfig clamps to the last step.
        curGetRewardProgress = (index + 1).ToString();
        // Clears the cached type so that GetRewardType parses the new step's type.
        rewardType = default;
        DataManager.inst.SaveData(GetDataKey, curGetRewardProgress);
        if (!IsComplete)
        {
            IsComplete = true;
        }
        // The getters only load when their cache is empty or zero, so the name, value and target
        // id are refreshed here from the step that is now current.
        string targetSoleID = GetCurRewardConfig.targetValue;
        if (!string.IsNullOrEmpty(targetSoleID))
        {
            curItemName = ConfigManager.inst.GetLanguage(targetSoleID + "Name");
        }
        curTargetValue = GetCurRewardConfig.value;
        CurTargetSoleID = GetCurRewardConfig.targetValue;
        EventManager.inst.Dispatch("Flush_Red_Dot_UI", CommonEnum.RedDotSystemType.Achievement);
        return true;
    }
}
