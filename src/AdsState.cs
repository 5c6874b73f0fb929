/// <summary>
/// The states of a timed ad: Start (waiting for its first show), Show (button visible), Active
/// (effect running), CD (cooling down), Waiting.
/// </summary>
public enum AdsState
{
    Default,
    Start,                          // 开始计时
    Show,                           // 显示
    Active,                         // 激活
    CD,                             // 冷却
    Waiting                         // 等待
}
