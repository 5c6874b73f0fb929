/*
 * Wraps the WJUtils rewarded-video calls. Play records the ad type and, when a video is ready,
 * stores the three callbacks and starts it. Otherwise it tracks a failure and shows a tip. Init
 * must subscribe the handlers first. The handlers then fire the stored callbacks, send analytics
 * and count each unlocked view in saved storage.
 */
using UnityEngine;
using UnityEngine.Networking;

public class AuRewardedVideo : SingletonTemplate<AuRewardedVideo>
{
	// 枚举状态 
	public enum AdsState { 
		Default = 0,
		AdsIn,
		AdsCd,
		AdsIdle,
	}

	public enum AdsType
	{
		Default = 0,
		DirectGetCoin,
		DirectGetToken,
		SpeedUp,
		ExpUp,
		TurntableAmassToken,     //转盘累加宝石
		TurntableExpUp,
		TurntableWatchNumber,         //增加转盘观看次数
		LevelUp,
		OffLineReceive,         //离线奖励
		Extend,                     // 浮动广告
	}




  public enum AdsFomState
  {
    Default = 0,
    Play,     // 广告播放
    Complete, // 完成
    Defeated,    // 失败
    Click,
  }

  Handler callBackComplete;
  Handler callBackVideoStart;
  Handler callBackVideoClose;
  public static string NowGetFreeLockKey;
  public AdsType curAdsType;

  /// <summary>
  /// 统计观看次数
  /// </summary>
  int WatchAdsTotalNumber;
  public int GetWatchAdsTotalNumber
  {
    get
    {
      // Reloaded from storage while the in-memory count is 0; a missing or unparsable value reads
      // as 0.
      if (WatchAdsTotalNumber == 0)
      {
        if (!SingletonTemplate<DataManager>.inst.GetData("WatchAdsTotalNumber", out string getValueS))
        {
          return 0;
        }

        if (!int.TryParse(getValueS, out WatchAdsTotalNumber))
        {
          Debug.LogError($" <{getValueS}>  int 转换失败");
          return 0;
        }
      }

      return WatchAdsTotalNumber;
    }
  }

  public void AddWatchAdsTotalNumber()
  {
    // Increments, saves, then tells the red-dot UI that achievements may have changed.
    WatchAdsTotalNumber = GetWatchAdsTotalNumber + 1;
    SingletonTemplate<DataManager>.inst.SaveData("WatchAdsTotalNumber", GetWatchAdsTotalNumber.ToString());
    SingletonTemplate<EventManager>.inst.Dispatch("Flush_Red_Dot_UI", CommonEnum.RedDotSystemType.Achievement);
  }

  public void Init()
  {
    InitAds();
  }

  private void InitAds()
  {
    WJUtils.OnGetFreeRewardVideoStart += OnGetFreeRewardVideoStart;
    WJUtils.OnGetFreeRewardVideoClose += OnGetFreeRewardVideoClose;
    WJUtils.onAdsClick += OnAdsClick;
  }

  /// <summary>
  /// 播放广告
  /// </summary>
  /// <param name="getFreeLockKey"></param>
  /// <param name="_adsType"></param>
  /// <param name="callBackComplete"></param>
  /// <returns></returns>
  public bool Play(string getFreeLockKey, AdsType _adsType, Handler callBackComplete = null, Handler callBackVideoStart = null, Handler callBackVideoClose = null)
  {
    // The type is recorded before the ready check so failure tracking also carries it. Callbacks
    // are replaced only when the video starts.
    curAdsType = _adsType;
    if (WJUtils.IsGetFreeRewardVideoReady(false, getFreeLockKey))
    {
      this.callBackComplete = callBackComplete;
      this.callBackVideoStart = callBackVideoStart;
      this.callBackVideoClose = callBackVideoClose;
      WJUtils.PlayGetFreeRewardVideo(getFreeLockKey, true);
      return true;
    }
    else
    {
      // Without a network it shows tip "61"; otherwise the video is not ready and it shows tip
      // "62".
      if (Application.internetReachability == NetworkReachability.NotReachable)
      {
        RenveVanHelper.inst.TrackADS((int)AdsFomState.Defeated
        , (int)curAdsType, RenveVanHelper.ADS_FAILED.NetworkNotReachable);
        SingletonBehaviour<UIManager>.inst.OnOpen(UIType.UITip, UILayer.Top, SingletonTemplate<ConfigManager>.inst.GetLanguage("61"));
        return false;
      }
      else
      {
        RenveVanHelper.inst.TrackADS((int)AdsFomState.Defeated
        , (int)curAdsType, RenveVanHelper.ADS_FAILED.NotReady);

        SingletonBehaviour<UIManager>.inst.OnOpen(UIType.UITip, UILayer.Top, SingletonTemplate<ConfigManager>.inst.GetLanguage("62"));
        return false;
      }
    }
  }
  #region 事件回调

  private void OnGetFreeRewardVideoStart(string getFreeLockKey, int rewarded)
  {
    if (callBackVideoStart != null)
    {
      callBackVideoStart(null);
    }
    NowGetFreeLockKey = getFreeLockKey;
    RenveVanHelper.inst.TrackADS((int)AdsFomState.Play
      , (int)curAdsType, RenveVanHelper.ADS_FAILED.None);
  }

  private void OnGetFreeRewardVideoClose(string getFreeLockKey, int rewarded)
  {
    // A view counts only when WJUtils reports the key unlocked; a close before that is tracked as
    // a user cancel.
    if (WJUtils.IsGetFreeUnlocked(getFreeLockKey))
    {
      RenveVanHelper.inst.TrackADS((int)AdsFomState.Complete
        , (int)curAdsType, RenveVanHelper.ADS_FAILED.None);

      if (callBackComplete != null)
      {
        callBackComplete(null);
      }
      AddWatchAdsTotalNumber();
    }
    else
    {
      RenveVanHelper.inst.TrackADS((int)AdsFomState.Defeated
        , (int)curAdsType, RenveVanHelper.ADS_FAILED.UserCancel);
    }
    // Runs after both outcomes.
    if (callBackVideoClose != null)
    {
      callBackVideoClose(null);
    }
  }

  private void OnAdsClick(int action)
  {
    // Action 1 and action 3 send click events, and action 2 sends nothing.
    if (action == 1)
    {      //adsDefeated
      RenveVanHelper.inst.TrackADS((int)AdsFomState.Click
        , 1, RenveVanHelper.ADS_FAILED.None);

    }
    else if (action == 2)
    {    //adsComplete
    }
    else if (action == 3)
    {    //adsPlay
      RenveVanHelper.inst.TrackADS((int)AdsFomState.Click
        , (int)curAdsType, RenveVanHelper.ADS_FAILED.None);
    }
  }

  #endregion
}
