/*
 * An achievement whose progress is the level of the tutor named by the current step's target id,
 * claimable once that level reaches the step's value.
 */
using UnityEngine;

[System.Serializable]
public class AchievementControl_UpgradeTutor : AchievementBase
{
    public AchievementControl_UpgradeTutor(CommonEnum.AchievementType type = CommonEnum.AchievementType.UpgradeTutor) : base(type)
    {

    }

    /// <summary>
    /// 当前值
    /// </summary>
    public override float GetCurValue
    {
        get
        {
            if (!TutorManager.inst.GetControlItem(GetCurTargetSoleID, out TutorControl control))
            {
                // A missing tutor reads as level 0, so the step stays unclaimable.
                return 0;
            }
            return control.GetLevel;
        }
    }
}
