/// <summary>
/// The game's shared enums. The names of AchievementType, MoneyType, RedDotSystemType, GuideType,
/// GuideMethodType, GuideTriggerType, TaskType and MT_GetRewardType_Turntable are parsed from the
/// config tables and must match them letter for letter; the MT_* values are sent to analytics as
/// numbers.
/// </summary>
namespace CommonEnum
{
    // 成就类型
    public enum AchievementType
    {
        TurntableNumber,        // 转盘次数
        WatchAdsNumber,         // 观看广告次数
        UnlockTutor,            // 解锁导师
        UnlockConsumer,         // 解锁顾客
        UpgradeTutor,           // 升级导师
        UpgradeConsumer         // 升级顾客
    }

    // 货币类型
    public enum MoneyType
    {
        Default = 0,
        Coin,                   // 金币
        Token                   // 钻石
    }

    // 钻石来源（统计）
    public enum MT_source_GetDiamond
    {
        Achievement = 1,        // 成就
        Ads,                    // 广告
        Gift,                   // 礼包
        Turntable               // 转盘
    }

    // 红点系统类型
    public enum RedDotSystemType
    {
        ChapterUnlock,          // 章节解锁
        Achievement,            // 成就
        ChapterItemLevelUp      // 道馆升级
    }

    // 状态记录（统计）
    public enum MT_StatusRecordType
    {
        Default,
        Item_1,
        Item_2,
        Item_3,
        Item_4,
        Item_5
    }

    // 收费类型
    public enum ChargesType
    {
        Money                   // 金币
    }

    // 钻石消耗（统计）
    public enum MT_source_UseDiamondType
    {
        Default,
        UpgradeTutor,           // 导师
        UpgradeConsumer         // 顾客
    }

    // 金币消耗（统计）
    public enum MT_source_UseCoin
    {
        UnKnown,
        AttributeItem1,
        AttributeItem2,
        AttributeItem3,
        AttributeItem4,
        AttributeItem5,
        AttributeItem101,
        AttributeItem102,
        AttributeItem103,
        ChapterUpgradeModel     // 场景扩张
    }

    // 引导类型
    public enum GuideType
    {
        Narrate,                // 叙述
        Force                   // 强制
    }

    // 引导完成方式
    public enum GuideMethodType
    {
        Default,
        InheritedOnClick,       // 点击目标按钮
        ClickSpeedUp,           // 点击地板加速
        AddCoin                 // 奖励金币
    }

    // 引导触发条件
    public enum GuideTriggerType
    {
        GuideIndex,             // 上一步引导
        ChapterLevel,           // 章节等级
        CanChapterLevel,        // 可升级到章节等级
        ShowAdsBtn              // 广告按钮出现
    }

    // 任务类型
    public enum TaskType
    {
        Default,
        ChapterLevel,           // 章节等级
        Item1,                  // 属性等级
        Item2,
        Item3,
        Item4,
        Item5,
        Item101,
        Item102,
        Item103
    }

    // 转盘入口（统计）
    public enum MT_source_Turntable
    {
        RightDown = 1,          // 右下按钮
        LeftTop                 // 左上按钮
    }

    // 转盘奖励类型
    public enum MT_GetRewardType_Turntable
    {
        OutputUp,               // 产出翻倍
        ImmediateGet,           // 立即获得钻石
        GetPool                 // 奖池
    }
}
