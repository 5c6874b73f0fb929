/// <summary>
/// Holds the string keys the game looks things up by: sprite names for the on and off button
/// backgrounds and the upgrade button, event names for the MT helper and the AppsFlyer events, the
/// consumer animation state names, and the name of the idle-time effect prefab. Other code depends
/// on these exact values. For example, Threed_Trigger logs MT_EVENT_VENDINGMACHINE on a click.
/// Changing a value breaks any asset, animator state or event key that has to match it, so change
/// the value and its target together.
/// </summary>
public class FileName
{
    #region UI相关
    public const string btnBgOn = "btn_chengse";
    public const string btnBgOff = "btn_huise";
    #endregion

    #region UpdateGradeData
    public const string btnIconOther_UpgradeChapterModel = "icon_tubiao04";
    public const string btnBgOther_UpgradeChapterModel = "btn_hongse";
    #endregion

    #region MT插件
    public const string MT_EVENT_LEVEL_UP = "levelUp";
    public const string MT_EVENT_GET_DIAMOND = "getDiamond";
    public const string MT_EVENT_USE_DIAMOND = "useDiamond";
    public const string MT_EVENT_USE_COIN = "useCoin";
    public const string MT_EVENT_TASK = "task";
    public const string MT_EVENT_ACHIEVEMENT = "achievement";
    public const string MT_EVENT_OFFLINE_REVENUE = "offlineRevenue";
    public const string MT_EVENT_SPIN_RESULT = "spinResult";
    public const string MT_EVENT_STATUS_RECORD = "statusRecord";
    public const string MT_EVENT_UNLOCK_MAP = "unlockMap";
    public const string MT_EVENT_VENDINGMACHINE = "vendingMachine";
    public const string MT_EVENT_GUIDE = "newGuide";
    #endregion




    #region AppsFlyer及MT插件
    //新手指引开始
    public const string AppsFlyer_guide_start = "guide_start";
    //新手指引结束
    public const string AppsFlyer_guide_end = "guide_end";
    //观看加速视频图标生成
    public const string AppsFlyer_video_view = "video_view";
    //获得奖励
    public const string AppsFlyer_get_rewards = "get_rewards";
    //任务完成
    public const string AppsFlyer_task_completed = "task_completed";
    #endregion



    #region 动画名字
    //跑
    public const string runAnimName_Consumer = "run";
    //站着
    public const string idleAnimaName_Consumer = "idle";
    #endregion


    #region 玩家获得挂机时间的特效
    public const string prafebName_UseDeviceTimeEffect = "effect_UseDeviceTime";
    #endregion





}
