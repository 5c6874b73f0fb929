/*
 * Drives one row of the chapter attribute panel: name, level, icon, upgrade button with its cost,
 * and an optional ads button, all found by child names under the row's transform. The data lives
 * in UIGameItem_ChapterAttributeBtnInfo, which takes the current ChapterControl and its attribute
 * entry for the uid when the row is built. FlushUI picks one of two modes. For uid 103, while the
 * chapter control asks for a model refresh, the row becomes an "extend" button priced by the
 * expand cost, with the ads button shown when that cost can't be met. Otherwise it shows the
 * attribute's own upgrade. OnClick follows the mode and the affordability stored by the last
 * FlushUI, so FlushUI must run before clicks behave as intended.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 章节属性 按钮类
/// </summary>
public class UIGameItem_ChapterAttributeBtn
{
    /// <summary>
    /// 资源信息
    /// </summary>
    private UIGameItem_ChapterAttributeBtnInfo info;
    /// <summary>
    /// 游戏物体（章节属性左边部分）
    /// </summary>
    private Transform transform;
    private Image bg;
    /// <summary>
    /// 属性名字
    /// </summary>
    private Text textName;
    /// <summary>
    /// 属性等级
    /// </summary>
    private Text textLevel;
    /// <summary>
    /// 属性Icon
    /// </summary>
    private Image imgIcon;
    /// <summary>
    /// 属性按钮
    /// </summary>
    private Button btn;
    /// <summary>
    /// 属性升级按钮背景
    /// </summary>
    private Image imgBtnBg;
    /// <summary>
    /// 属性升级按钮背景(遮罩)
    /// </summary>
    private GameObject ImgBtnBg_mask;
    /// <summary>
    /// 属性升级按钮升级消耗
    /// </summary>
    private Text textUpgradeNeed;
    /// <summary>
    /// 属性升级按钮
    /// </summary>
    private Button adsBtn;
    /// <summary>
    /// 属性升级按钮名字
    /// </summary>
    private string btnName;
    /// <summary>
    /// “扩展“属性升级按钮名字
    /// </summary>
    private string btnName_Extend;
    /// <summary>
    /// 是否需要刷新章节模型
    /// </summary>
    private bool IsNeedRefreshChapterModel;

    /// <summary>
    /// Cost shown on the button, rewritten by each FlushUI; in extend mode it ends up formatted by
    /// TryStringToString, while in normal mode it is the string GetCanUpgrade returns.
    /// </summary>
    private string curNeedValue;



    /// <summary>
    /// Every child is found by a fixed name, and a missing one makes Find return null, so the
    /// GetComponent call after it throws.
    /// </summary>
    public UIGameItem_ChapterAttributeBtn(int uid, Transform transform)
    {
        this.info = new UIGameItem_ChapterAttributeBtnInfo(uid);
        this.transform = transform;
        this.bg = transform.Find("Imagebg").GetComponent<Image>();
        this.textName = transform.Find("Text_Name").GetComponent<Text>();
        this.textLevel = transform.Find("Text_Level").GetComponent<Text>();
        this.imgIcon = transform.Find("ImageIcon").GetComponent<Image>();

        this.btn = transform.Find("Btn").GetComponent<Button>();
        // The button background and the cost text sit under Btn, while the mask object sits
        // directly under the row.
        this.imgBtnBg = btn.transform.Find("ImgBtnBg").GetComponent<Image>();
        this.textUpgradeNeed = btn.transform.Find("TextUpgradeNeed").GetComponent<Text>();
        ImgBtnBg_mask = transform.Find("ImgBtnBg_mask").gameObject;
        btn.onClick.AddListener(OnClick);

        // The language key is the uid minus 99, so uid 101 reads key "2" and uid 103 reads key
        // "4".
        this.btnName = SingletonTemplate<ConfigManager>.inst.GetLanguage((uid - 99).ToString());
        this.btnName_Extend = SingletonTemplate<ConfigManager>.inst.GetLanguage("BtnName_extend");

        // AdsButton is optional; without it adsBtn stays null, which the null-conditional calls in
        // FlushUI allow for.
        Transform adsButton = transform.Find("AdsButton");
        if (adsButton)
        {
            adsBtn = adsButton.GetComponent<Button>();
            adsBtn?.onClick.AddListener(OnWatckAds);
        }
    }

    #region 界面响应s


    private void OnWatckAds()
    {
        AppsFlyerEventHelper.TrackEvent("video_view");
        AuRewardedVideo.AdsType adsType = AuRewardedVideo.AdsType.Extend;
        // AdsOnComplete is the completion callback, and the two remaining arguments are passed as
        // null.
        SingletonTemplate<AuRewardedVideo>.inst.Play(adsType.ToString(), adsType, AdsOnComplete, null, null);
    }

    /// <summary>
    /// 成功看广告 可领取奖励
    /// </summary>
    /// <param name="param"></param>
    private void AdsOnComplete(object param)
    {
        // Unlike the extend path in OnClick, this callback sets no MinusCoin and tracks no coin
        // use before refreshing the row.
        info.control.UpgradeChapterModel(
        (object needValue) => {
            AppsFlyerEventHelper.TrackEvent("get_rewards");
            FlushUI();
        });
    }

    /// <summary>
    /// 点击升级
    /// </summary>
    void OnClick()
    {

        #region 扩展属性

        // This flag is set only by FlushUI and skips the canUpgrade check; clicks while the extend
        // cost can't be met are blocked earlier, because BtnCanOnClick disables the button.
        if (IsNeedRefreshChapterModel)
        {
            info.control.UpgradeChapterModel(
                 (object needValue) =>
                 {
                     // The cost that the upgrade reports is handed to the MinusCoin setter as a
                     // string.
                     info.control.MinusCoin = needValue.ToString();

                     //MT 消耗金币
                     CommonEnum.MT_source_UseCoin mt_source_UseCoin = CommonEnum.MT_source_UseCoin.ChapterUpgradeModel;
                     AuHelper.MtTack("useCoin", needValue, (int)mt_source_UseCoin, info.control.soleID);

                     FlushUI();
                 });

            // Returning here means one click never runs both the model upgrade and the attribute
            // upgrade.
            return;
        }

        #endregion

        // canUpgrade comes from the last FlushUI; when it is false the tip text with language key
        // "22" opens on the top layer instead.
        if (info.canUpgrade)
        {
            info.attribute.Upgrade((object upgradeNeed) =>
            {
                string needStr = upgradeNeed.ToString();
                info.control.MinusCoin = needStr;

                //MT 消耗金币
                CommonEnum.MT_source_UseCoin mt_source_UseCoin = CommonEnum.MT_source_UseCoin.UnKnown;
                // Only uids 1–5 and 101–103 have their own tracking source; any other uid is
                // tracked as UnKnown.
                switch (info.attribute.uid)
                {
                    case 1:
                        mt_source_UseCoin = CommonEnum.MT_source_UseCoin.AttributeItem1;
                        break;
                    case 2:
                        mt_source_UseCoin = CommonEnum.MT_source_UseCoin.AttributeItem2;
                        break;
                    case 3:
                        mt_source_UseCoin = CommonEnum.MT_source_UseCoin.AttributeItem3;
                        break;
                    case 4:
                        mt_source_UseCoin = CommonEnum.MT_source_UseCoin.AttributeItem4;
                        break;
                    case 5:
                        mt_source_UseCoin = CommonEnum.MT_source_UseCoin.AttributeItem5;
                        break;
                    case 101:
                        mt_source_UseCoin = CommonEnum.MT_source_UseCoin.AttributeItem101;
                        break;
                    case 102:
                        mt_source_UseCoin = CommonEnum.MT_source_UseCoin.AttributeItem102;
                        break;
                    case 103:
                        mt_source_UseCoin = CommonEnum.MT_source_UseCoin.AttributeItem103;
                        break;
                }
                AuHelper.MtTack("useCoin", upgradeNeed, (int)mt_source_UseCoin, info.control.soleID);
            });
        }
        else
        {
            string notice = SingletonTemplate<ConfigManager>.inst.GetLanguage("22");
            SingletonBehaviour<UIManager>.inst.OnOpen(UIType.UITip, UILayer.Top, notice);
        }
    }


    #endregion

    #region 方法


    /// <summary>
    /// 刷新
    /// </summary>
    public void FlushUI()
    {

        // The coin total is read from the chapter control that is current now, while info.control
        // was captured when the row was built.
        ChapterControl chapterControl = SingletonBehaviour<ChapterManager>.inst.GetCurChapterControl;

        #region 展开属性

        // Extend mode applies only to uid 103 and only while the chapter control sets
        // IsNeedRefreshChapterModel.
        if (this.info.uid == 103 && info.control.IsNeedRefreshChapterModel)
        {
            if (textName.text != btnName_Extend)
            {
                textName.text = btnName_Extend;
            }

            IsNeedRefreshChapterModel = true;

            SetBtnIcon("icon_tubiao04");

            curNeedValue = this.info.control.GetCurExpandNeedValue.ToString();

            // This overload takes the expand cost as input, whereas the normal path below uses the
            // out overload to get the attribute's own cost.
            info.canUpgrade = this.info.attribute.GetCanUpgrade(chapterControl.GetCoin, curNeedValue);

            BtnCanOnClick(info.canUpgrade, "btn_hongse");

            // The ads button is shown exactly when the extend cost can't be met: with canUpgrade
            // false and the button hidden, the states match and it is switched on.
            if (adsBtn?.gameObject.activeSelf == info.canUpgrade)
            {
                adsBtn?.gameObject.SetActive(!info.canUpgrade);
            }

            string level = String.Format("Lv.{0}", info.attribute.level);
            if (!textLevel.text.Equals(level))
            {
                textLevel.text = level;
            }

            // Formatting for display happens after the affordability check, so GetCanUpgrade saw
            // the unformatted value.
            curNeedValue = AuHelper.TryStringToString(curNeedValue);
            if (!textUpgradeNeed.text.Equals(curNeedValue))
            {
                textUpgradeNeed.text = curNeedValue;
            }

            return;
        }

        #endregion

        if (textName.text != btnName)
        {
            textName.text = btnName;
        }

        // Normal mode always hides the ads button.
        if (adsBtn?.gameObject.activeSelf == true)
        {
            adsBtn?.gameObject.SetActive(false);
        }


        IsNeedRefreshChapterModel = false;



        SetBtnIcon(info.icon);

        // The out argument fills curNeedValue, which is shown as returned, without
        // TryStringToString.
        info.canUpgrade = this.info.attribute.GetCanUpgrade(chapterControl.GetCoin, out curNeedValue);

        BtnCanOnClick(info.canUpgrade);

        string levelText = String.Format("Lv.{0}", info.attribute.level);
        if (!textLevel.text.Equals(levelText))
        {
            textLevel.text = levelText;
        }

        if (!textUpgradeNeed.text.Equals(curNeedValue))
        {
            textUpgradeNeed.text = curNeedValue;
        }


        #region 函数

        // 设置物体Icon图标
        void SetBtnIcon(string iconName)
        {
            // Comparing sprite names skips reloading an icon that is already shown; imgIcon must
            // already hold a sprite, or .name throws.
            if (imgIcon.sprite.name != iconName)
            {
                imgIcon.sprite = SingletonTemplate<LoadAssetManager>.inst.LoadUISprite(iconName);
                imgIcon.SetNativeSize();
            }
        }

        #endregion
    }

    /// <summary>
    /// 属性按钮能否按下
    /// </summary>
    /// <param name="isCan"></param>
    void BtnCanOnClick(bool isCan, string btnBgSpriteName = null)
    {
        // The mask object is active when the button can be pressed, not when it is blocked.
        if (ImgBtnBg_mask.gameObject.activeSelf != isCan)
        {
            ImgBtnBg_mask.gameObject.SetActive(isCan);
        }

        // A blocked button always gets "btn_huise"; a usable one gets the given sprite name if
        // there is one, else "btn_chengse", so BtnCanOnClick(true, "btn_hongse") yields
        // "btn_hongse".
        string btnBgName = "btn_chengse";
        if (!isCan)
        {
            btnBgName = "btn_huise";
        }
        else if (!String.IsNullOrEmpty(btnBgSpriteName))
        {
            btnBgName = btnBgSpriteName;
        }

        if (btn.enabled != isCan)
        {
            // A disabled Button component no longer reacts to clicks, and that is how unaffordable
            // upgrades are blocked.
            btn.enabled = isCan;
        }
        if (!imgBtnBg.sprite.name.Equals(btnBgName))
        {
            imgBtnBg.sprite = SingletonTemplate<LoadAssetManager>.inst.LoadUISprite(btnBgName);
        }
    }
    #endregion
}




/// <summary>
/// UI 游戏物体_章节属性图标类挂件信息类
/// </summary>
public class UIGameItem_ChapterAttributeBtnInfo
{
    /// <summary>
    /// 游戏物体的属性ID
    /// </summary>
    public int uid = 0;
    /// <summary>
    /// 是否能升级
    /// </summary>
    public bool canUpgrade = false;
    /// <summary>
    /// 属性按钮所对应当前的控制类
    /// </summary>
    public ChapterControl control;
    /// <summary>
    /// 按钮对应的属性输出值类
    /// </summary>
    public ChapterAttribute attribute;
    /// <summary>
    /// icon图片名字
    /// </summary>
    internal string icon;

    /// <summary>
    /// The attribute dictionary is keyed by the uid as a string, and a uid with no entry throws
    /// KeyNotFoundException here.
    /// </summary>
    public UIGameItem_ChapterAttributeBtnInfo(int uid)
    {
        this.uid = uid;
        this.control = SingletonBehaviour<ChapterManager>.inst.GetCurChapterControl;
        this.attribute = SingletonBehaviour<ChapterManager>.inst.GetCurChapterControl.GetAttributeInfoDic[uid.ToString()];
        this.icon = attribute.iconName;
    }
}
