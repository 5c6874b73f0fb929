/*
 * An achievement that is claimable once the consumer named by the current step's target id is
 * unlocked; its value is 1 or 0 to match.
 */
using UnityEngine;

[System.Serializable]
public class AchievementControl_UnlockConsumer : AchievementBase
{
    public AchievementControl_UnlockConsumer(CommonEnum.AchievementType type = CommonEnum.AchievementType.UnlockConsumer) : base(type)
    {

    }

    /// <summary>
    /// 是否可以领取奖励
    /// </summary>
    public override bool IsCanGetReward
    {
        get
        {
            // An unknown target id counts as not unlocked, so the step cannot be claimed.
            if (!ConsumerManager.inst.GetControlAttributeItem(GetCurTargetSoleID, out ConsumerAttribute attribute))
            {
                return false;
            }
            return attribute.GetIsUnlock;
        }
    }

    /// <summary>
    /// 当前值
    /// </summary>
    public override float GetCurValue
    {
        get
        {
            // Mirrors the unlock check so that value-based displays read 1 when the step is
            // claimable.
            return IsCanGetReward ? 1 : 0;
        }
    }
}
