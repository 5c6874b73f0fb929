/*
 * Card for a customer type that can be unlocked and then levelled up. FlushUI works out every
 * label, colour, sprite and visibility flag from the ConsumerAttribute into locals, then writes
 * each one to the view only when it differs from what is shown. It also sets message_OnClick
 * whenever the action is blocked; OnClick shows that message instead of acting, and otherwise
 * upgrades or unlocks depending on the isUnlock value FlushUI last stored. Cards whose config
 * marks them defaultUnlock are kept hidden by both SetActive and FlushUI.
 */
using UnityEngine;

namespace UIChapterManager_Item
{
    public class Item_Consumer : ItemBase
    {
        /// <summary>
        /// Set once from the config's defaultUnlock flag; when true the card never becomes visible.
        /// </summary>
        bool isHide = false;

        UIChapterManagerItem_Consumer_View view;

        ConsumerAttribute consumerAttribute;
        public Item_Consumer(string contentType, int index, Transform transform, object control, ItemType type = ItemType.Consumer) : 
            base(contentType, index, transform, control, type)
        {
            this.transform = transform;

            // control must be a ConsumerAttribute; the base constructor has already read its
            // soleID.
            consumerAttribute = control as ConsumerAttribute;
            view = new UIChapterManagerItem_Consumer_View(transform);

            view._Text_BtnUnlock.text = ConfigManager.inst.GetLanguage("39");
            view._Btn_OnClick.transform.GetComponent<Button_Au>()?.callBackOnPointerDown.AddListener(OnClick);

            isHide = ConfigConsumer.Tem(consumerAttribute.soleID).defaultUnlock;
        }

        void OnClick()
        {
            if (!string.IsNullOrEmpty(message_OnClick))
            {
                UIManager.inst.OnOpen(UIType.UITip, UILayer.Top, message_OnClick);
            }
            else if (isUnlock)
            {
                // A tip naming the customer appears only when Upgrade reports success; OnClick
                // does not refresh the card itself.
                if (consumerAttribute.Upgrade())
                {
                    string message = ConfigManager.inst.GetLanguage("38");
                    UIManager.inst.OnOpen(UIType.UITip, UILayer.Top, string.Format(message, consumerAttribute.GetName));
                }
            }
            else
            {
                if (consumerAttribute.Unlock())
                {
                    string message = ConfigManager.inst.GetLanguage("37");
                    UIManager.inst.OnOpen(UIType.UITip, UILayer.Top, string.Format(message, consumerAttribute.GetName));
                }
            }
        }

        /// <summary>
        /// Returns true in every case, unlike the base; on a matching tab it also rebuilds the
        /// cached layout groups.
        /// </summary>
        public override bool SetActive(string contentType)
        {
            if (isHide)
            {
                if (transform.gameObject.activeSelf) transform.gameObject.SetActive(false);
                return true;
            }

            if (base.SetActive(contentType))
                SetLayout();

            return true;
        }

        public override void FlushUI()
        {
            // Stops the refresh if construction got a control that was not a ConsumerAttribute.
            if (consumerAttribute == null)
            {
                Debug.LogError("tutor control is null !!!");
                return;
            }

            if (isHide)
            {
                if (transform.gameObject.activeSelf) transform.gameObject.SetActive(false);
                return;
            }

            // Cleared first so a blocked-action message survives only if one of the branches below
            // sets it again.
            message_OnClick = null;
            Color contentColor = new Color(blueColorR, blueColorG, blueColorB, blueColorA);

            string unlockText = "";
            // Defaults describe an unlocked card below max level: e.g. level 3 shows "Lv 3", left
            // values for level 3 and right values for level 4.
            string unlockLevelContent = $"Lv {consumerAttribute.GetLevel}";
            string unlockLevelBg = "bg_gezi_3";
            
            string effectValue_left1 = consumerAttribute.GetEffectValue_UI(1, consumerAttribute.GetLevel);
            string effectValue_left2 = consumerAttribute.GetEffectValue_UI(2, consumerAttribute.GetLevel);

            string effectValue_right1 = consumerAttribute.GetEffectValue_UI(1, consumerAttribute.GetLevel + 1);
            string effectValue_right2 = consumerAttribute.GetEffectValue_UI(2, consumerAttribute.GetLevel + 1);

            string btnContentValue = "0";
            isUnlock = consumerAttribute.GetIsUnlock;

            bool btnTopActive = false;
            bool btnTextActive = false;
            bool effetContentActive = true;
            bool effecRightActive = true;

            bool isCanOnClick = false;
            string btnBgName = "btn_chengse2";


            if (isUnlock)//已解锁
            {
                btnTopActive = true;

                // The model icon is created once, on the first refresh that finds the customer
                // unlocked.
                if (modelToIcon == null)
                    modelToIcon = new ModelToIcon(consumerAttribute.GetModelID, view._RawImg_Icon);

                if (!AuHelper.TryStringToString(consumerAttribute.GetUpgradeNeedValue, out btnContentValue))
                    Debug.LogError("<" + consumerAttribute.GetUpgradeNeedValue + ">转化失败");

                isCanOnClick = consumerAttribute.GetIsCanUpgrade;
                if (!isCanOnClick)
                {
                    // At max level _Tsfm_BtnTop hides, _Text_BtnUnlock and the level text show key
                    // "20", and clicking tips key "28"; otherwise clicking tips key "22".
                    if (consumerAttribute.GetIsLevelMax)
                    {
                        message_OnClick = ConfigManager.inst.GetLanguage("28");
                        btnBgName = "btn_huise2";
                        btnTopActive = false;
                        btnTextActive = true;
                        view._Text_BtnUnlock.text = ConfigManager.inst.GetLanguage("20");
                        unlockLevelContent = ConfigManager.inst.GetLanguage("20");
                    }
                    else
                    {
                        message_OnClick = ConfigManager.inst.GetLanguage("22");
                        btnBgName = "btn_huise2";
                    }
                }
            }
            else
            {
                // Locked cards hide the next-level values and always show the unlock text on the
                // button.
                effecRightActive = false;
                btnTextActive = true;


                // GetIsCanUnlockCondition decides whether the condition is met at all, while
                // GetIsCanUnlock decides whether the button works; met but not clickable gives tip
                // "21".
                bool isCanUnlock = consumerAttribute.GetIsCanUnlockCondition;
                effetContentActive = isCanUnlock;
                isCanOnClick = consumerAttribute.GetIsCanUnlock;

                //通关条件显示
                if (isCanUnlock)
                {
                    btnTopActive = true;
                    if (!isCanOnClick)
                    {
                        btnBgName = "btn_huise2";
                        message_OnClick = ConfigManager.inst.GetLanguage("21");
                    }
                }
                else
                {
                    // Unmet condition: the red hint formats key "40" with the condition's
                    // localized text, and the same hint is shown on click.
                    contentColor = Color.red;
                    unlockText = string.Format(ConfigManager.inst.GetLanguage("40"), ConfigManager.inst.GetLanguage(consumerAttribute.unlockCondition));
                    unlockLevelContent = ConfigManager.inst.GetLanguage("39");
                    unlockLevelBg = "bg_gezi_4";
                    btnBgName = "btn_huise2";
                    message_OnClick = unlockText;
                }
                
                // Both locked cases load the unlock cost into btnContentValue, whether or not
                // _Tsfm_BtnTop is shown.
                if (!AuHelper.TryStringToString(consumerAttribute.GetUnlockNeedValue, out btnContentValue))
                    Debug.LogError("<" + consumerAttribute.GetUnlockNeedValue + ">转化失败");
            }
            
            // Each write below is guarded by a comparison, so unchanged text, colours, sprites and
            // active states are not reassigned on every refresh.
            if (view._Text_Name.text != consumerAttribute.GetName)
                view._Text_Name.text = consumerAttribute.GetName;

            if (view._Text_Level.text != unlockLevelContent)
                view._Text_Level.text = unlockLevelContent;

            // Sprite swaps compare by name, so both images must already have a sprite assigned.
            if (view._Img_LevelBg.sprite.name != unlockLevelBg)
                view._Img_LevelBg.sprite = LoadAssetManager.inst.LoadUISprite(unlockLevelBg);

            if (view._Text_Unlock.text != unlockText)
                view._Text_Unlock.text = unlockText;

            if (view._Text_Unlock.color != contentColor)
                view._Text_Unlock.color = contentColor;

            if (view._Text_LeftValue_Item1.text != effectValue_left1)
                view._Text_LeftValue_Item1.text = effectValue_left1;

            if (view._Text_LeftValue_Item2.text != effectValue_left2)
                view._Text_LeftValue_Item2.text = effectValue_left2;

            if (view._Tsfm_BtnTop.gameObject.activeSelf != btnTopActive)
                view._Tsfm_BtnTop.gameObject.SetActive(btnTopActive);

            if (view._Text_BtnUnlock.gameObject.activeSelf != btnTextActive)
                view._Text_BtnUnlock.gameObject.SetActive(btnTextActive);

            if (view._Img_BtnBg.sprite.name != btnBgName)
                view._Img_BtnBg.sprite = LoadAssetManager.inst.LoadUISprite(btnBgName);

            if (view._Text_BtnContent.text != btnContentValue)
                view._Text_BtnContent.text = btnContentValue;


            if (view._Tsfm_EffectContent.gameObject.activeSelf != effetContentActive)
                view._Tsfm_EffectContent.gameObject.SetActive(effetContentActive);

            // Both next-level rows share one flag: visible for unlocked cards, hidden for locked
            // ones.
            if (view._Tsfm_Right_Item1.gameObject.activeSelf != effecRightActive)
                view._Tsfm_Right_Item1.gameObject.SetActive(effecRightActive);

            if (view._Tsfm_Right_Item2.gameObject.activeSelf != effecRightActive)
                view._Tsfm_Right_Item2.gameObject.SetActive(effecRightActive);


            if (view._Text_RightValue_Item1.text != effectValue_right1)
                view._Text_RightValue_Item1.text = effectValue_right1;

            if (view._Text_RightValue_Item2.text != effectValue_right2)
                view._Text_RightValue_Item2.text = effectValue_right2;
        }
    }
}
