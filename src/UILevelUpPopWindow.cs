/*
 * Level-up popup that offers the chapter reward either through the ads button or the plain button.
 * Open writes the current level, the next level, and the reward for multipliers 3 and 1 before the
 * base opening. Both buttons call ChapterControl.Upgrade with the ad choice and UpgradeCallBack.
 * On success the callback closes the window and dispatches ShowRewardCoinEffect; on failure it
 * shows a tip. The ad flag goes straight to Upgrade, and this class starts no video itself.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 升级界面，弹出：二选一领取金币奖励（广告领取三倍，直接领取单倍）
/// </summary>
public class UILevelUpPopWindow : UIBase
{
    private UILevelUpPopWindow_View view;
    /// <summary>
    /// Set by whichever button was pressed, so UpgradeCallBack knows whether to track get_rewards.
    /// </summary>
    bool isWatchAds;
    public override void Init(Transform transform, UIType uiType)
    {
        this.view = new UILevelUpPopWindow_View(transform);

        base.Init(transform, uiType);

        // 弹窗消息！不能够关闭！300%领取奖励
        this.view._Btn_Back.gameObject.SetActive(false);

        // 广告领取奖励
        this.view._Btn_ADsGetCoin.onClick.AddListener(() =>
        {
                isWatchAds = true;
            AppsFlyerEventHelper.TrackEvent("video_view");
            SingletonBehaviour<ChapterManager>.inst.GetCurChapterControl.Upgrade(isWatchAds, UpgradeCallBack);
        });
        //  普通领取奖励
        this.view._Btn_CommonGetCoin.onClick.AddListener(() =>
        {
                isWatchAds = false;
            SingletonBehaviour<ChapterManager>.inst.GetCurChapterControl.Upgrade(isWatchAds, UpgradeCallBack);
        });

        this.view._Text_Title.text = SingletonTemplate<ConfigManager>.inst.GetLanguage("5");
    }

    private void UpgradeCallBack(object param)
    {
        // The callback expects a boxed bool; any other value makes the cast throw.
        bool isOk = (bool)param;
        if (isOk)
        {
            if (isWatchAds)
            { AppsFlyerEventHelper.TrackEvent("get_rewards"); }
            Close();
            SingletonTemplate<EventManager>.inst.Dispatch("ShowRewardCoinEffect");
        }
        else
        {
            // This failure message is a literal string and does not come from the language config.
            SingletonBehaviour<UIManager>.inst.OnOpen(UIType.UITip, UILayer.Top, "升级失败！");
        }
    }

    public override void Open(object param)
    {
        //显示 描述信息与数据
        string levelTag = "Lv.";
        ChapterControl chapterControl = SingletonBehaviour<ChapterManager>.inst.GetCurChapterControl;

        this.view._Text_CurLevel.text = levelTag + chapterControl.GetLevel.ToString();
        // The next level is just the current one plus one, so level 7 shows "Lv.7" and "Lv.8".
        this.view._Text_NextLevel.text = levelTag + (chapterControl.GetLevel + 1).ToString();

        // The ads button shows the reward for multiplier 3 and the plain button the reward for
        // multiplier 1, both formatted by TryStringToString.
        this.view._Text_ADsGetCoin.text = AuHelper.TryStringToString(chapterControl.GetRewardCoin(3));
        this.view._Text_CommonGetCoin.text = AuHelper.TryStringToString(chapterControl.GetRewardCoin(1));

        base.Open(param);
    }

    public override void Close()
    {
        base.Close();
    }
}

public class UILevelUpPopWindow_View
{
    public Transform _Tsfm_Window; //读到的界面容器
    public Button _Btn_Back;
    public Text _Text_Title;

    public Text _Text_CurLevel;
    public Text _Text_NextLevel;

    public Button _Btn_ADsGetCoin;
    public Text _Text_ADsGetCoin;
    public Text _Text_ADsTips;

    public Button _Btn_CommonGetCoin;
    public Text _Text_CommonGetCoin;

    /// <summary>
    /// All paths start under _Tsfm_Window, and the ad tip text is nested one level deeper, under
    /// ADsTips.
    /// </summary>
    public UILevelUpPopWindow_View(Transform transform)
    {
        this._Tsfm_Window = transform.Find("_Tsfm_Window");
        this._Btn_Back = transform.Find("_Tsfm_Window/_Btn_Back").GetComponent<Button>();
        this._Text_Title = transform.Find("_Tsfm_Window/_Text_Title").GetComponent<Text>();
        this._Text_CurLevel = transform.Find("_Tsfm_Window/LevelContainer/_Text_CurLevel").GetComponent<Text>();
        this._Text_NextLevel = transform.Find("_Tsfm_Window/LevelContainer/_Text_NextLevel").GetComponent<Text>();

        this._Btn_ADsGetCoin = transform.Find("_Tsfm_Window/_Btn_ADsGetCoin").GetComponent<Button>();
        this._Text_ADsGetCoin = transform.Find("_Tsfm_Window/_Btn_ADsGetCoin/_Text_ADsGetCoin").GetComponent<Text>();
        this._Text_ADsTips = transform.Find("_Tsfm_Window/_Btn_ADsGetCoin/ADsTips/_Text_ADsTips").GetComponent<Text>();

        this._Btn_CommonGetCoin = transform.Find("_Tsfm_Window/_Btn_CommonGetCoin").GetComponent<Button>();
        this._Text_CommonGetCoin = transform.Find("_Tsfm_Window/_Btn_CommonGetCoin/_Text_CommonGetCoin").GetComponent<Text>();
    }
}
