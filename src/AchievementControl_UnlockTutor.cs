/*
 * An achievement that is claimable once the tutor named by the current step's target id is
 * unlocked; its value is 1 or 0 to match.
 */
using UnityEngine;

[System.Serializable]
public class AchievementControl_UnlockTutor : AchievementBase
{
    public AchievementControl_UnlockTutor(CommonEnum.AchievementType type = CommonEnum.AchievementType.UnlockTutor) : base(type)
    {

    }

    /// <summary>
    /// 是否可以领取奖励
    /// </summary>
    public override bool IsCanGetReward
    {
        get
        {
            // A tutor id that is not found makes the step unclaimable instead of failing.
            if (!TutorManager.inst.GetControlItem(GetCurTargetSoleID, out TutorControl control))
            {
                return false;
            }
            return control.GetIsUnlock;
        }
    }

    /// <summary>
    /// 当前值
    /// </summary>
    public override float GetCurValue
    {
        get
        {
            // Returns 1 or 0 from the unlock check, so any comparison against the value agrees
            // with it.
            return IsCanGetReward ? 1 : 0;
        }
    }
}
