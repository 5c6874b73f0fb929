/*
 * Shows or hides the interface object it is attached to as a red-dot marker: Init picks a control
 * for the config's system type, and FlushUI copies that control's IsActive onto the object.
 */
using CommonEnum;
using RedDotSystemControl;
using UnityEngine;

public class RedDotSystemComponent : MonoBehaviour
{
    public ConfigRedDotSystem config;
    public string soleID;
    public RedDotSystemType redDotSystemType;
    public RedDotSystemBase control;
    public RedDotSystemComponent Init(ConfigRedDotSystem config)
    {
        this.config = config;
        soleID = config.soleID;
        // When parsing fails the out value is the enum default; control is created only for
        // ChapterUnlock, Achievement and ChapterItemLevelUp, and any other value leaves it unset.
        if (!System.Enum.TryParse(config.systemType, out redDotSystemType))
        {
            Debug.LogError($"<{config.systemType}> 转化 Enum 失败！");
        }

        switch (redDotSystemType)
        {
            case RedDotSystemType.ChapterUnlock:
                {
                    control = new ChapterUnlock();
                    break;
                }
            case RedDotSystemType.Achievement:
                {
                    control = new Achievement();
                    break;
                }
            case RedDotSystemType.ChapterItemLevelUp:
                {
                    control = new ChapterItemLevelUp();
                    break;
                }
        }

        // Returning this lets the manager call Init and store the result in one step.
        return this;
    }

    public void FlushUI(RedDotSystemType type)
    {

        // Each broadcast carries one type, and components of other types ignore it.
        if (type != redDotSystemType)
        {
            return;
        }

        bool isActive = control.IsActive;

        if (this.gameObject.activeSelf != isActive)
        {
            this.gameObject.SetActive(isActive);
        }

    }

}
