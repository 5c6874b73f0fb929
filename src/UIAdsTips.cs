/*
 * Shows the ad prompt window. UIAdsTipsInfo carries the texts, icons, ad type and two callbacks,
 * and UIAdsTips fills the view from it on Open. Init builds the view and wires the three buttons.
 * The watch button reports to CallBackSucceedBtn without closing the window, while Back and Cancel
 * report to CallBackCloseBtn and then close it. Close clears the stored info, so any click after
 * closing invokes nothing.
 */
using DG.Tweening;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class UIAdsTips : UIBase
{

    private UIAdsTips_View view;
    private UIAdsTipsInfo info;
    /// <summary>
    /// Snapshot of guide completion, taken in Open and passed to the success callback.
    /// </summary>
    bool IsCompleteAllGuide;

    /// <summary>
    /// The view is created before base.Init, which finds the _Tsfm_Window child to use as the popup
    /// animation target. AddListener adds a new listener on every call, so each extra Init would
    /// make every click run its handler one more time.
    /// </summary>
    public override void Init(Transform transform,UIType uiType)
    {
        view = new UIAdsTips_View(transform);
        base.Init(transform,uiType);
        view._Btn_BtnWatch.onClick.AddListener(OnClick);
        view._Btn_Cancel.onClick.AddListener(OnClose);
        view._Btn_Back.onClick.AddListener(OnClose);

        // Default labels; Open overwrites the watch label each time it runs.
        view._Text_BtnWatch.text = SingletonTemplate<ConfigManager>.inst.GetLanguage("66");
        view._Text_Cancel.text = SingletonTemplate<ConfigManager>.inst.GetLanguage("32");
    }

    /// <summary>
    /// Does not close the window.
    /// </summary>
    private void OnClick()
    {
        if(info != null)
        {
            if (info.CallBackSucceedBtn != null)
            {
                info.CallBackSucceedBtn(IsCompleteAllGuide);
            }
        }
    }

    /// <summary>
    /// Invokes the close callback with null while info is still set, because Close clears info.
    /// </summary>
    private void OnClose()
    {
        if (info != null)
        {
            if (info.CallBackCloseBtn != null)
            {
                info.CallBackCloseBtn(null);
            }
        }
        Close();
    }

    public override void Open(object param)
    {
        base.Open(param);

        // Until every guide step is done, the watch button shows the free label and hides its
        // icon. Afterwards it shows language key 66 and shows the icon. The check before SetActive
        // toggles the icon only when its state differs.
        bool activeValue = false;
        string cache_BtnWatch = SingletonTemplate<ConfigManager>.inst.GetLanguage("66");
        IsCompleteAllGuide = SingletonBehaviour<GuideManager>.inst.IsCompleteAllGuide;
        if (!IsCompleteAllGuide)
        {
            cache_BtnWatch = SingletonTemplate<ConfigManager>.inst.GetLanguage("config:Free");
            activeValue = true;
        }
        view._Text_BtnWatch.text = cache_BtnWatch;
        if (view._Img_BtnWatchIcon.gameObject.activeSelf == activeValue)
        {
            view._Img_BtnWatchIcon.gameObject.SetActive(!activeValue);
        }


        // param must be a UIAdsTipsInfo. Any other type throws InvalidCastException. A null param
        // leaves info null, so reading titleContent below throws.
        info = (UIAdsTipsInfo)param;
        // Rebuilds the button background's layout immediately so it fits the watch text set above.
        AuHelper.ForceRebuildLayoutImmediate(view._Btn_BtnWatch.transform.Find("bg"));
        view._Text_Title.text = info.titleContent;
        view._Text_AdsContent.text = info.centreContent;
        view._Text_GetTypeName_AdsItem1.text = info.moneyName;
        view._Img_ContentIcon.sprite = SingletonTemplate<LoadAssetManager>.inst.LoadUISprite(info.icon);
        // When there is no reward icon, the image keeps its previous sprite.
        if (!string.IsNullOrEmpty(info.rewardIcon))
        {
            view._Img_GetTypeIcon.sprite = SingletonTemplate<LoadAssetManager>.inst.LoadUISprite(info.rewardIcon);
            view._Img_GetTypeIcon.SetNativeSize();
        }
        view._Text_GetTypeName_AdsItem2.text = info.adsTypeName;
        view._Text_GetTypeValue_AdsItem2.text = info.time;

        // Only DirectGetCoinOrToken counts as money: it shows AdsItem1 with the money value and
        // hides AdsItem2. SpeedUp, ExpUp and any other type show AdsItem2, with the type name and
        // time, instead.
        bool isMoney = false;
        switch (info.type)
        {
            case AdsType.DirectGetCoinOrToken:
                isMoney = true;
                view._Text_GetValue_AdsItem1.text = info.moneyValue;
                break;
            case AdsType.SpeedUp:
                break;
            case AdsType.ExpUp:
                break;
            default:
                break;
        }
        if (view._Tsfm_AdsItem1.gameObject.activeSelf != isMoney)
        {
            view._Tsfm_AdsItem1.gameObject.SetActive(isMoney);
        }
        if (view._Tsfm_AdsItem2.gameObject.activeSelf == isMoney)
        {
            view._Tsfm_AdsItem2.gameObject.SetActive(!isMoney);
        }
        // AdsItem2's layout is rebuilt after its texts change so it resizes to fit them.
        if (!isMoney)
        {
            AuHelper.ForceRebuildLayoutImmediate(view._Tsfm_AdsItem2);
        }
    }

    public override void Close()
    {
        base.Close();
        // Cleared after base.Close has started the hide. Both button handlers check for null, so
        // later clicks do nothing.
        info = null;
    }

}

public class UIAdsTipsInfo
{
    public string titleContent;
    public string centreContent;
    public string icon;
    public string rewardIcon;
    public string btnName_Enter;
    public string btnName_Cancel;
    public string moneyName;
    public string adsTypeName;
    public string time;
    public AdsType type;
    public string moneyValue;
    public Handler CallBackSucceedBtn;
    public Handler CallBackCloseBtn;
    /// <summary>
    /// Only SpeedUp and ExpUp set adsTypeName. An unknown type leaves icon, title and centre text
    /// null.
    /// </summary>
    public UIAdsTipsInfo(AdsType type, Handler callBackSucceedBtn, Handler callBackCloseBtn, string rewardIcon = null, string moneyName = null, string timeValue = null, string moneyValue = null)
    {
        this.type = type;
        this.CallBackSucceedBtn = callBackSucceedBtn;
        this.CallBackCloseBtn = callBackCloseBtn;
        this.rewardIcon = rewardIcon;
        this.moneyName = moneyName;
        this.moneyValue = moneyValue;
        switch (type)
        {
            case AdsType.DirectGetCoinOrToken:
                icon = "icon_guanggao1";
                titleContent = SingletonTemplate<ConfigManager>.inst.GetLanguage("58");
                centreContent = SingletonTemplate<ConfigManager>.inst.GetLanguage("55");
                break;
            case AdsType.SpeedUp:
                icon = "icon_guanggao3";
                titleContent = SingletonTemplate<ConfigManager>.inst.GetLanguage("59");
                centreContent = SingletonTemplate<ConfigManager>.inst.GetLanguage("56");
                adsTypeName = SingletonTemplate<ConfigManager>.inst.GetLanguage("52");
                break;
            case AdsType.ExpUp:
                icon = "icon_guanggao2";
                titleContent = SingletonTemplate<ConfigManager>.inst.GetLanguage("60");
                centreContent = SingletonTemplate<ConfigManager>.inst.GetLanguage("57");
                adsTypeName = SingletonTemplate<ConfigManager>.inst.GetLanguage("53");
                break;
            default:
                break;
        }
        // Language key 65 serves as a format string for timeValue. A null timeValue fills the
        // placeholder with an empty string.
        time = string.Format(SingletonTemplate<ConfigManager>.inst.GetLanguage("65"), timeValue);
        btnName_Enter = SingletonTemplate<ConfigManager>.inst.GetLanguage("48");
        btnName_Cancel = SingletonTemplate<ConfigManager>.inst.GetLanguage("32");
    }
}

/// <summary>
/// Every path hangs under _Tsfm_Window, the same child UIBase scales, so the whole window animates
/// in and out.
/// </summary>
public class UIAdsTips_View
{
    public Transform _Tsfm_Window;
    public Button _Btn_Back;
    public Text _Text_Title;
    public Transform _Tsfm_AdsItem1;
    public Text _Text_GetTypeName_AdsItem1;
    public Image _Img_GetTypeIcon;
    public Text _Text_GetValue_AdsItem1;
    public Transform _Tsfm_AdsItem2;
    public Text _Text_GetTypeName_AdsItem2;
    public Text _Text_GetTypeValue_AdsItem2;
    public Text _Text_AdsContent;
    public Image _Img_ContentIcon;
    public Button _Btn_BtnWatch;
    public Image _Img_BtnWatchIcon;
    public Text _Text_BtnWatch;
    public Button _Btn_Cancel;
    public Text _Text_Cancel;
    public UIAdsTips_View(Transform transform)
    {
        _Tsfm_Window = transform.Find("_Tsfm_Window");
        _Btn_Back = transform.Find("_Tsfm_Window/_Btn_Back").GetComponent<Button>();
        _Text_Title = transform.Find("_Tsfm_Window/_Text_Title").GetComponent<Text>();
        _Tsfm_AdsItem1 = transform.Find("_Tsfm_Window/Container/_Tsfm_AdsItem1");
        _Text_GetTypeName_AdsItem1 = transform.Find("_Tsfm_Window/Container/_Tsfm_AdsItem1/_Text_GetTypeName_AdsItem1").GetComponent<Text>();
        _Img_GetTypeIcon = transform.Find("_Tsfm_Window/Container/_Tsfm_AdsItem1/GameObject/_Img_GetTypeIcon").GetComponent<Image>();
        _Text_GetValue_AdsItem1 = transform.Find("_Tsfm_Window/Container/_Tsfm_AdsItem1/GameObject/_Text_GetValue_AdsItem1").GetComponent<Text>();
        _Tsfm_AdsItem2 = transform.Find("_Tsfm_Window/Container/_Tsfm_AdsItem2");
        _Text_GetTypeName_AdsItem2 = transform.Find("_Tsfm_Window/Container/_Tsfm_AdsItem2/_Text_GetTypeName_AdsItem2").GetComponent<Text>();
        _Text_GetTypeValue_AdsItem2 = transform.Find("_Tsfm_Window/Container/_Tsfm_AdsItem2/_Text_GetTypeValue_AdsItem2").GetComponent<Text>();
        _Text_AdsContent = transform.Find("_Tsfm_Window/_Text_AdsContent").GetComponent<Text>();
        _Img_ContentIcon = transform.Find("_Tsfm_Window/_Img_ContentIcon").GetComponent<Image>();
        _Btn_BtnWatch = transform.Find("_Tsfm_Window/_Btn_BtnWatch").GetComponent<Button>();
        // The watch button's icon and label sit under its bg child, whose layout Open rebuilds.
        _Img_BtnWatchIcon = transform.Find("_Tsfm_Window/_Btn_BtnWatch/bg/_Img_BtnWatchIcon").GetComponent<Image>();
        _Text_BtnWatch = transform.Find("_Tsfm_Window/_Btn_BtnWatch/bg/_Text_BtnWatch").GetComponent<Text>();
        _Btn_Cancel = transform.Find("_Tsfm_Window/_Btn_Cancel").GetComponent<Button>();
        _Text_Cancel = transform.Find("_Tsfm_Window/_Btn_Cancel/_Text_Cancel").GetComponent<Text>();
    }
}
