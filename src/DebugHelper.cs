/// <summary>
/// Wraps text in Unity rich-text color tags for the console, so DebugLog_Yellow("ok") returns
/// "&lt;color=yellow&gt;ok&lt;/color&gt;". Only the yellow helper is defined.
/// </summary>
public class DebugHelper : SingletonTemplate<DebugHelper>
{
    public const string DebugColor_Yellow = "<color=yellow>{0}</color>";
    public const string DebugColor_Red = "<color=red>{0}</color>";
    public const string DebugColor_Blue = "<color=blue>{0}</color>";
    public const string DebugColor_White = "<color=white>{0}</color>";



    /// <summary>
    /// 数据调试方法
    /// （成功类型，用黄色）
    /// 添加颜色文本
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public string DebugLog_Yellow(string value)
    {
        return string.Format(DebugColor_Yellow, value);
    }
}
