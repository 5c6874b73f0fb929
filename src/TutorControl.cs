/*
 * An upgradeable tutor item built from a ConfigTutor row: it parses the row's extra value type,
 * shows its effect through a localized format string, and after a successful upgrade refreshes the
 * Achievement red dot and the chapter interface.
 */
using CommonEnum;

public class TutorControl : CommonControlBase
{
    public TutorManager.ExtraValueType extraValueType;

    public TutorControl(object config, CommonType type = CommonType.Tutor) : base(config, type)
    {
        var tutorConfig = config as ConfigTutor;

        if (!System.Enum.TryParse(tutorConfig.extraValueType, out extraValueType))
        {
            UnityEngine.Debug.LogError($"<{tutorConfig.extraValueType}> 转化 Enum 失败！");
        }
    }

    private string getEffectValue_UI;
    public override string GetEffectValue_UIString
    {
        get
        {
            // Localized once and cached; an empty translation leaves the cache empty, so the next
            // read looks it up again.
            if (string.IsNullOrEmpty(getEffectValue_UI))
            {
                getEffectValue_UI = ConfigTutor.Tem(soleID).paramLanguageKey;
                getEffectValue_UI = SingletonTemplate<ConfigManager>.inst.GetLanguage(getEffectValue_UI);
            }
            return getEffectValue_UI;
        }
    }

    public override string GetEffectValue_UI(int index, int level)
    {
        // Above the maximum level the text is empty; otherwise only effectItem1 fills the format.
        if (level > GetMaxLevel)
        {
            return "";
        }

        return string.Format(GetEffectValue_UIString, effectItem1);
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
}
