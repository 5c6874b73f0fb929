/*
 * One row of the achievement list, wrapping a cloned prefab and the AchievementBase that supplies
 * its progress and reward. The constructor binds the reward button's pointer-down to GetReward and
 * sets the localized labels. FlushUI redraws the description, progress bar and reward value, or
 * hides the row once the achievement is complete. GetReward asks the control to grant the reward,
 * then either refreshes with a particle effect or opens a tip showing the returned message.
 */
using UnityEngine;

/// <summary>
/// UIAchievementItem预制体对象
/// </summary>
public class UIAchievementItem
{
    GameObject gameObject;
    UIAchievementItem_View view;
    /// <summary>
    /// 成就管理对象
    /// </summary>
    AchievementBase control;

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="transform"></param>
    public UIAchievementItem(Transform transform, AchievementBase control)
    {
        // Kept so FlushUI can hide the whole row.
        gameObject = transform.gameObject;
        view = new UIAchievementItem_View(transform);
        this.control = control;
        // Fires on pointer down rather than click. The ?. skips the binding when the button has no
        // Button_Au component.
        view._Btn_GetRewrd.transform.GetComponent<Button_Au>()?.callBackOnPointerDown.AddListener(GetReward);
        view._Text_BtnGetReward.text = SingletonTemplate<ConfigManager>.inst.GetLanguage("UIAchievementItemBtnName");
        //设置货币类型
        string curRewardLanguage = null;
        // Coin uses language key "64" and Token uses "63". Any other reward type leaves the key
        // null.
        switch (control.GetRewardType)
        {
            case CommonEnum.MoneyType.Coin:
                curRewardLanguage = "64";
                break;
            case CommonEnum.MoneyType.Token:
                curRewardLanguage = "63";
                break;
        }
        view._Text_MoneyName.text = SingletonTemplate<ConfigManager>.inst.GetLanguage(curRewardLanguage) + ":";
    }

    /// <summary>
    /// The active sprite is used when the reward can be claimed and the grey sprite otherwise. The
    /// current sprite name is compared first, so it is only reloaded when it changes.
    /// </summary>
    const string btnSpriteName_On = "btn_chengse";
    const string btnSpriteName_Off = "btn_huise";
    void GetReward()
    {
        if (control.GetReward(out var message))
        {
            FlushUI();

            // Starts only when the effect is not already playing, so quick repeated claims do not
            // restart it.
            if (!view._ParticleSystem_Effect_GetReward.isPlaying)
            {
                view._ParticleSystem_Effect_GetReward.Play();
            }
        }
        else
        {
            SingletonBehaviour<UIManager>.inst.OnOpen(UIType.UITip, UILayer.Top, message);
        }
    }

    /// <summary>
    /// One key per achievement type gives each row its own timer. For example, UnlockTutor gives
    /// "UnlockTutorGetTimeKey".
    /// </summary>
    string GetTimeKey => string.Format("{0}GetTimeKey", control.type);
    /// <summary>
    /// 刷新数据
    /// </summary>
    public void FlushUI(bool isOpenUI = false)
    {
        // When the screen opens, completed rows are hidden immediately.
        if (isOpenUI && control.IsComplete)
        {
            if (gameObject.activeSelf)
                gameObject.SetActive(false);
            return;
        }

        if (control.IsComplete)
        {
            if (gameObject.activeSelf)
            {
                // When an achievement completes while the screen is showing, the button is
                // disabled and the row hides after a 1.1 second timer.
                view._Btn_GetRewrd.enabled = false;
                SingletonBehaviour<TimeHelper>.inst.PlayTime(GetTimeKey, 1.1F, new Handler((_null) =>
                {
                    gameObject.SetActive(false);
                }));
            }
            return;
        }
        string backGroudSpriteName = btnSpriteName_Off;
        bool isCanGetReward = control.IsCanGetReward;
        if (isCanGetReward)
        {
            backGroudSpriteName = btnSpriteName_On;
        }

        var value = control.GetCurValue;
        var targetValue = control.GetCurTargetValue;
        string describeString = SingletonTemplate<ConfigManager>.inst.GetLanguage(control.GetCurRewardConfig.languageKey);
        string progressValueStr = $"{value} / {targetValue}";

        // The format arguments depend on the type. Count types get the target, unlock types get
        // the item name, and upgrade types get the name, value and target. Other types show the
        // language string unchanged.
        switch (control.type)
        {
            case CommonEnum.AchievementType.TurntableNumber:
            case CommonEnum.AchievementType.WatchAdsNumber:
                describeString = string.Format(describeString, targetValue);
                break;
            case CommonEnum.AchievementType.UnlockTutor:
            case CommonEnum.AchievementType.UnlockConsumer:
                {
                    describeString = string.Format(describeString, control.GetCurItemName);
                }
                break;

            case CommonEnum.AchievementType.UpgradeTutor:
            case CommonEnum.AchievementType.UpgradeConsumer:
                {
                    describeString = string.Format(describeString, control.GetCurItemName, value, targetValue);
                }
                break;
        }
        view._Text_Describe.text = describeString;

        // Clamp keeps the fill amount between 0 and 1.
        view._Img_ProgressBar.fillAmount = Mathf.Clamp(value / targetValue, 0f, 1f);
        view._Text_ProgressValue.text = progressValueStr;

        view._Text_MoneyValue.text = control.GetCurRewardConfig.rewardValue;
        //按钮背景
        if (view._Img_BtnBg.sprite.name != backGroudSpriteName)
            view._Img_BtnBg.sprite = SingletonTemplate<LoadAssetManager>.inst.LoadUISprite(backGroudSpriteName);
        // SetActive is called only when the state actually changes.
        if (view._GO_RewrdProgressComplet.activeSelf != isCanGetReward)
            view._GO_RewrdProgressComplet.SetActive(isCanGetReward);
    }
}
