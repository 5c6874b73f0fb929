/*
 * Shows a tutorial popup from a UIGuideInfo. It writes the description, rebuilds the bubble's
 * layout at once so the background fits the new text, shows or hides the mask, and rebinds the
 * full-screen button to the info's callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGuide : UIBase
{
    private UIGuide_View view;
    public override void Init(Transform transform, UIType uiType)
    {
        this.view = new UIGuide_View(transform);
        base.Init(transform, uiType);
    }

    public override void Close()
    {
        base.Close();
    }

    public override void Open(object guideInfo)
    {
        base.Open(guideInfo);

        // The as cast gives null for any other argument type, and reading info.description then
        // throws.
        UIGuideInfo info = guideInfo as UIGuideInfo;

        this.view._Text_NarrateContetn.text = info.description;

        AuHelper.ForceRebuildLayoutImmediate(view._Img_NarrateContetnBg.transform);

        if (view._Img_Bg.gameObject.activeSelf != info.showMask)
        {
            view._Img_Bg.gameObject.SetActive(info.showMask);
        }
        // Clearing every listener first keeps callbacks from earlier openings from firing again.
        this.view._Btn_OnClick.onClick.RemoveAllListeners();
        this.view._Btn_OnClick.onClick.AddListener(() =>
        {
            info?.callBack?.Invoke(null);
        });
    }
}
