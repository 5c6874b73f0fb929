/*
 * Drives one chapter row. The constructor fills the fixed labels once. Show switches between the
 * unlocked and locked layouts, and for unlocked chapters it fills the title, progress and output.
 */
using DG.Tweening;
using UnityEngine;
public class UIWorldMapItem
{
    private UIWorldMapItem_View view;
    private string chapterOutputParamValue;
    /// <summary>
    /// Fetched from the language config on first use, and fetched again for as long as it is empty.
    /// </summary>
    string GetChapterOutputParamValue
    {
        get
        {
            if (string.IsNullOrEmpty(chapterOutputParamValue))
            {
                chapterOutputParamValue = SingletonTemplate<ConfigManager>.inst.GetLanguage("chapterOutputParamValue");
            }
            return chapterOutputParamValue;
        }
    }
    public UIWorldMapItem(Transform transform)
    {
        view = new UIWorldMapItem_View(transform);
        view._Text_NotUnlock.text = SingletonTemplate<ConfigManager>.inst.GetLanguage("NotOpenedChapter");
        view._Text_OutputTypeName.text = SingletonTemplate<ConfigManager>.inst.GetLanguage("34");
        view._Text_ProgressTitle.text = SingletonTemplate<ConfigManager>.inst.GetLanguage("35");
    }

    public void Show(UIWorldMapItemInfo info)
    {
        // SetActive is called only when the state differs. Together the two checks keep exactly
        // one of the mask and the locked panel visible.
        if (view._GO_Unlock_Mask.activeSelf != info.unlock)
        {
            view._GO_Unlock_Mask.SetActive(info.unlock);
        }
        if (view._GO_NotUnlock.activeSelf == info.unlock)
        {
            view._GO_NotUnlock.SetActive(!info.unlock);
        }

        // Locked rows keep whatever text an earlier Show left; it stays hidden under the inactive
        // mask.
        if (info.unlock)
        {
            view._Text_Title.text = info.title;
            view._Text_ProgressValue.text = info.progressValue;
            // progressValue is read as "done/total", so "3/12" gives a fill of 0.25. Both parts
            // must parse as floats.
            var array = info.progressValue.Split('/');
            var progress = float.Parse(array[0]) / float.Parse(array[1]);
            view._Img_ProgressFli.fillAmount = progress;
            view._Text_OutputValue.text = string.Format(GetChapterOutputParamValue, info.outputValue);
        }
        view._Btn_Reward.onClick.RemoveAllListeners();
        view._Btn_Reward.onClick.AddListener(() => info.GetUnlockReward(null));
    }
}
