/*
 * A gift-bag ad item with two persisted tracks. Watching ads adds active time, capped at
 * maxActiveTime, and TimeHelper counts it down, switching the state to Show when it ends. A watch
 * counter allows a token reward at every fifth watch; claiming it starts a cooldown timer, and
 * when that timer ends the counter is reset to zero. The constructor reloads the active time,
 * claimed flag and cooldown start from DataManager and resumes the cooldown if it is still
 * running.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

[Serializable]
public class AdsItem_GiftBag : AdsItemBase
{
    const double everyTimeAddValue_ActiveTime = 2 * 60 * 60;

    bool inCD;
    DateTime cdDate;
    bool IsGetReward_WatchNumber;
    public override System.Collections.Generic.List<AdsState> GetStateSequence_Active
    {
        get
        {
            // Fills the inherited sequence field with this item's order before deferring to the
            // base getter.
            if (stateSequence_Active == null)
            {
                stateSequence_Active = new System.Collections.Generic.List<AdsState>
                {
                    AdsState.Active,
                    AdsState.CD,
                    AdsState.Waiting,
                    AdsState.Show,
                };
            }
            return base.GetStateSequence_Active;
        }
    }

    string GetTimeKey_Active
    {
        get
        {
            // The timer keys include the ad type, so each item's timers are named separately.
            return type + "GetTimeKey_Active";
        }
    }

    string GetTimeKey_WatchCD
    {
        get
        {
            return type + "GetTimeKey_WatchCD";
        }
    }

    public string GetLocalDataKey_WatchMaxNumber_Date
    {
        get
        {
            return "AdsItemActiveDate" + type + "GetLocalDataKey_WatchMaxNumber_Date";
        }
    }

    public string GetLocalDataKey_GetReward_WatchNumber
    {
        get
        {
            // A fixed key with no ad type in it.
            return "GetLocalDataKey_GetReward_WatchNumber";
        }
    }

    /// <summary>
    /// 获取当前CD冷却百分比
    /// </summary>
    public double GetSurplusCDTime
    {
        get
        {
            // With no cooldown start recorded, 0 is returned.
            if (cdDate == default)
            {
                return 0;
            }
            double cd = GetTimeDic[AdsState.CD];
            TimeSpan ts = GameManager.inst.GetCurDateTime - cdDate;
            // Returns the seconds left, not a percentage: a CD length of 3600 with 1000 s elapsed
            // gives 2600, and the result goes negative once the cooldown has passed.
            return cd - ts.TotalSeconds;
        }
    }

    public bool IsCanGetReward_WatchNumber
    {
        get
        {
            bool haveNumber = GetWatchNumber > 0;
            // True at 5, 10, 15 and so on; with watchMaxNumber 5, a count of 7 is not claimable.
            bool isEnoughMaxNumber = GetWatchNumber % watchMaxNumber == 0;
            return haveNumber && isEnoughMaxNumber && !IsGetReward_WatchNumber;
        }
    }

    public AdsItem_GiftBag(AdsType type = AdsType.GiftBag) : base(type)
    {
        maxActiveTime = 6 * 60 * 60;
        watchMaxNumber = 5;

        #region 获取本地化数据
        float activeTime = 0;
        // A parse failure here returns at once, so the claimed flag and cooldown date that follow
        // are not loaded.
        if (DataManager.inst.GetData(GetLocalDataKey_ActiveTime, out string activeTimeStr))
        {
            if (!float.TryParse(activeTimeStr, out activeTime))
            {
                Debug.LogError("<" + activeTimeStr + ">float 转化失败！");
                return;
            }
        }

        // Only the stored Active time carries over; the other states start at -1.
        Dictionary<AdsState, double> dic = new Dictionary<AdsState, double>
        {
            { AdsState.Active,activeTime},
            { AdsState.CD , -1},
            { AdsState.Show, -1},
            { AdsState.Start, -1 },
            { AdsState.Waiting , -1},
        };
        SetTimeDic(dic);

        if (DataManager.inst.GetData(GetLocalDataKey_GetReward_WatchNumber, out string isGetReward_WatchNumberStr))
        {
            if (!bool.TryParse(isGetReward_WatchNumberStr, out IsGetReward_WatchNumber))
            {
                Debug.LogError("<" + isGetReward_WatchNumberStr + ">bool 转化失败！");
                return;
            }
        }


        // A stored cooldown start resumes the cooldown timer for whatever time is left.
        if (DataManager.inst.GetData(GetLocalDataKey_WatchMaxNumber_Date, out string cdDateStr))
        {
            if (!DateTime.TryParse(cdDateStr, out cdDate))
            {
                Debug.LogError("<" + cdDateStr + ">DateTime 转化失败！");
                return;
            }
            OnCDCountDown();
        }
        #endregion
    }

    public override void Init()
    {
        TimeSpan ts = GameManager.inst.GetCurDateTime - activeDate;
        double surplusActiveTime = GetSurplusActiveTime;
        // Starts the active countdown only when the remaining active time is below the cap.
        if (maxActiveTime > surplusActiveTime)
        {
            OnActiveCountDown();
        }
    }

    public override void OnActive(double activeTime, Handler callBack)
    {
        double curActiveTime = 0;
        // The headroom below the cap: with a cap of 21600 and 18000 left, 3600 more can be added.
        double surplusActiveTime = maxActiveTime - GetSurplusActiveTime;

        void SetActiveDateTime(double time)
        {
            // Clamps the added time to the headroom; adding 7200 with 3600 of headroom adds only
            // 3600.
            surplusActiveTime = Math.Min(activeTime, surplusActiveTime);
            if (state == AdsState.Active)
            {
                // While already active the added time stacks on the stored Active value and the
                // existing start date is kept.
                curActiveTime = surplusActiveTime + GetTimeDic[AdsState.Active];
                if (activeDate == default)
                {
                    activeDate = GameManager.inst.GetCurDateTime;
                }
            }
            else
            {
                // When not active, the start date restarts now and the requested time is used as
                // given.
                activeDate = GameManager.inst.GetCurDateTime;
                curActiveTime = activeTime;
            }
            DataManager.inst.SaveData(GetLocalDataKey_ActiveDate, activeDate.ToString());
        }

        if (surplusActiveTime > 0)
        {
            SetActiveDateTime(surplusActiveTime);
            Dictionary<AdsState, double> dic = new Dictionary<AdsState, double>
                {
                    { AdsState.Active,  curActiveTime },
                    { AdsState.CD , -1},
                    { AdsState.Show, -1},
                    { AdsState.Start, -1 },
                    { AdsState.Waiting , -1},
                };
            SetTimeDic(dic);

            // Persisted so that the constructor can restore the same Active time later.
            DataManager.inst.SaveData(GetLocalDataKey_ActiveTime, GetTimeDic[AdsState.Active].ToString());

            #region 倒计时协程
            OnActiveCountDown();
            #endregion
        }
        else
        {
            // With no headroom left nothing changes.
            Debug.Log("生效时间已经达到上限，不再增加激活时长！");
        }

    }

    public void OnAddNumber_WatchNumber()
    {
        // Counting is blocked while a reward is waiting to be claimed, so the count stops at a
        // multiple of 5 until it is claimed.
        if (!IsCanGetReward_WatchNumber)
        {
            watchNumber++;
            DataManager.inst.SaveData(GetLocalDataKey_WatchNumber, GetWatchNumber.ToString());
            EventManager.inst.Dispatch(GetEventKey_RefreshWatchNumer, null);
        }
        else
        {
            Debug.Log("观看次数已经达到上限，不再增加观看次数！");
        }
    }

    public void GetReward_WatchNumber()
    {
        //获取钻石
        ChapterManager.inst.AddToken(GetTargetValue.ToString(), CommonEnum.MT_source_GetDiamond.Gift, null);
        // The cooldown start and the claimed flag are both persisted so that a restart resumes the
        // cooldown.
        cdDate = GameManager.inst.GetCurDateTime;
        IsGetReward_WatchNumber = true;
        DataManager.inst.SaveData(GetLocalDataKey_GetReward_WatchNumber, IsGetReward_WatchNumber.ToString());
        DataManager.inst.SaveData(GetLocalDataKey_WatchMaxNumber_Date, cdDate.ToString());
        OnCDCountDown();
        EventManager.inst.Dispatch(GetEventKey_RefreshWatchNumer, null);
    }



    public void OnActiveCountDown()
    {
        state = AdsState.Active;
        // Time is read from GetSurplusActiveTime when the countdown starts; the finish callback
        // reports the value again after switching to Show.
        double time = GetSurplusActiveTime;
        EventManager.inst.Dispatch(GetEventKey_ActiveTime, time);
        TimeHelper.inst.PlayTime(GetTimeKey_Active, time, new Handler(_ =>
        {
            state = AdsState.Show;
            EventManager.inst.Dispatch(GetEventKey_ActiveTime, GetSurplusActiveTime);
        }), false, null);
    }

    public void OnCDCountDown()
    {
        double time = GetSurplusCDTime;
        // The claimed flag is recomputed from the time left, so an expired cooldown clears it in
        // memory without starting a timer.
        IsGetReward_WatchNumber = time > 0;
        if (IsGetReward_WatchNumber)
        {
            inCD = true;
            TimeHelper.inst.PlayTime(GetTimeKey_WatchCD, time, new Handler(_ =>
            {
                // When the cooldown ends, the count is reset to zero and saved, reopening the next
                // round of five watches.
                watchNumber = 0;
                inCD = false;
                IsGetReward_WatchNumber = false;
                DataManager.inst.SaveData(GetLocalDataKey_WatchNumber, GetWatchNumber.ToString());
                EventManager.inst.Dispatch(GetEventKey_RefreshWatchNumer, null);
            }), false, null);
        }
    }
}
