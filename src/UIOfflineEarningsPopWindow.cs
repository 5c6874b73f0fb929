/*
 * Offline earnings popup. Open receives a string "earning:time", splits it, and shows the earning
 * and three times it on the two buttons. The back and plain buttons both claim the base earning.
 * The ads button plays a rewarded video and claims the tripled amount when the video completes.
 * Each claim closes the window and dispatches ShowRewardCoinEffect. The "offlineRevenue" tracking
 * step is 0 on opening, 1 on a plain claim, 2 when the ad starts and 3 when it completes, each
 * sent with the offline time.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UI 离线收益窗口调度
/// </summary>
public class UIOfflineEarningsPopWindow : UIBase
{
    /// <summary>
    /// Fetched in Open and used later by both claim paths.
    /// </summary>
    private ChapterControl chapterControl;

    private string commonEarning; // 离线收益基础值 

    private string offlinTime; // 离线时间

    private string adsEarning; // 观看广告收益值
    private UIOfflineEarningsPopWindow_View view;

    public override void Init(Transform transform, UIType uiType)
    {
        this.view = new UIOfflineEarningsPopWindow_View(transform);

        base.Init(transform, uiType);

        // 弹窗Tip信息
        this.view._Text_Title.text = SingletonTemplate<ConfigManager>.inst.GetLanguage("41");
        // 普通领取方法的按钮，可以点击领取
        this.view._Btn_Back.onClick.AddListener(() =>
        {
            CommonGet();
        });

        this.view._Btn_CommonGetCoin.onClick.AddListener(() =>
        {
            CommonGet();
        });

        //广告领取
        this.view._Btn_ADsGetCoin.onClick.AddListener(() =>
        {
            AdsGet();
        });
    }

    /// <summary>
    /// 广告领取
    /// </summary>
    void AdsGet()
    {
        AppsFlyerEventHelper.TrackEvent("video_view");

        AuHelper.MtTack("offlineRevenue", 2, offlinTime);

        AuRewardedVideo.AdsType adsType = AuRewardedVideo.AdsType.OffLineReceive;

        // The callback ignores its argument and claims adsEarning, the value computed in the last
        // Open.
        SingletonTemplate<AuRewardedVideo>.inst.Play(adsType.ToString(), adsType, (_null) => {

            AppsFlyerEventHelper.TrackEvent("get_rewards");

            chapterControl.GetOfflineEarning(ChapterManager.OfflineEarningType.Ads, adsEarning);

            AuHelper.MtTack("offlineRevenue", 3, offlinTime);

            Close();
            //通知显示性	 界面 领取 + x广告
            SingletonTemplate<EventManager>.inst.Dispatch("ShowRewardCoinEffect");

        }, null, null);
    }


    /// <summary>
    /// 普通领取，确定按钮
    /// </summary>
    void CommonGet()
    {
        //100%
        chapterControl.GetOfflineEarning(ChapterManager.OfflineEarningType.Common, commonEarning);

        Close();
        //通知显示性	 界面 领取 
        SingletonTemplate<EventManager>.inst.Dispatch("ShowRewardCoinEffect");

        AuHelper.MtTack("offlineRevenue", 1, offlinTime);
    }

    public override void Open(object commonEarningAndTime)
    {
        // 获取章节控制类。显示相关UI数据
        chapterControl = SingletonBehaviour<ChapterManager>.inst.GetCurChapterControl;
        // Returning before base.Open keeps the window closed when no chapter is current.
        if (chapterControl == null)
        {
            Debug.LogError(" 没有找到当前的场景控制类 !!!");
            return;
        }

        base.Open(commonEarningAndTime);

        // A null argument throws on ToString before the empty check.
        commonEarning = commonEarningAndTime.ToString();
        if (String.IsNullOrEmpty(commonEarning))
        {
            Debug.LogError(" 传入的值为空，不算做正确的离线收益值 !!!");
            return;
        }

        //分割收益和离线时间
        string[] parts = commonEarning.Split(':');
        commonEarning = parts[0];
        offlinTime = parts[1];

        AuHelper.MtTack("offlineRevenue", 0, offlinTime);

        // 初始化 普通领取金额
        string commonEarnStr;
        // Each early return below happens after base.Open, so the window stays open with the texts
        // and adsEarning from the previous opening.
        if (!AuHelper.TryStringToString(commonEarning, out commonEarnStr))
        {
            Debug.LogError(" 收益值转化失败 <" + commonEarning + ">!!!");
            return;
        }

        this.view._Text_CommonGetCoin.text = "+ " + commonEarnStr;

        decimal commonEarningValue = 0;
        // decimal.TryParse uses the current culture and fails past roughly 7.9e28; for "1500" the
        // ads amount becomes "4500", and a value above a third of decimal's maximum makes the
        // multiplication throw OverflowException.
        if (!decimal.TryParse(commonEarning, out commonEarningValue))
        {
            Debug.LogError(" 收益值转化失败 <" + commonEarning + ">!!!");
            return;
        }
        //300%
        adsEarning = (commonEarningValue * 3).ToString();

        string adsEarningStr;
        if (!AuHelper.TryStringToString(adsEarning, out adsEarningStr))
        {
            Debug.LogError(" 收益值转化失败 <" + adsEarning + ">!!!");
            return;
        }

        this.view._Text_ADsGetCoin.text = "+ " + adsEarningStr;

    }

    public override void Close()
    {
        base.Close();
    }
}
