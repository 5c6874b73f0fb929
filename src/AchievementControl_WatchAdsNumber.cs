/*
 * An achievement whose progress is the total number of rewarded ads watched, as reported by
 * AuRewardedVideo.
 */
using UnityEngine;

[System.Serializable]
public class AchievementControl_WatchAdsNumber : AchievementBase
{
    public AchievementControl_WatchAdsNumber(CommonEnum.AchievementType type = CommonEnum.AchievementType.WatchAdsNumber) : base(type)
    {

    }

    /// <summary>
    /// 当前值
    /// </summary>
    public override float GetCurValue
    {
        get
        {
            return AuRewardedVideo.inst.GetWatchAdsTotalNumber;
        }
    }
}
