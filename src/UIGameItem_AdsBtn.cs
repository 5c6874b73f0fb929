/*
 * Controls one top-right ad button: it ties a button to the ads item AdsManager holds for its
 * AdsType, opens the ad tips popup on click, and on confirmation either plays a rewarded video or
 * grants the reward directly. Its visibility follows the item's RefreshAdsState and is recomputed
 * by FlushUI whenever the item's refresh event fires or the owning HUD opens.
 */
using UnityEngine;
using UnityEngine.UI;
using CommonEnum;

public class UIGameItem_AdsBtn
{
    private AdsType type;

    private AdsItemBase adsItemBase;

    private Transform transform;
    private Button button;

    private GameObject effectObj;
    /// <summary>
    /// The ImgBtnBg_mask child is optional and effectObj stays null without it; FlushUI is
    /// subscribed to the ads item's refresh event.
    /// </summary>
    public UIGameItem_AdsBtn(AdsType type, Transform transform)
    {
        this.type = type;
        this.transform = transform;
        if (transform.Find("ImgBtnBg_mask"))
        {
            effectObj = transform.Find("ImgBtnBg_mask").gameObject;
        }
        button = transform.GetComponent<Button>();
        button.onClick.AddListener(OnClick);
        if (!SingletonBehaviour<AdsManager>.inst.GetAdsControlItem(type, out adsItemBase))
        {
            Debug.LogError($" <{type.ToString()}> 没有找到这个广告类！");
        }

        SingletonTemplate<EventManager>.inst.AddListener(adsItemBase.GetEventKey_RefreshUI, FlushUI);
    }

    /// <summary>
    /// Hands the success and close callbacks to the tips popup together with the item's icon, money
    /// name, active duration and formatted reward value.
    /// </summary>
    void OnClick()
    {
        string textTime = adsItemBase.GetTimeDic[AdsState.Active].ToString();
        SingletonBehaviour<UIManager>.inst.OnOpen(UIType.UIAdsTips, UILayer.Centre, new UIAdsTipsInfo(type,
            new Handler(CallBackSucceedBtn), new Handler(CallBackCloseBtn), 
            adsItemBase.GetCurRewardIconName, 
            adsItemBase.GetCurMoneyName, textTime,
            AuHelper.TryStringToString(adsItemBase.GetRewardValue)));
    }

    /// <summary>
    /// Maps this button's type to the video ad type; DirectGetCoinOrToken depends on the money the
    /// item currently offers, and every unmapped case falls back to Default.
    /// </summary>
    AuRewardedVideo.AdsType GetVideoAdsType
    {
        get
        {

            switch (type)
            {
                case AdsType.DirectGetCoinOrToken:
                    AdsItem_DirectGetCoinOrToken adsItem_Direct = adsItemBase as AdsItem_DirectGetCoinOrToken;
                    if (adsItem_Direct?.GetCurMoneyType == MoneyType.Coin)
                    {
                        return AuRewardedVideo.AdsType.DirectGetCoin;
                    }
                    else if (adsItem_Direct?.GetCurMoneyType == MoneyType.Token)
                    {
                        return AuRewardedVideo.AdsType.DirectGetToken;
                    }
                    return AuRewardedVideo.AdsType.Default;
                case AdsType.SpeedUp:
                    return AuRewardedVideo.AdsType.SpeedUp;
                case AdsType.ExpUp:
                    return AuRewardedVideo.AdsType.ExpUp;
                case AdsType.GiftBag:
                    break;
                case AdsType.LeftFree:
                    break;
                case AdsType.DirectGetDiamond:
                    break;
                default:
                    break;
            }
            return AuRewardedVideo.AdsType.Default;
        }
    }

    /// <summary>
    /// Receives whether all guides are complete. If so, a rewarded video plays and the reward comes
    /// from its completion callback; if not, the reward is granted at once and the tips popup
    /// closes without a video.
    /// </summary>
    void CallBackSucceedBtn(object _IsCompleteAllGuide)
    {
        AppsFlyerEventHelper.TrackEvent("video_view");

        bool isCompleteAllGuide = (bool)_IsCompleteAllGuide;
        AuRewardedVideo.AdsType adsType = GetVideoAdsType;

        if (isCompleteAllGuide)
        {
            SingletonTemplate<AuRewardedVideo>.inst.Play(
                adsType.ToString(), adsType,
                new Handler(CallBackVideoComplete),
                new Handler(CallBackVideoStart),
                new Handler(CallBackVideoClose));
        }
        else
        {
            CallBackVideoComplete(null);
            SingletonBehaviour<UIManager>.inst.OnClose(UIType.UIAdsTips);
        }
    }

    void CallBackVideoClose(object _null)
    {
        SingletonBehaviour<UIManager>.inst.OnClose(UIType.UIAdsTips);
    }
    void CallBackVideoStart(object _null)
    {

    }

    /// <summary>
    /// Shared by both paths of CallBackSucceedBtn.
    /// </summary>
    void CallBackVideoComplete(object _null)
    {
        adsItemBase.OnActive(-1, null);

        AppsFlyerEventHelper.TrackEvent("get_rewards");
    }


    /// <summary>
    /// Closes the ads item and hides this button until a later FlushUI shows it again.
    /// </summary>
    void CallBackCloseBtn(object _null)
    {
        adsItemBase.OnClose();

        //刷新图标
        if (transform.gameObject.activeSelf)
        {
            transform.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The default parameter lets this serve as an event callback and be called directly. The
    /// button and its optional mask follow whether the item's state is Show, and a showing SpeedUp
    /// button also dispatches Active_Guide.
    /// </summary>
    public void FlushUI(object paramNull = null)
    {
        double outTime;
        bool isCanShow = adsItemBase.RefreshAdsState(out outTime) == AdsState.Show;
        if (transform.gameObject.activeSelf != isCanShow)
            transform.gameObject.SetActive(isCanShow);

        // When effectObj is null the comparison is true, but the conditional call does nothing.
        if (effectObj?.activeSelf != isCanShow)
            effectObj?.SetActive(isCanShow);

        if (isCanShow && type == AdsType.SpeedUp)
        {
            SingletonTemplate<EventManager>.inst.Dispatch("Active_Guide", null);
        }
    }
}
