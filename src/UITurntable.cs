/*
 * Drives a spin-wheel panel whose spins are paid for by watching a rewarded video, with a gift-bag
 * progress strip beneath it. Init builds the view, wires the three buttons and caches the
 * watch-count images; Open builds the wheel areas, finds the gift-bag ad item and subscribes to
 * token-pool, active-time and watch-count events before drawing each once; Close removes those
 * listeners and pauses both countdowns. A spin runs OnRunTurntable, then the video callback, then
 * a three-second rotation, then OnEndRunTurntable, which applies the landed area's reward. The
 * isCanRunTurntable flag blocks a new spin from the video's success until the reward is applied.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class UITurntable : UIBase
{
    private UITurntable_View view;
    private AdsItem_GiftBag adsItem;
    private CommonEnum.MT_source_Turntable onClickType;
    private List<Image> watchNumber_ContentList;
    /// <summary>
    /// Keyed by config areaIndex, which also selects the wheel child, so a duplicate areaIndex
    /// makes Dictionary.Add throw and an index past the child count makes GetChild fail.
    /// </summary>
    private Dictionary<int, Item> items;
    private Dictionary<int, Item> GetItems
    {
        get
        {
            if (items == null)
            {
                items = new Dictionary<int, Item>();
                int turntableItemNumber = this.view._Tsfm_Turntable.childCount;
                List<ConfigTurntable> turntableConfigs = ConfigTurntable.Lis(configLanguageKey_prefix);
                for (int i = 0; i < turntableConfigs.Count; i++)
                {
                    var child = this.view._Tsfm_Turntable.GetChild(turntableConfigs[i].areaIndex);
                    items.Add(turntableConfigs[i].areaIndex, new Item(turntableConfigs[i], child));
                }
            }
            return items;
        }
    }

    Sprite hideImag;

    public Sprite GetHideImag {
        get {
            if (!hideImag)
            {
                hideImag = SingletonTemplate<LoadAssetManager>.inst.LoadUISprite("yuandian01");
            }
            return hideImag;
        }
    }
    Sprite showImag;
    public Sprite GetShowImag
    {
        get {
            if (!showImag)
            {
                showImag = SingletonTemplate<LoadAssetManager>.inst.LoadUISprite("yuandian02");
            }
            return showImag;
        }
    }

    private string GetTimeKey_DoubleAds {
        get {
            return "UIturntable_GetTimeKey_DoubleAds";
        }
    }

    public string GetTimeKey_AdsWatchesNumber_CD {
        get {
            return nameof(GetTimeKey_AdsWatchesNumber_CD);
        }
    }

    int randomAreaIndexMax;

    //转盘动画部分
    const string animName_GetDiamond = "het";
    const string animName_Idle = "idle";


    const string configLanguageKey_prefix = "turntable";
    const float runTurntableDuration = 3f;

    const int giftBagAdsMaxCount = 5;

    const string tokenPoolEventKey = "REFRESH_DATA_PLAYER_TOKEN_POOL";

    /// <summary>
    /// Sum of all area weights, cached after the first read; zero counts as not yet computed, so an
    /// all-zero table is summed again on every read. Example: weights 10, 30 and 60 give 100.
    /// </summary>
    public int GetRandomAreaIndexMax {
        get {
            if (this.randomAreaIndexMax == 0)
            {
                foreach (var item in GetItems)
                {
                    this.randomAreaIndexMax += item.Value.GetRandomConfigValue;
                }
            }
            return randomAreaIndexMax;
        }
    }

    bool isCanRunTurntable;

    public override void Open(object onClickType)
    {
        this.onClickType = (CommonEnum.MT_source_Turntable)onClickType;
        // Reading the property builds the area items before base.Open runs.
        var _ = this.GetItems;

        base.Open(onClickType);

        isCanRunTurntable = true;

        //获取广告管理->大礼包广告
        AdsItemBase adsItemBase;
        // Without the gift-bag ad item no listener is added and the initial refreshes are skipped,
        // so adsItem is left as it was.
        if (!SingletonBehaviour<AdsManager>.inst.GetAdsControlItem(AdsType.GiftBag, out adsItemBase))
            return;
        this.adsItem = adsItemBase as AdsItem_GiftBag;
        // The text is written only when it differs from the item's target value.
        if (view._Text_GiftBagContent.text != adsItem.GetTargetValue.ToString())
        {
            view._Text_GiftBagContent.text = adsItem.GetTargetValue.ToString();
        }

        //监听库存
        SingletonTemplate<EventManager>.inst.AddListener(tokenPoolEventKey, RefreshTokenPool);
        //监听激活时间
        SingletonTemplate<EventManager>.inst.AddListener(adsItem.GetEventKey_ActiveTime, RefreshActiveTime);
        //监听广告次数
        SingletonTemplate<EventManager>.inst.AddListener(adsItem.GetEventKey_RefreshWatchNumer, RefreshAdsWatchesNumber);
        //刷新ui
        RefreshTokenPool(SingletonBehaviour<ChapterManager>.inst.GetTokenPoolValue);
        RefreshActiveTime(adsItem.GetSurplusActiveTime);
        RefreshAdsWatchesNumber(null);
    }

    public override void Close()
    {
        //关监听
        SingletonTemplate<EventManager>.inst.RemoveListener(tokenPoolEventKey, RefreshTokenPool);
        if (adsItem != null)
        {
            SingletonTemplate<EventManager>.inst.RemoveListener(adsItem.GetEventKey_ActiveTime, RefreshActiveTime);
            SingletonTemplate<EventManager>.inst.RemoveListener(adsItem.GetEventKey_RefreshWatchNumer, RefreshAdsWatchesNumber);
        }
        // Pausing the named countdowns stops their tick callbacks from writing to the panel while
        // it is closed.
        SingletonBehaviour<TimeHelper>.inst.PauseTime(GetTimeKey_AdsWatchesNumber_CD);
        SingletonBehaviour<TimeHelper>.inst.PauseTime(GetTimeKey_DoubleAds);

        base.Close();
    }

    public override void Init(Transform transform, UIType uiType)
    {
        // The view is built before base.Init, and the wiring below relies on its fields.
        this.view = new UITurntable_View(transform);
        base.Init(transform, uiType);
        view._Btn_Back.onClick.AddListener(Close);
        view._Btn_WatchAds.onClick.AddListener(OnRunTurntable);
        view._Btn_GetGiftBag.onClick.AddListener(GetReward_WatchAdsMaxNumber);

        view._Text_Content_Item1.text = SingletonTemplate<ConfigManager>.inst.GetLanguage("44");
        // Language entry 45 is formatted with giftBagAdsMaxCount, so it shows 5.
        view._Text_Content_Item2.text = string.Format(SingletonTemplate<ConfigManager>.inst.GetLanguage("45"), giftBagAdsMaxCount);
        view._Text_NotWatchAds.text = SingletonTemplate<ConfigManager>.inst.GetLanguage("46");
        view._Text_GetGiftBag.text = SingletonTemplate<ConfigManager>.inst.GetLanguage("47");
        view._Text_CommonGetCoin.text = SingletonTemplate<ConfigManager>.inst.GetLanguage("48");
        // Child images are kept in hierarchy order, and OnRefreshAdsWatchesNumber indexes them
        // from 0 up to watchMaxNumber, so the content needs at least that many children.
        watchNumber_ContentList = new List<Image>();
        int content_childCount = this.view._Tsfm_WatchNumber_Content.childCount;
        for (int i = 0; i < content_childCount; i++)
        {
            Image item = view._Tsfm_WatchNumber_Content.GetChild(i).GetComponent<Image>();
            watchNumber_ContentList.Add(item);
        }
    }

    /// <summary>
    /// Claims the gift-bag reward and starts the pool particle effect unless it is already playing.
    /// </summary>
    private void GetReward_WatchAdsMaxNumber()
    {
        adsItem?.GetReward_WatchNumber();
        if (!this.view._ParticleSystem_GetDiamond_Pool.isPlaying)
        {
            this.view._ParticleSystem_GetDiamond_Pool.Play();
        }
    }

    private void OnRunTurntable()
    {
        // While false, a spin is in progress and the button only shows tip 50. If the video never
        // reports success, the flag stays true.
        if (isCanRunTurntable)
        {
            AppsFlyerEventHelper.TrackEvent("video_view");
            SingletonTemplate<AuRewardedVideo>.inst.Play(AuRewardedVideo.AdsType.TurntableAmassToken.ToString(), AuRewardedVideo.AdsType.TurntableAmassToken,
            (param) =>
            {
                //广告观看成功直接不可转动
                isCanRunTurntable = false;
                // Area 7 is used whenever ChapterManager's IsEnforcementGetTokenPool is true; only
                // otherwise is the area drawn by weight.
                int endIndex = 7;
                //兼容监督者玩家，在没进入拿奖池之前都为拿奖池奖励领取
                if (!SingletonBehaviour<ChapterManager>.inst.IsEnforcementGetTokenPool)
                {
                    endIndex = Get_TurntableRandomReward();
                }
                //获取对应状态的转盘数据
                Item item = GetItems[endIndex];
                // Areas sit 45 degrees apart, and five full turns are added on top. Example: area
                // 3 gives -135 + 1800 = 1665 degrees of z rotation.
                Vector3 endUpValues = item.GetEndValues + Vector3.forward * 360f * 5;
                // WorldAxisAdd adds to the current rotation, so the wheel is reset to identity
                // first. Without the reset, the previous spin's angle would offset the landing
                // area.
                view._Tsfm_Turntable.rotation = default;
                view._Tsfm_Turntable.DORotate(endUpValues, runTurntableDuration, RotateMode.WorldAxisAdd).onComplete = () =>
                {
                    //表现
                    OnEndRunTurntable(item);
                };
            }, null, null);
        }
        else
            SingletonBehaviour<UIManager>.inst.OnOpen(UIType.UITip, UILayer.Top, SingletonTemplate<ConfigManager>.inst.GetLanguage("50"));
    }

    /// <summary>
    /// Applies the landed area's reward, plays the item effect for the diamond and pool areas, and
    /// starts the diamond-box animation. It then reopens spinning and counts one more ad watch,
    /// which raises the watch-count refresh through the ad item.
    /// </summary>
    void OnEndRunTurntable(Item item)
    {
        AppsFlyerEventHelper.TrackEvent("get_rewards");
        // The returned amount is not used here.
        item.OnClick(onClickType, out bool isShowGetEffect);
        if(isShowGetEffect && !view._ParticleSystem_GetDiamond_Item.isPlaying)
        {
            view._ParticleSystem_GetDiamond_Item.Play();
        }
        view._Anim_DiamondBox.onComplete = (_null) =>
        {
        };
        // Re-dispatching the pool value on every animation update keeps the jackpot text in step
        // while the box animates.
        view._Anim_DiamondBox.onUpdate = (_null) =>
        {
            SingletonTemplate<EventManager>.inst.Dispatch(tokenPoolEventKey, SingletonBehaviour<ChapterManager>.inst.GetTokenPoolValue);
        };

        view._Anim_DiamondBox.SetTrigger(animName_GetDiamond);

        isCanRunTurntable = true;

        adsItem?.OnAddNumber_WatchNumber();
    }

    /// <summary>
    /// 当前拿奖状态 -> 获取转盘随机区域
    /// </summary>
    /// <returns></returns>
    private int Get_TurntableRandomReward()
    {
        // Random.Range with ints excludes the upper bound, so randomIndex lies in 0 to sum minus
        // 1. The loop walks cumulative weights in enumeration order. Example: weights 10, 30 and
        // 60 on areas 0, 1 and 2 with randomIndex 25: 25 < 10 fails, then 25 < 40 succeeds, so
        // area 1 is returned.
        int randomIndex = UnityEngine.Random.Range(0, GetRandomAreaIndexMax);
        int randomValue = 0;
        foreach (var item in GetItems)
        {
            randomValue += item.Value.GetRandomConfigValue;
            if (randomIndex < randomValue)
            {
                return item.Value.GetAreaIndex;
            }
        }
        // Reached only when the total weight is zero, because Range(0, 0) returns 0 and 0 < 0
        // never holds.
        return 0;
    }

    /// <summary>
    /// ui每秒进行调用刷新
    /// </summary>
    /// <param name="_activeTime">剩余激活时间</param>
    private void RefreshActiveTime(object _activeTime)
    {

        // Unboxing needs the payload to be a boxed double; a boxed int or float throws
        // InvalidCastException.
        double curTime = (double)_activeTime;
        if(curTime > 0)
        {
            // A positive time starts the named countdown, which keeps redrawing through the
            // handler, while the call below draws the current value at once.
            SingletonBehaviour<TimeHelper>.inst.PlayTime(GetTimeKey_DoubleAds, curTime, null, false, new Handler(
                (timeValue) =>
                {
                OnRefreshGiftBagActiveTime((double)timeValue);
            }));
        }
        OnRefreshGiftBagActiveTime(curTime);
    }


    public UITurntable()
    {
    }


    private void OnRefreshGiftBagActiveTime(double curTime)
    {
        if (curTime > 0)
        {
            // The bar shows the remaining share of the maximum. Example: 900 remaining of 1800
            // gives a fill of 0.5.
            double fillRatio = curTime / adsItem.maxActiveTime;
            view._Img_Bar.fillAmount = (float)fillRatio;
            AuHelper.TryTimeDoubleToString_Common(curTime, out string timeString);
            view._Text_Time.text = timeString;
        }
        else
        {
            view._Img_Bar.fillAmount = 0;
            // Zero or negative time shows language entry 49 formatted with 0 and 0.
            view._Text_Time.text = string.Format(SingletonTemplate<ConfigManager>.inst.GetLanguage("49"), 0,0);
        }
    }

    private void RefreshAdsWatchesNumber(object _null)
    {
        // Same pattern as RefreshActiveTime: a positive cooldown starts a ticking countdown, and
        // the current value is drawn immediately either way.
        double cdTime = adsItem.GetSurplusCDTime;
        if (cdTime > 0)
        {
            SingletonBehaviour<TimeHelper>.inst.PlayTime(GetTimeKey_AdsWatchesNumber_CD, cdTime, null, false, new Handler(
                (time) =>
                {
                    OnRefreshAdsWatchesNumber(time);
                }));
        }
        OnRefreshAdsWatchesNumber(cdTime);
    }

    /// <summary>
    /// Chooses one of three bottom panels: 3 while the cooldown runs, 2 when the watch reward can
    /// be claimed, else 1 with progress dots.
    /// </summary>
    private void OnRefreshAdsWatchesNumber(object cdTimeParam)
    {
        double cdTime = (double)cdTimeParam;
        int state = 1;
        if (cdTime > 0)
        {
            // Adding the seconds to DateTime's zero value splits them into clock fields. Example:
            // 5430 s gives Hour 1 and Minute 30; Hour wraps past 24 hours.
            DateTime dateTime =
                new DateTime().AddSeconds(cdTime);
            view._Text_NotWatchAds.text = SingletonTemplate<ConfigManager>.inst.GetLanguage("46");
            view._Text_WatchAdsNumberCdDate.text = string.Format(SingletonTemplate<ConfigManager>.inst.GetLanguage("49"), dateTime.Hour, dateTime.Minute);
            state = 3;
        }
        else if (adsItem.IsCanGetReward_WatchNumber)
        {
            state = 2;
        }
        else
        {
            state = 1;
            // The modulo restarts the dots each cycle. Example: 7 watches with a maximum of 5
            // lights 2 dots.
            int starNumber = adsItem.GetWatchNumber % adsItem.watchMaxNumber;
            for (int i = 0; i < adsItem.watchMaxNumber; i++)
            {
                if (i + 1 > starNumber)
                {
                    if (this.watchNumber_ContentList[i].sprite != this.GetHideImag)
                    {
                        this.watchNumber_ContentList[i].sprite = this.GetHideImag;
                    }
                }
                else
                {
                    if (this.watchNumber_ContentList[i].sprite != this.GetShowImag)
                    {
                        watchNumber_ContentList[i].sprite = this.GetShowImag;
                    }
                }
            }
        }

        // Each panel is toggled only when its active state differs from the chosen state.
        if(this.view._Tsfm_DownType_WatchAds.gameObject.activeSelf != (state == 1))
            this.view._Tsfm_DownType_WatchAds.gameObject.SetActive(state == 1);
        if(this.view._Tsfm_DownType_Get.gameObject.activeSelf != (state == 2))
            this.view._Tsfm_DownType_Get.gameObject.SetActive(state == 2);
        if(this.view._Tsfm_DownType_CD.gameObject.activeSelf != (state == 3))
            this.view._Tsfm_DownType_CD.gameObject.SetActive(state == 3);
    }

    private void RefreshTokenPool(object tokenPoolValue)
    {
        double value = (double)tokenPoolValue;
        // If formatting fails, an error is logged and the old jackpot text stays.
        if (!AuHelper.TryStringToString(value.ToString(), out string tokenPoolText))
        {
            Debug.LogError(string.Format("<{0}> 转化失败！", value));
            return;
        }
        view._Text_JackpotValue.text = tokenPoolText;
        // Rebuilding the pool layout at once sizes the container to the new text.
        AuHelper.ForceRebuildLayoutImmediate(view._Tsfm_TokenPool);
    }

    enum AreaType
    {
        Default,
        OutputUp,
        ImmediateGet,
        GetPool,
    }
    #region  转盘 item
    /// <summary>
    /// One wheel area: it holds its config row and child transform, fills in its label and icon,
    /// and applies its reward when landed on.
    /// </summary>
    class Item
    {
        Transform transform;
        ConfigTurntable config;
        public AreaType type;
        Text textName;
        Image icon;

        /// <summary>
        /// Weight used by the random draw; the float config value is truncated, so 2.9 counts as 2.
        /// </summary>
        public int GetRandomConfigValue {
            get {
                return (int)config.probabilityValue; 
            }
        }

        int index;
        int immediateGetValue;

        string GetAreaConfigNames
        {
            get
            {
                return string.Format(SingletonTemplate<ConfigManager>.inst.GetLanguage(config.languageKey), config.targetValue);
            }
        }

        Vector3 endValues;
        public Vector3 GetEndValues {
            get {
                return endValues;
            }
        }

        public float GetTargetValue {
            get {
                return config.targetValue;
            }
        }

        public int GetAreaIndex {
            get {
                return config.areaIndex;
            }
        }

        public Item(ConfigTurntable config, Transform transform)
        {
            this.transform = transform;
            this.config = config;
            // Enum.TryParse here is case-sensitive. On failure, endValues stays zero and no label
            // or icon is set.
            if (!Enum.TryParse(config.areaType, out type))
            {
                Debug.LogError("<" + config.areaType + "> 转化 Enum 类型失败！！");
                return;
            }
            // Each index steps 45 degrees clockwise. Example: index 2 gives -90.
            float areaRotate = config.areaIndex * -45;
            endValues = new Vector3(0, 0, areaRotate);

            textName = transform.Find("Text").GetComponent<Text>();
            if (!textName)
            {
                Debug.LogError("<" + type + ">没有找到转盘下的text");
                return;
            }
            textName.text = GetAreaConfigNames;
            icon = transform.Find("ImageIcon")?.GetComponent<Image>();
            if(icon)
            {
                string path = null;
                switch (type)
                {
                    case AreaType.OutputUp:
                        path = "icon_time";
                        break;
                    case AreaType.ImmediateGet:
                        path = "icon_zuanshi";
                        break;
                    case AreaType.GetPool:
                        path = "sanjiaoxing";
                        break;
                    case AreaType.Default:
                        break;
                }
                icon.sprite = SingletonTemplate<LoadAssetManager>.inst.LoadUISprite(path);
                icon.SetNativeSize();
            }

        }

        /// <summary>
        /// The spin total is raised first, so the tracking event reports a count that includes this
        /// spin.
        /// </summary>
        public int OnClick(CommonEnum.MT_source_Turntable mt_source_Turntable, out bool isShowGetEffect)
        {
            isShowGetEffect = false;
            int addGetDiamond = 0; ;
            int reward = 0;
            float tokenPoolValue = 0;
            SingletonBehaviour<ChapterManager>.inst.AddTurntableTotalNumber();
            CommonEnum.MT_GetRewardType_Turntable rewardType = CommonEnum.MT_GetRewardType_Turntable.OutputUp;
            switch (type)
            {
                case AreaType.OutputUp:
                    // Activates the gift-bag ad item for targetValue times 60. Example: 30 becomes
                    // 1800.
                    this.OnAddDoubleOutput();
                    rewardType = CommonEnum.MT_GetRewardType_Turntable.OutputUp;
                    tokenPoolValue = this.config.targetValue;
                    break;
                case AreaType.ImmediateGet:
                    rewardType = CommonEnum.MT_GetRewardType_Turntable.ImmediateGet;
                    AddToken((int)config.targetValue);
                    addGetDiamond = (int)config.targetValue;
                    reward = addGetDiamond;
                    isShowGetEffect = true;
                    break;
                case AreaType.GetPool:
                    //获取钻石奖池
                    rewardType = CommonEnum.MT_GetRewardType_Turntable.GetPool;
                    // The pool value is read before GetReward claims it, so the tracked reward is
                    // the amount claimed.
                    reward = (int)SingletonBehaviour<ChapterManager>.inst.GetTokenPoolValue;
                    GetReward();
                    isShowGetEffect = true;
                    break;
                case AreaType.Default:
                    break;
            }
            AuHelper.MtTack("spinResult", SingletonBehaviour<ChapterManager>.inst.GetTurntableTotalNumber,
                (int)mt_source_Turntable, (int)rewardType, reward, tokenPoolValue);

            // Every landing, including a pool claim, then adds accumulateValue to the pool. The
            // return value is any immediate diamonds plus that amount.
            AddPool((int)config.accumulateValue);
            return addGetDiamond + (int)config.accumulateValue;
        }
        void OnAddDoubleOutput()
        {
            AdsItemBase adsItemBase;
            if (!SingletonBehaviour<AdsManager>.inst.GetAdsControlItem(AdsType.GiftBag, out adsItemBase))
                return;
            if (adsItemBase != null)
                //转盘时间
                adsItemBase.OnActive(GetTargetValue * 60, null);
        }
        void GetReward()
        {
            SingletonBehaviour<ChapterManager>.inst.GetRewardTokenPool();
        }
        void AddPool(int value)
        {
            SingletonBehaviour<ChapterManager>.inst.AddTokenPool(value);
        }
        void AddToken(int value)
        {
            SingletonBehaviour<ChapterManager>.inst.AddToken(value.ToString(), CommonEnum.MT_source_GetDiamond.Turntable, null);
        }
    }
    #endregion
}
