/*
 * Copies a ChapterControl's display values when built, so later changes to the chapter appear only
 * in a new instance. The title uses the chapter's soleID as the language key. The two handlers are
 * made from the control's OnEnter and GetUnlockReward.
 */
using UnityEngine;
public class UIWorldMapItemInfo
{
    ChapterControl control;
    public string chapterID;
    public string title;
    public bool unlock;
    public string outputValue;
    public string rewardValue;
    public string unlockValue;
    public string progressValue;

    public Handler OnEnter;
    public Handler GetUnlockReward;
    public UIWorldMapItemInfo(ChapterControl control)
    {
        this.control = control;
        this.chapterID = control.soleID;
        this.title = SingletonTemplate<ConfigManager>.inst.GetLanguage(control.soleID);
        this.unlock = control.isUnlock;
        this.outputValue = AuHelper.TryStringToString(control.GetOutput);
        this.progressValue = control.GetProgressValue;
        this.rewardValue = control.GetUnlockChapterRewardValue;
        this.unlockValue = control.GetUnlockChapterNeedValue;
        OnEnter = new Handler(control.OnEnter);
        GetUnlockReward = new Handler(control.GetUnlockReward);
    }
}
