/// <summary>
/// Shared helpers of the maker's template: sound effects by ConfigSound key, the banner position
/// and the Android action ids passed to WJUtils.CallAction_Void.
/// </summary>
public static class Common
{
    // 横幅广告位置
    public enum AdsPosition
    {
        Bottom,
        Top
    }

    // 安卓原生事件ID
    public static class AndroidActionID
    {
        public const int BackPress = 1;     // 返回键
    }

    /// <summary>
    /// 播放音效（ConfigSound 的 key）
    /// </summary>
    public static void PlaySoundEffect(string key)
    {
        Voice.PlayEffect(key);
    }

    /// <summary>
    /// 显示横幅广告：本游戏没有横幅广告，SDK 未提供接口
    /// </summary>
    public static void ShowBanner(AdsPosition position)
    {
    }
}
