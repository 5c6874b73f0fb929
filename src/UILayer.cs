/// <summary>
/// The UICanvas children, named alike. A layer's value is its canvas sorting order (higher draws
/// on top); the gaps leave room for a layer's value + 1.
/// </summary>
public enum UILayer
{
    Down = 10,                      // 主界面
    Centre = 20,                    // 弹窗
    Top = 30,                       // 提示
    Guide = 40,                     // 引导
    NetworkNotReachable = 50,       // 网络
    Loding = 60,                    // 加载
    System = 70                     // 系统
}
