/// <summary>
/// One value per screen. Each name equals its UIBase class name, and the prefab is "_" + name.
/// </summary>
public enum UIType
{
    Default,
    UIGame,                         // 主界面
    UITask,                         // 任务栏
    UITip,                          // 提示
    UILoding,                       // 加载
    UIGuide,                        // 新手引导
    UIAchievement,                  // 成就
    UITurntable,                    // 转盘
    UIChapterManager,               // 道馆管理
    UISettings,                     // 设置
    UIWorldMap,                     // 世界地图
    UILevelUpPopWindow,             // 升级弹窗
    UIAdsTips,                      // 广告提示
    UICommonPopWindow,              // 通用弹窗
    UIExitPopWindow,                // 退出弹窗
    UIOfflineEarningsPopWindow      // 离线收益弹窗
}
