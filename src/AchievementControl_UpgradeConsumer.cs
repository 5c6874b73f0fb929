/*
 * An achievement whose progress is the level of the consumer named by the current step's target
 * id, claimable once that level reaches the step's value.
 */
using UnityEngine;

[System.Serializable]
public class AchievementControl_UpgradeConsumer : AchievementBase
{
    public AchievementControl_UpgradeConsumer(CommonEnum.AchievementType type = CommonEnum.AchievementType.UpgradeConsumer) : base(type)
    {

    }

    /// <summary>
    /// 当前值
    /// </summary>
    public override float GetCurValue
    {
        get
        {
            if (!ConsumerManager.inst.GetControlAttributeItem(GetCurTargetSoleID, out ConsumerAttribute attribute))
            {
                // An unknown consumer reads as level 0, which keeps any positive target out of
                // reach.
                return 0;
            }
            return attribute.GetLevel;
        }
    }
}
