/*
 * Shows a two-button exit confirmation. Init fills all four labels from ConfigManager language
 * keys and binds the buttons: Cancel only closes, and Exit notifies other game systems before
 * asking the application to quit. Open and Close just forward to the base class.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class UIExitPopWindow : UIBase
{
    private UIExitPopWindow_View view;

    public override void Init(Transform transform, UIType uiType)
    {
        view = new UIExitPopWindow_View(transform);
        base.Init(transform, uiType);
        
        // Labels are set once at Init, so they stay in the language loaded at that time.
        view._Text_Title.text=SingletonTemplate<ConfigManager>.inst.GetLanguage("UIExitPopWindowTitle");
        view._Text_Content.text=SingletonTemplate<ConfigManager>.inst.GetLanguage("UIExitPopWindowContent");
        view._Text_Exit.text=SingletonTemplate<ConfigManager>.inst.GetLanguage("UIExitPopWindowExit");
        view._Text_Cancel.text=SingletonTemplate<ConfigManager>.inst.GetLanguage("UIExitPopWindowCancel");
        
        view._Btn_Cancel.onClick.AddListener(()=>{ Close(); });
        view._Btn_Exit.onClick.AddListener(OnExit);
    }

    private void OnExit()
    {
        // These calls run before Application.Quit, so each one happens while the app is still
        // running. Application.Quit has no effect in the editor.
        GameManager.inst.Au_OnApplicationFocus(false);
        RenveVanHelper.inst.MT_OnApplicationPause(true);
        WJUtils.CallAction_Void((int) E_WJNATIVE_CALLUNITY.QUIT_GAME, "");
        Application.Quit();
    }
    public override void Open(object param)
    {
        base.Open(param);
    }
    public override void Close()
    {
        base.Close();
    }
}
