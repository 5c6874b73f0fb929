/// <summary>
/// Holds the kinds of chapter attribute, by uid: 1-5 are the dojo items, 101-103 the bottom
/// buttons.
/// </summary>
public class UIChapterSubControlManager
{
    public enum ItemKnobbleType
    {
        提炼 = 1,
        新队员 = 2,
        解锁设备 = 3,
        设备等级 = 4,
        自动提炼 = 5,
        产出 = 101,
        闯关需求减少 = 102,
        解锁场景 = 103,
        扩张 = 104
    }
}
