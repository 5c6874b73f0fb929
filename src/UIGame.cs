/*
 * Drives the main in-game HUD: it wires the top and bottom buttons to popups, shows the player's
 * coin, token, level and experience bar, and runs the double-experience countdown and the ad
 * buttons. Init builds the UIGame_View lookup and attaches click handlers once. Open reads the
 * current values from the chapter manager, subscribes handlers to event-manager events and
 * refreshes the ad buttons, and Close removes those same subscriptions. The handlers take an
 * object parameter, the shape the event manager's listeners use, and cast it themselves. Child
 * item lists are created lazily on first access and then reused.
 */
using UnityEngine;
using UnityEngine.UI;
using CommonEnum;
using System.Collections.Generic;

public class UIGame : UIBase
{
    #region _GameData

    /// <summary>
    /// Built in Init; every refresh method and lazy getter reads its fields, so none of them may
    /// run before Init.
    /// </summary>
    private UIGame_View view;
    /// <summary>
    /// Written by RefreshDataPlayerLevel and read by the level-up button: true opens the level-up
    /// popup, false shows a tip instead.
    /// </summary>
    bool isCanLevelUp = false;

    /// <summary>
    /// Set once the current level equals the chapter's maximum; it picks which tip text the
    /// level-up button shows.
    /// </summary>
    bool isLevelMax = false;

    private List<UIGameTopObjComponent> uiGameTopObjComponents;
    /// <summary>
    /// On first access adds a UIGameTopObjComponent to the left and middle top containers; later
    /// calls reuse those two components instead of adding more.
    /// </summary>
    private List<UIGameTopObjComponent> GetUIGameTopObjComponents
    {
        get
        {
            if (uiGameTopObjComponents == null)
            {
                uiGameTopObjComponents = new List<UIGameTopObjComponent>()
                {
                    view._GO_TopContainerLeft.AddComponent<UIGameTopObjComponent>(),
                    view._GO_TopContainerMiddle.AddComponent<UIGameTopObjComponent>()
                };
            }
            return uiGameTopObjComponents;
        }
    }
    bool isTopObjOnActive = false;
    /// <summary>
    /// Handler for Set_UI_Game_Top_Obj_Hierarchy. It acts only when the requested state differs
    /// from the last one, so a repeated value does nothing, and because the flag starts false an
    /// initial false request is ignored too. When it acts, it passes the state to both top
    /// components and shows the top-left button only while they are inactive.
    /// </summary>
    void SetTopObjHierarchy(object isActive)
    {
        bool _isActive = (bool)isActive;
        if (isTopObjOnActive != _isActive)
            isTopObjOnActive = _isActive;
        else
            return;

        for (int i = 0; i < GetUIGameTopObjComponents.Count; i++)
        {
            GetUIGameTopObjComponents[i].OnActive(_isActive);
        }
        if (view._Btn_TopLeftBtn.gameObject.activeSelf == _isActive)
        {
            view._Btn_TopLeftBtn.gameObject.SetActive(!_isActive);
        }
    }
    #endregion

    #region 时间相关

    /// <summary>
    /// Timer key handed to TimeHelper.PlayTime for the double-experience countdown.
    /// </summary>
    private string GetLocalDataKey_AdsDouble => "GetLocalDataKey_AdsDouble_UIGame";


    #endregion

    /// <summary>
    /// Particle systems under the reward-coin effect, collected on the first ShowEffect_RewardCoin
    /// call.
    /// </summary>
    private ParticleSystem[] particleSystems_RewardCoin;


    #region UI

    public override void Init(Transform transform, UIType uiType)
    {
        // The view is created first so its buttons exist when the click handlers are attached
        // below.
        view = new UIGame_View(transform);

        base.Init(transform, uiType);

        // Both branches rely on the flags last written by RefreshDataPlayerLevel; language key 7
        // is the default tip and key 28 replaces it at the maximum level.
        view._Btn_LevelUp.onClick.AddListener(() =>
        {
            if (isCanLevelUp)
            {
                SingletonBehaviour<UIManager>.inst.OnOpen(UIType.UILevelUpPopWindow, UILayer.Centre, null);
            }
            else
            {
                string text = SingletonTemplate<ConfigManager>.inst.GetLanguage("7");
                if (isLevelMax)
                    text = SingletonTemplate<ConfigManager>.inst.GetLanguage("28");
                SingletonBehaviour<UIManager>.inst.OnOpen(UIType.UITip, UILayer.Top, text);
            }
        });

        view._Btn_Achievement.onClick.AddListener(() =>
        {
            SingletonBehaviour<UIManager>.inst.OnOpen(UIType.UIAchievement, UILayer.Centre);
        });
        // This button and the top-left button open the same turntable window, told apart only by
        // the source value passed as its parameter.
        view._Btn_ADs2Mulriple.onClick.AddListener(() =>
        {
            SingletonBehaviour<UIManager>.inst.OnOpen(UIType.UITurntable, UILayer.Centre, MT_source_Turntable.RightDown);
        });
        view._Btn_OtherLevelUpPop.onClick.AddListener(() =>
        {
            SingletonBehaviour<UIManager>.inst.OnOpen(UIType.UIChapterManager, UILayer.Centre);
        });
        view._Btn_Setting.onClick.AddListener(() =>
        {
            SingletonBehaviour<UIManager>.inst.OnOpen(UIType.UISettings, UILayer.Centre);
        });

        view._Btn_TopLeftBtn.onClick.AddListener(() =>
        {
            SingletonBehaviour<UIManager>.inst.OnOpen(UIType.UITurntable, UILayer.Centre, MT_source_Turntable.LeftTop);
        });

        view._Btn_WitchScene.onClick.AddListener(() =>
        {
            SingletonBehaviour<UIManager>.inst.OnOpen(UIType.UIWorldMap, UILayer.Centre);
        });
    }

    void CommonOnClick()
    {
        SingletonBehaviour<UIManager>.inst.OnOpen(UIType.UITip, UILayer.Top, null);
    }

    /// <summary>
    /// Recomputes the level display from the current chapter. Example: with a maximum of 30,
    /// curLevel 12 and no level-up available, the label reads Lv.12; with curLevel 30 the label
    /// becomes Lv.Max and both flags switch to the maximum state, overriding IsCanLevelUp.
    /// </summary>
    public void RefreshDataPlayerLevel(object curLevel)
    {
        ChapterControl chapterControl = SingletonBehaviour<ChapterManager>.inst.GetCurChapterControl;
        isCanLevelUp = chapterControl.IsCanLevelUp;
        // The level-up highlight mask follows the chapter's IsCanLevelUp, read before the
        // maximum-level override below.
        if (view._GO_BtnLevelUp_ImgBtnBg_mask.gameObject.activeSelf != isCanLevelUp)
            view._GO_BtnLevelUp_ImgBtnBg_mask.gameObject.SetActive(isCanLevelUp);

        //升级条 当前等级升到下一级需要的的经验条
        if (isCanLevelUp)
            view._Img_TopRight_Bar.fillAmount = 1f;

        string lvText = isCanLevelUp ? SingletonTemplate<ConfigManager>.inst.GetLanguage("6") : "Lv." + curLevel.ToString();

        // Compared as strings, so the check holds whatever numeric type curLevel is boxed as.
        if (chapterControl.GetLevelMax.ToString() == curLevel.ToString())
        {
            lvText = $"Lv.Max";
            isCanLevelUp = false;
            isLevelMax = true;
        }


        view._Text_TopRight_LevelNumber.text = lvText;


    }

    /// <summary>
    /// writeStr goes to the label even when the conversion fails and only a message is printed; the
    /// bottom attribute buttons are refreshed afterwards.
    /// </summary>
    public void RefreshDataPlayerCoin(object coinNumber)
    {
        if (!AuHelper.TryStringToString(coinNumber.ToString(), out string writeStr))
        {
            MonoBehaviour.print($"字符转化失败！");
        }
        view._Text_TopMiddleNumber.text = writeStr;

        FlushUI();
    }
    public void RefreshDataPlayerExp(object fillAmount)
    {
        float curExpFillAmount = 0;
        // float.TryParse leaves 0 on failure, so an unreadable value empties the bar instead of
        // keeping the old fill.
        if (!float.TryParse(fillAmount.ToString(), out curExpFillAmount))
        {
            Debug.LogError("数值转化失败！");
        }
        view._Img_TopRight_Bar.fillAmount = curExpFillAmount;
    }

    public void RefreshDataPlayerToken(object curToken)
    {
        if (!AuHelper.TryStringToString(curToken.ToString(), out string writeStr))
        {
            Debug.LogError($" < {curToken} > 字符转化失败！");
        }
        view._Text_TopLeftNumber.text = writeStr;

        FlushUI();
    }

    /// <summary>
    /// Handler for Flush_UI_Ads_Double_Exp; SetActive is called only when the state actually
    /// changes, as in UseDeviceSpeedUp below.
    /// </summary>
    void AdsDoubleExp(object isActive)
    {
        bool _isActive = (bool)isActive;
        if (view._GO_DoubleExp.activeSelf != _isActive)
            view._GO_DoubleExp.SetActive(_isActive);
    }
    void UseDeviceSpeedUp(object isActive)
    {
        bool _isActive = (bool)isActive;
        if (view._GO_Effect_SpeedUp_UseDevice.activeSelf != _isActive)
            view._GO_Effect_SpeedUp_UseDevice.SetActive(_isActive);
    }


    /// <summary>
    /// Handles the gift-bag active-time event as well as the initial value from Open. A positive
    /// time starts a TimeHelper countdown under the fixed key, whose ticks call FlushUI_ADs with
    /// the remaining time; the UI is also refreshed at once with the given value, so zero or a
    /// negative time only hides the countdown.
    /// </summary>
    void RefreshActiveTime_AdsItem_AdsDouble(object _activeTime)
    {
        AdsItem_GiftBag adsItem_GiftBag = SingletonBehaviour<AdsManager>.inst.GetAdsControlDic[AdsType.GiftBag] as AdsItem_GiftBag;
        double activeTime = (double)_activeTime;
        if (activeTime > 0)
        {
            SingletonBehaviour<TimeHelper>.inst.PlayTime(this.GetLocalDataKey_AdsDouble, activeTime, null, false, (object timeValue) =>
            {

                FlushUI_ADs((double)timeValue);
            });
        }

        FlushUI_ADs(activeTime);
    }

    /// <summary>
    /// The countdown and the particle effect are kept in opposite states: with time left, e.g. 90,
    /// the timer shows and the particles hide; at 0 the timer hides and the particles show. The
    /// label text changes only when the time converts to a string.
    /// </summary>
    void FlushUI_ADs(double curTime)
    {
        bool isActive = curTime > 0;
        if (view._Tsfm_ADs2MulripleTime.gameObject.activeSelf != isActive)
            view._Tsfm_ADs2MulripleTime.gameObject.SetActive(isActive);

        if (view._ParticleSystem_ADs2Mulriple.gameObject.activeInHierarchy == isActive)
            view._ParticleSystem_ADs2Mulriple.gameObject.SetActive(!isActive);

        if (AuHelper.TryTimeDoubleToString_Common(curTime, out string timeText))
        {
            view._Text_ADs2Mulriple.text = timeText;
        }
    }
   

    /// <summary>
    /// Plays every reward-coin particle system; the children are gathered once, so systems added
    /// under the effect root later are not included.
    /// </summary>
    void ShowEffect_RewardCoin(object param)
    {
        if (particleSystems_RewardCoin == null)
            particleSystems_RewardCoin = view._Tsfm_RewardCoinEffect.GetComponentsInChildren<ParticleSystem>();

        foreach (ParticleSystem ps in particleSystems_RewardCoin)
        {
            ps.Play();
        }
    }

    public override void Open(object param = null)
    {
        base.Open(param);

        ChapterControl chapterControl = SingletonBehaviour<ChapterManager>.inst.GetCurChapterControl;

        RefreshDataPlayerCoin(chapterControl.GetCoin);
        RefreshDataPlayerToken(SingletonBehaviour<ChapterManager>.inst.GetToken);

        FlushUI();

        chapterControl.AddExp = "0";
        RefreshDataPlayerLevel(chapterControl.GetLevel);
        RefreshDataPlayerExp(chapterControl.GetExpFillAmount);

        // Every listener added here must be removed in Close with the same name and handler.
        SingletonTemplate<EventManager>.inst.AddListener("ShowRewardCoinEffect", ShowEffect_RewardCoin);

        //双倍经验的倒计时

        AdsItem_GiftBag adsItem_GiftBag_Direct = SingletonBehaviour<AdsManager>.inst.GetAdsControlDic[AdsType.GiftBag] as AdsItem_GiftBag;

        // Subscribes to the gift bag's active-time event and applies its current remaining time at
        // once, so the countdown is right before the first event arrives.
        SingletonTemplate<EventManager>.inst.AddListener(adsItem_GiftBag_Direct.GetEventKey_ActiveTime, RefreshActiveTime_AdsItem_AdsDouble);
        RefreshActiveTime_AdsItem_AdsDouble(adsItem_GiftBag_Direct.GetSurplusActiveTime);

        //双倍经验的图片开关
        string eventName = "Active_UI_ADS_Use_Device_Speed_Up";
        SingletonTemplate<EventManager>.inst.AddListener(eventName, UseDeviceSpeedUp);
        eventName = "Flush_UI_Ads_Double_Exp";
        SingletonTemplate<EventManager>.inst.AddListener(eventName, AdsDoubleExp);

        //刷新右键广告
        SingletonTemplate<EventManager>.inst.AddListener("Set_UI_Game_Top_Obj_Hierarchy", SetTopObjHierarchy);
        
        // Reading GetAdsItems builds the top-right ad buttons on the first open; each one then
        // re-evaluates its own visibility.
        foreach (var item in GetAdsItems)
        {
            item.Value.FlushUI();
        }
    }

    /// <summary>
    /// Mirrors the subscriptions made in Open, then closes the base window.
    /// </summary>
    public override void Close()
    {
        SingletonTemplate<EventManager>.inst.RemoveListener("ShowRewardCoinEffect", ShowEffect_RewardCoin);

        AdsItem_GiftBag adsItem_GiftBag_Direct = SingletonBehaviour<AdsManager>.inst.GetAdsControlDic[AdsType.GiftBag] as AdsItem_GiftBag;
        SingletonTemplate<EventManager>.inst.RemoveListener(adsItem_GiftBag_Direct.GetEventKey_ActiveTime, RefreshActiveTime_AdsItem_AdsDouble);

        string eventName = "Active_UI_ADS_Use_Device_Speed_Up";
        SingletonTemplate<EventManager>.inst.RemoveListener(eventName, UseDeviceSpeedUp);
        eventName = "Flush_UI_Ads_Double_Exp";
        SingletonTemplate<EventManager>.inst.RemoveListener(eventName, AdsDoubleExp);
        SingletonTemplate<EventManager>.inst.RemoveListener("Set_UI_Game_Top_Obj_Hierarchy", SetTopObjHierarchy);

        base.Close();
    }

    /// <summary>
    /// Refreshes every bottom attribute button; called from Open and after each coin or token
    /// refresh.
    /// </summary>
    void FlushUI()
    {
        foreach (UIGameItem_ChapterAttributeBtn item in GetChapterAttributeBtns)
        {
            item.FlushUI();
        }
    }

    List<UIGameItem_ChapterAttributeBtn> chapterAttributeBtns;
    /// <summary>
    /// Builds one attribute button per child of the bottom button row on first access, numbering
    /// them from 101: the first child gets 101, the third 103. The list is not rebuilt if the
    /// children change later.
    /// </summary>
    List<UIGameItem_ChapterAttributeBtn> GetChapterAttributeBtns
    {
        get
        {
            if (chapterAttributeBtns == null)
            {
                chapterAttributeBtns = new List<UIGameItem_ChapterAttributeBtn>();
                int childCount = view._Tsfm_DownBtns.childCount;
                for (int childIndex = 0; childIndex < childCount; childIndex++)
                {
                    Transform transform = view._Tsfm_DownBtns.GetChild(childIndex);
                    chapterAttributeBtns.Add(new UIGameItem_ChapterAttributeBtn(childIndex + 101, transform));
                }
            }
            return chapterAttributeBtns;
        }
    }

    List<AdsType> sortAdsItem;
    /// <summary>
    /// Fixed order that maps the top-right ad children by index: child 0 is DirectGetCoinOrToken, 1
    /// is ExpUp and 2 is SpeedUp.
    /// </summary>
    public List<AdsType> GetSortAdsItem
    {
        get
        {
            if (sortAdsItem == null)
            {
                sortAdsItem = new List<AdsType>
                {
                    AdsType.DirectGetCoinOrToken,
                    AdsType.ExpUp,
                    AdsType.SpeedUp,
                };
            }
            return sortAdsItem;
        }
    }

    Dictionary<AdsType, UIGameItem_AdsBtn> adsItems;
    /// <summary>
    /// Pairs each top-right ad child with its AdsType from GetSortAdsItem. The prefab must have
    /// exactly as many children as that list, three; otherwise an error is logged and null is
    /// returned.
    /// </summary>
    public Dictionary<AdsType, UIGameItem_AdsBtn> GetAdsItems
    {
        get
        {
            if (adsItems == null)
            {
                adsItems = new Dictionary<AdsType, UIGameItem_AdsBtn>();
                if (view._Tsfm_TopRightADs.childCount != GetSortAdsItem.Count)
                {
                    Debug.LogError($" _UIGame 预制体中的 <_Tsfm_TopRightADs> childCount : <{view._Tsfm_TopRightADs.childCount}> 与 排序的数量<{GetSortAdsItem.Count}>不符！");
                    return null;
                }

                for (int childIndex = 0; childIndex < view._Tsfm_TopRightADs.childCount; childIndex++)
                {
                    Transform transform = view._Tsfm_TopRightADs.GetChild(childIndex);
                    // Dictionary.Add throws on a duplicate key, so each type may appear only once
                    // in the sort list.
                    adsItems.Add(GetSortAdsItem[childIndex], new UIGameItem_AdsBtn(GetSortAdsItem[childIndex], transform));
                }
            }

            return adsItems;
        }
    }
    #endregion


}
