/// <summary>
/// The game's run state; timers only advance in Play and Continue.
/// </summary>
public enum GameState
{
    Init,                           // 初始化
    Play,                           // 游戏中
    Pause,                          // 暂停
    Continue,                       // 继续
    Stop                            // 停止
}
