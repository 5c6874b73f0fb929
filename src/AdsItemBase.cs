/*
 * Tracks one ad type from its config timings, its saved watch count and its saved activation date.
 * RefreshAdsState works out the current phase from the seconds elapsed since activation. Init
 * resumes the matching timer from that result. At runtime the timers chain: Start ends in Show,
 * Active runs into CD, and CD ends in Show. Active and Close also switch the chapter effects for
 * the SpeedUp and ExpUp types on and off, and raise a UI refresh event at every transition.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class AdsItemBase
{
	/// <summary>
	/// 广告类型名称
	/// </summary>
	public string name;
	/// <summary>
	/// 配置文件
	/// </summary>
	private ConfigAds config;
	/// <summary>
	/// 广告类型
	/// </summary>
	public AdsType type;
	/// <summary>
	/// 广告状态
	/// </summary>
	public AdsState state;
	/// <summary>
	/// 运行时间
	/// </summary>
	public double curTime;
	/// <summary>
	/// 激活时间
	/// </summary>
	public DateTime activeDate;
	/// <summary>
	/// 激活到达时间 用于计算最长激活时间 off line计算的时候用
	/// </summary>
	public double maxActiveTime;

	/// <summary>
	/// 观看到达次数
	/// </summary>
	public int watchMaxNumber;
	/// <summary>
	/// 观看次数
	/// </summary>
	public int watchNumber;

	// 激活状态下 状态序列
	public List<AdsState> stateSequence_Active;
	// 未激活状态下 状态序列
	public List<AdsState> stateSequence_NotActive;

	//debug时间记录
	public List<string> timeDic_Debug;
	/// <summary>
	/// 时间字典
	/// </summary>
	private Dictionary<AdsState, double> timeDic;
	/// <summary>
	/// generic timeDic
	/// </summary>
	public Dictionary<AdsState, double> GetTimeDic
	{
		get 
		{ 
			// Returns null and logs an error when SetTimeDic has not yet run; callers index the
			// result directly.
			if(timeDic == null)
			{
				Debug.LogError("timeDic is null !!");
				return null;
			}
			return timeDic; 
		}
	}

	/// <summary>
	/// 奖励值
	/// </summary>
	public string rewardValue;
  /// <summary>
  /// 缓存状态序列
  /// </summary>
  public List<AdsState> cacheStateList;

  /// <summary>
  /// 目标值
  /// </summary>
  public float GetTargetValue
  {
    get
    {
      // Reads through GetConfig, so the first read can trigger the config lookup.
      return GetConfig.targetValue;
    }
  }

  /// <summary>
  /// generic config
  /// </summary>
  public ConfigAds GetConfig
	{
		get
		{
			// The config row is looked up once and then cached; its key is "ads:" followed by the
			// enum's integer value, for example "ads:3" for a type whose value is 3.
			if(config == null)
			{
        config = ConfigAds.Tem(new object[] { string.Format("ads:{0}", (int)type) });
			}
			return config;
		}
	}


  /// <summary>
  /// Restores the saved watch count and activation date for this type, then copies the five
  /// configured durations into the time table. If no watch count is saved, the count stays at 0. A
  /// saved count that fails to parse logs an error and ends construction here. A saved date that
  /// fails to parse is reset to the default DateTime, which the rest of the class reads as never
  /// activated.
  /// </summary>
  public AdsItemBase(AdsType type)
	{
		this.type = type;
		this.name = type.ToString();

		if (SingletonTemplate<DataManager>.inst.GetData(GetLocalDataKey_WatchNumber, out string getValueS) && !int.TryParse(getValueS, out this.watchNumber))
		{
			Debug.LogError($"<{getValueS}>int 转化失败！");
			return;
		}

		if (SingletonTemplate<DataManager>.inst.GetData(GetLocalDataKey_ActiveDate, out string activeDateS) && !DateTime.TryParse(activeDateS, out this.activeDate))
		{
			this.activeDate = new DateTime();
			Debug.LogError($" <{activeDateS}> date time 转化失败！");
		}

		Dictionary<AdsState, double> targetDic = new Dictionary<AdsState, double>();
		targetDic.Add(AdsState.Active, GetConfig.activeTime);
		targetDic.Add(AdsState.CD, GetConfig.cdTime);
		targetDic.Add(AdsState.Show, GetConfig.showTime);
		targetDic.Add(AdsState.Start, GetConfig.startTime);
		targetDic.Add(AdsState.Waiting, GetConfig.waitingTime);
		SetTimeDic(targetDic);
    }

  /// <summary>
  /// 激活到达时间 用于计算最长激活时间 off line计算的时候用
  /// </summary>
  public string GetLocalDataKey_ActiveDate
	{
		get
		{
			return "AdsItemActiveDate" + this.type.ToString();
		}
	}

	/// <summary>
	/// 激活时间
	/// </summary>
	public string GetLocalDataKey_ActiveTime
	{
		get
		{
			return "AdsItemActiveTime" + this.type.ToString();
		}
	}


	/// <summary>
	/// 观看次数
	/// </summary>
	public string GetLocalDataKey_WatchNumber
	{
		get
		{
			// Uses the same prefix as the active-date key but adds a suffix, so the two keys for
			// one type stay distinct.
			return "AdsItemActiveDate" + this.type.ToString() + "WatchNumber";
		}
	}

	/// <summary>
	/// 状态值序列  激活
	/// </summary>
	public virtual List<AdsState> GetStateSequence_Active
	{
		get
		{
			// Built on first read; subclasses can override this getter to supply another order.
			if (stateSequence_Active == null)
			{
				stateSequence_Active = new List<AdsState>()
				{
					AdsState.Active,
					AdsState.CD,
					AdsState.Waiting,
				};
			}

			return stateSequence_Active;
		}
	}


	/// <summary>
	/// 状态值序列  未激活
	/// </summary>
	public virtual List<AdsState> GetStateSequence_NotActive
	{
		get
		{
			if (stateSequence_NotActive == null)
			{
				stateSequence_NotActive = new List<AdsState>()
				{
					AdsState.Show,
					AdsState.Waiting,
				};
			}
			return stateSequence_NotActive;
		}
	}

	
	/// <summary>
	/// 可以观看次数
	/// </summary>
	public int GetWatchNumber
	{
		get
		{
			return watchNumber;
		}
	}

	/// <summary>
	/// 获取剩余激活时间
	/// </summary>
	public double GetSurplusActiveTime
	{
		get
		{
			// A default DateTime marks an item that was never activated, so it has no remaining
			// time.
			if (activeDate == new DateTime()) 
			{ 
				return 0F; 
			}
			else
            {
				TimeSpan dayOff = GameManager.inst.GetCurDateTime - activeDate;
				 // Example: with an active time of 300 s and 120 s since activation the result is
				 // 180; after 300 s it clamps to 0.
				 return Math.Max( GetTimeDic[AdsState.Active] - dayOff.TotalSeconds, 0f);
			}
		}
	}

	/// <summary>
	/// 可以激活返回值
	/// !!! 用于外界桥接，各个自定义类要重写此属性。
	/// </summary>
	public virtual bool IsCanActive
	{
		get
		{
			// Only the Show state allows a new activation, that is, after the start delay or the
			// last cooldown has run out.
			AdsState value = RefreshAdsState(out double seconds);
			bool isReturn = value == AdsState.Show;
			if (!isReturn)
			{
				Debug.Log($" 当前状态：<{value.ToString()}> , 不允许激活广告！");
			}

			return isReturn;
		}
	}

	/// <summary>
	/// 广告事件key 激活时间
	/// </summary>
	public string GetEventKey_ActiveTime
	{
		get
		{
			return "REFRESH_ADS_ACTIVE_TIME" + this.type.ToString(); ;
		}
	}

	/// <summary>
	/// 广告事件key 刷新UI
	/// </summary>
	public string GetEventKey_RefreshUI
	{
		get
		{
			return "REFRESH_ADS_ACTIVE_TIME" + this.type.ToString() + "GetEventKey_RefreshUI";
		}
	}

	/// <summary>
	/// 广告事件key 刷新观看次数
	/// </summary>
	public string GetEventKey_RefreshWatchNumer
	{
		get
		{
			return "REFRESH_ADS_WATCHES_NUMBER" + this.type.ToString();
		}
	}


	public virtual string GetCurRewardIconName
	{
		get { return null; }
	}
	public virtual string GetCurMoneyName
	{
		get { return null; }
	}


	public virtual string GetRewardValue
	{
		get { return this.rewardValue; }
	}



	/// <summary>
	/// Merges into the existing table: negative durations are skipped so the earlier value stays,
	/// and other entries are added or overwrite. timeDic_Debug is then rebuilt from the whole table
	/// as readable "key : value" lines.
	/// </summary>
	public void SetTimeDic(Dictionary<AdsState, double> targetValue)
	{
		if (this.timeDic == null) timeDic = new Dictionary<AdsState, double>();

		foreach (var item in targetValue)
		{
			if (item.Value < 0F) continue;
			if (this.timeDic.ContainsKey(item.Key))
				this.timeDic[item.Key] = item.Value;
			else
				this.timeDic.Add(item.Key, item.Value);
		}

		this.timeDic_Debug = new List<string>();
		foreach (var item in this.timeDic)
		{
			this.timeDic_Debug.Add(string.Format("{0} : {1}", item.Key.ToString(), item.Value));
		}
	}

	/// <summary>
	/// generic Active date
	/// </summary>
	public DateTime GetActiveDate
	{
		get
		{
			// Falls back to the saved string only while the in-memory date is still the default. A
			// parsed value goes straight into activeDate, so later reads skip storage.
			if(activeDate == new DateTime() && SingletonTemplate<DataManager>.inst.GetData(GetLocalDataKey_ActiveDate, out string activeDateS) && !DateTime.TryParse(activeDateS, out activeDate))
			{
				Debug.LogError($" <{activeDateS}> date time 转化失败！");
			}
			return activeDate;
		}
	}


	/// <summary>
	/// 刷新广告状态
	///  
	/// 1. 有数据，激活到达时间存在时。
	///     a.等待有没有到达  
	///         ----到达---
	///     b.激活时间消耗 没有到达cd时间
	///         ----到达---
	///     c.cd时间消耗  
	///         ----到达---
	/// 2. 没有数据，或者激活到达时间为 0 时。
	///     a.等待有没有到达
	/// </summary>
	/// <param name="totalSeconds"> 激活 ｜ 冷却 经过了多长时间 </param>
	/// <returns></returns>
	public virtual AdsState RefreshAdsState(out double totalSeconds)
	{
		totalSeconds = 0F;

		double cacheActiveTime = GetTimeDic[AdsState.Active];
		double cacheCdTime = GetTimeDic[AdsState.CD];

    // Until every guide step is complete the item reports Default. The exception is the SpeedUp
    // item while guide step 6 is triggered, which reports Show. Both cases report the full active
    // time.
    if(SingletonBehaviour<GuideManager>.inst.IsCompleteAllGuide == false)
    {
      if (this.type == AdsType.SpeedUp && SingletonBehaviour<GuideManager>.inst.GetCurIsTrigger == true
        && SingletonBehaviour<GuideManager>.inst.GetCurGuideIndex ==  6)
      {
        totalSeconds = cacheActiveTime;
        return AdsState.Show;
      }

      totalSeconds = cacheActiveTime;
      return AdsState.Default;
    }

    AdsState value = AdsState.Default;
		// For an item never activated, it waits for the configured start delay, measured with
		// Time.time (seconds since the app started), and then becomes Show.
		if (this.GetActiveDate == new DateTime())
		{
			value = AdsState.Start;
			totalSeconds = this.GetTimeDic[AdsState.Start];
			if (Time.time > totalSeconds)
			{
				value = AdsState.Show;
			}
			return value;
		}

		TimeSpan dayOff = GameManager.inst.GetCurDateTime - this.GetActiveDate;
		
		// The phase is found by subtracting each duration in turn from the seconds since
		// activation. With active 300 s and CD 600 s: at 100 s the value is -200, so Active; at
		// 500 s it is 200 and then -400, so CD; at 1000 s it is 700 and then 100, so Show. A
		// negative result is the time left in that phase.
		totalSeconds = dayOff.TotalSeconds - cacheActiveTime;
		if (totalSeconds > 0F)
		{
			totalSeconds -= cacheCdTime;
			if (totalSeconds > 0F)
			{
				value = AdsState.Show;
			}
			else
			{
				value = AdsState.CD;
			}
		}
		else
		{
			value = AdsState.Active;

		}
		return value;
	}



	/// <summary>
	/// 初始化
	/// </summary>
	public virtual void Init()
	{
    // The negative leftover from RefreshAdsState is flipped into the remaining seconds for the
    // resumed timer; in the 500 s example Close gets 400. Default starts no timer.
    var curState = RefreshAdsState(out double surplusActiveTime);
    this.state = curState;
		switch (curState)
		{
			case AdsState.Start:
        this.AdsStart(GetTimeDic[AdsState.Start]);
        break;
      case AdsState.Show:
				SingletonTemplate<EventManager>.inst.Dispatch(this.GetEventKey_RefreshUI);
				break;
			case AdsState.Active:
        this.Active(-surplusActiveTime);
        break;
			case AdsState.CD:
        this.Close(-surplusActiveTime);
        break;
    }
  }

  /// <summary>
  /// 关闭广告
  /// </summary>
  public void OnClose()
  {
    // Starts a full configured cooldown, however much active time is left.
    Close(GetTimeDic[AdsState.CD]);
  }


  /// <summary>
  /// 播放激活动画
  /// </summary>
  /// <param name="activeTime">激活时间，-1：则从配置文件读取</param>
  public virtual void OnActive(double activeTime, Handler callBack)
  {
    // -1 selects the configured active duration.
    if (activeTime == -1F)
    {
      activeTime = GetTimeDic[AdsState.Active];
    }

    // Restarts the activation clock now, so GetSurplusActiveTime below reports about the
    // configured active time.
    activeDate = GameManager.inst.GetCurDateTime;
    // 广告是否具备开启条件
    if (SingletonBehaviour<GuideManager>.inst.IsCompleteAllGuide)
    {
      SingletonTemplate<EventManager>.inst.Dispatch(GetEventKey_ActiveTime, GetSurplusActiveTime);
      SingletonTemplate<EventManager>.inst.Dispatch(GetEventKey_RefreshWatchNumer);
    }

    Active(activeTime);
  }


	/// <summary>
	/// 激活开始
	/// </summary>
	private void AdsStart(double startTime)
	{ 
      // Start, Active and Close all run their countdown under the same event key. Each tick copies
      // the timer value into curTime, and the end handler switches to Show and requests a UI
      // refresh.
      state = AdsState.Start;
      SingletonBehaviour<TimeHelper>.inst.PlayTime(GetEventKey_ActiveTime,
        startTime, new Handler((_null) =>
        {
          state = AdsState.Show;
          SingletonTemplate<EventManager>.inst.Dispatch(this.GetEventKey_RefreshUI);
        }),
        false,
        new Handler((time) =>
      {
        curTime = (double)time;
      }));
	}


	private void Active(double activeTime)
	{
		// 激活消耗时间开始
    state = AdsState.Active;
    // When the active countdown ends, the item moves on to a full configured cooldown.
    SingletonBehaviour<TimeHelper>.inst.PlayTime(GetEventKey_ActiveTime, activeTime, new Handler((_null) =>
    {
      Close(GetTimeDic[AdsState.CD]);
    }),
     false,
   new Handler((time) =>
      {
        curTime = (double)time;
      }));

    // 功能体现
    ChapterControl currentChapter = SingletonBehaviour<ChapterManager>.inst.GetCurChapterControl;
    // Only SpeedUp and ExpUp switch a chapter effect on; other types only run the timer.
    switch (type)
    {
      case AdsType.SpeedUp:
        currentChapter.OnActiveAds_UseDeviceSpeedUp(true);
        break;
      case AdsType.ExpUp:
        currentChapter.OnActiveAds_DoubleExp(true);
        break;
    }

    SingletonTemplate<EventManager>.inst.Dispatch(this.GetEventKey_RefreshUI);
  }



	private void Close(double cdTime)
	{
    state = AdsState.CD;
    SingletonBehaviour<TimeHelper>.inst.PlayTime(GetEventKey_ActiveTime,
      cdTime, new Handler((_nullParam) =>
    {
      state = AdsState.Show;
      SingletonTemplate<EventManager>.inst.Dispatch(this.GetEventKey_RefreshUI);
    }),
      false,
      new Handler((time) =>
      {
        curTime = (double)time;
      }));

		// 结束
		ChapterControl currentChapter = SingletonBehaviour<ChapterManager>.inst.GetCurChapterControl;
		// Switches off the chapter effect that Active turned on for the same two types.
		switch (type)
		{
			case AdsType.SpeedUp:
        currentChapter.OnActiveAds_UseDeviceSpeedUp(false);
        break;
      case AdsType.ExpUp:
        currentChapter.OnActiveAds_DoubleExp(false);
        break;
    }
    SingletonTemplate<EventManager>.inst.Dispatch(this.GetEventKey_RefreshUI);


  }




}
