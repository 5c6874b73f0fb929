/*
 * Network-unreachable popup. Init sets its message once from the "NetworkNotReachable" language
 * key, and Open and Close just defer to the base class.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 网络不可达
/// </summary>
public class UINetworkNotReachable : UIBase
{
    private UINetworkNotReachable_View view;
    public override void Close()
    {        
        base.Close();
    }

    public override void Init(Transform transform, UIType uiType)
    {
        this.view = new UINetworkNotReachable_View(transform);

        base.Init(transform, uiType);
        
        // Set once after base.Init, so every opening shows the same text.
        this.view._Text_Message.text = SingletonTemplate<ConfigManager>.inst.GetLanguage("NetworkNotReachable");
    }

    public override void Open(object param)
    {
        base.Open(param);
    }
}
