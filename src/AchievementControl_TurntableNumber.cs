/*
 * An achievement whose progress is the chapter manager's total turntable count, compared by the
 * base class with each step's target.
 */
using UnityEngine;
using System;

[Serializable]
public class AchievementControl_TurntableNumber : AchievementBase
{
    public AchievementControl_TurntableNumber(CommonEnum.AchievementType type = CommonEnum.AchievementType.TurntableNumber) : base(type)
    {

    }

    /// <summary>
    /// 当前值
    /// </summary>
    public override float GetCurValue
    {
        get
        {
            return ChapterManager.inst.GetTurntableTotalNumber;
        }
    }
}
