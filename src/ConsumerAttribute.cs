/*
 * One customer type built from a ConfigConsumer row: its output at the current level, whether the
 * chapter its unlock condition names is open, its effect shown through the row's localized format
 * string, and after an upgrade the Achievement red dot and the chapter interface are refreshed.
 * An unlocked type joins ConsumerManager's UnlockConsumer list, which new customers are picked from.
 */
using UnityEngine;

public class ConsumerAttribute : CommonControlBase
{
    public ConsumerAttribute(ConfigConsumer config, CommonType type = CommonType.Consumer) : base(config, type)
    {
        // Unlocked by default or by a saved level: spawnable from the start.
        if (GetIsUnlock)
        {
            AddUnlockConsumer();
        }
    }

    void AddUnlockConsumer()
    {
        if (!ConsumerManager.inst.UnlockConsumer.Contains(this))
        {
            ConsumerManager.inst.UnlockConsumer.Add(this);
        }
    }

    /// <summary>
    /// 当前等级的产出
    /// </summary>
    public decimal GetCurOutputValue
    {
        get
        {
            var config = ConfigConsumer.Tem(soleID);
            if (config == null)
            {
                Debug.LogError($"<{soleID}> not get config !!!");
                return 0;
            }

            // An unlocked type produces at least its level-1 output.
            int level = Mathf.Clamp(GetLevel, 1, GetMaxLevel);
            if (!SingletonTemplate<ConfigManager>.inst.GetLevelConfigValue(level, config.output, out string value))
            {
                Debug.LogError($"<{soleID} - {level} - {config.output}> config level not get !");
                return 0;
            }

            if (!decimal.TryParse(value, out decimal output))
            {
                Debug.LogError($"<{value}> 转化 decimal 失败！");
                return 0;
            }

            return output;
        }
    }

    /// <summary>
    /// 解锁条件：unlockCondition 指定的章节已解锁
    /// </summary>
    public bool GetIsCanUnlockCondition
    {
        get
        {
            if (string.IsNullOrEmpty(unlockCondition))
            {
                return true;
            }

            if (!ChapterManager.inst.GetChapterControlDic.TryGetValue(unlockCondition, out ChapterControl chapterControl))
            {
                Debug.LogError($"<{unlockCondition}> 没有这个章节！");
                return false;
            }

            return chapterControl.isUnlock;
        }
    }

    private string getEffectValue_UI;
    public override string GetEffectValue_UIString
    {
        get
        {
            // Localized once and cached, as TutorControl does.
            if (string.IsNullOrEmpty(getEffectValue_UI))
            {
                getEffectValue_UI = ConfigConsumer.Tem(soleID).paramLanguageKey;
                getEffectValue_UI = SingletonTemplate<ConfigManager>.inst.GetLanguage(getEffectValue_UI);
            }
            return getEffectValue_UI;
        }
    }

    public override bool Upgrade()
    {
        var isUpgraded = base.Upgrade();

        if (isUpgraded)
        {
            SingletonTemplate<EventManager>.inst.Dispatch("Flush_Red_Dot_UI", CommonEnum.RedDotSystemType.Achievement);

            SingletonTemplate<EventManager>.inst.Dispatch("FLUSH_CHAPTER_MANAGER_UI");
        }

        return isUpgraded;
    }

    public override bool Unlock()
    {
        var isUnlocked = base.Unlock();

        if (isUnlocked)
        {
            AddUnlockConsumer();
        }

        return isUnlocked;
    }
}
