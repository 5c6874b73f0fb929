/*
 * Holds the state of one rewarded ad play: its type and load result from AuRewardedVideo, the
 * start time, the success callback, a show time and a child type, all set in one call to Init.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;


/// <summary>
/// 广告播放信息（包含广告类型，读取结果，开始时间，回调）
/// </summary>
public class GameAdsInfo
{
    /// <summary>
    /// 广告类型
    /// </summary>
    public AuRewardedVideo.AdsType AdsType;

    /// <summary>
    /// 读取广告结果
    /// </summary>
    public AuRewardedVideo.AdsState stateType;
    
    /// <summary>
    /// 开始播放广告的时间
    /// </summary>
    public DateTime startDateTime;

    /// <summary>
    /// 播放广告成功后的回调
    /// </summary>
    public Handler callBack;

    public float showTime;

    public int adsChildType;

    public void Init(AuRewardedVideo.AdsType adsType, AuRewardedVideo.AdsState stateType, DateTime startDateTime, Handler callBack, float showTime, int adsChildType = 1)
    {
        this.AdsType = adsType;
        this.stateType = stateType;
        this.startDateTime = startDateTime;
        // A null callback leaves any earlier callback in place, so reusing one instance with a
        // null callback keeps the old handler.
        if (callBack != null)
        {
            this.callBack = callBack;
        }
        this.showTime = showTime;
        // adsChildType is 1 when the caller leaves it out.
        this.adsChildType = adsChildType;
    }
}
