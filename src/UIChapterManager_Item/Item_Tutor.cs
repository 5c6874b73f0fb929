/*
 * Card for a tutor that is unlocked and then levelled up. SetActive shows it only on its own tab
 * and only when TutorManager reports its index among the top two unlock positions. FlushUI builds
 * the display state from the TutorControl and writes only changed values to the view, setting
 * message_OnClick whenever the action is blocked. OnClick shows that message, or else upgrades or
 * unlocks depending on the isUnlock value FlushUI last stored.
 */
using UnityEngine;

namespace UIChapterManager_Item
{
    public class Item_Tutor : ItemBase
    {
        UIChapterManagerItem_Tutor_View view;

        TutorControl tutorControl;
        public Item_Tutor(string contentType, int index, Transform transform, object tutorControl, ItemType type = ItemType.Tutor) : 
            base(contentType, index, transform, tutorControl, type)
        {
            this.tutorControl = tutorControl as TutorControl;
            this.view = new UIChapterManagerItem_Tutor_View(transform);

            view._Text_BtnUnlock.text = ConfigManager.inst.GetLanguage("39");
            view._Btn_OnClick.transform.GetComponent<Button_Au>()?.callBackOnPointerDown.AddListener(OnClick);
        }

        void OnClick()
        {
            if(!string.IsNullOrEmpty(message_OnClick))
            {
                UIManager.inst.OnOpen(UIType.UITip, UILayer.Top, message_OnClick);
            }
            else if (isUnlock)
            {
                // Tips naming the tutor appear only when Upgrade or Unlock reports success;
                // OnClick itself does not redraw the card.
                if (tutorControl.Upgrade())
                {
                    string message = ConfigManager.inst.GetLanguage("38");
                    UIManager.inst.OnOpen(UIType.UITip, UILayer.Top, string.Format(message, tutorControl.GetName));
                }
            }
            else
            {
                if (tutorControl.Unlock())
                {
                    string message = ConfigManager.inst.GetLanguage("37");
                    UIManager.inst.OnOpen(UIType.UITip, UILayer.Top, string.Format(message, tutorControl.GetName));
                }
            }
        }

        public override bool SetActive(string contentType)
        {
            // Returns false only when the tab matches but the tutor fails the top-two check, which
            // hides it; a non-matching tab returns true.
            if (base.SetActive(contentType))
            {
                if (!TutorManager.inst.IsTheTopTwoUnlock(this.info.index))
                {
                    if (transform.gameObject.activeSelf) transform.gameObject.SetActive(false);

                    return false;
                }

                // Layout groups are rebuilt only after the card is confirmed visible.
                SetLayout();
            }

            return true;
        }

        public override void FlushUI()
        {
            if (tutorControl == null)
            {
                Debug.LogError("tutor control is null !!!");
                return;
            }

            // Cleared on each refresh so only the branches below decide whether clicking shows a
            // message.
            message_OnClick = null;
            Color contentColor = new Color(blueColorR, blueColorG, blueColorB, blueColorA);

            string description = tutorControl.GetDescription;
            // Unlocked defaults: e.g. level 2 shows "Lv 2" and the effect value for level 2;
            // unlike customers there is no next-level column.
            string unlockLevelContent = $"Lv {tutorControl.GetLevel}";
            string unlockLevelBg = "bg_gezi_3";
            string effectValue = tutorControl.GetEffectValue_UI(1, tutorControl.GetLevel);

            string btnContentValue = "0";
            isUnlock = tutorControl.GetIsUnlock;

            bool btnShowActive = false;
            bool btnTextActive = false;
            bool effetContentActive = true;

            string btnBgName = "btn_chengse2";


            if (isUnlock)//已解锁
            {
                btnShowActive = true;

                // The model icon is made once, on the first refresh that finds the tutor unlocked.
                if (modelToIcon == null)
                    modelToIcon = new ModelToIcon(tutorControl.GetModelID, view._RawImg_Icon);

                // The upgrade cost passes through TryStringToString before display; a failure only
                // logs.
                if (!AuHelper.TryStringToString(tutorControl.GetUpgradeNeedValue, out btnContentValue))
                    Debug.LogError("<>转化失败");

                if (!tutorControl.GetIsCanUpgrade)
                {
                    // At max level _Tsfm_Top hides, the badge and button show key "20" and
                    // clicking tips key "28"; below max but not affordable, clicking tips key
                    // "22".
                    if (tutorControl.GetIsLevelMax)
                    {
                        message_OnClick = ConfigManager.inst.GetLanguage("28");
                        btnBgName = "btn_huise2";
                        btnShowActive = false;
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
                // Every locked tutor gets the key "39" badge on bg_gezi_4, set after this branch.
                btnTextActive = true;
                //通关条件显示
                if (TutorManager.inst.IsLastUnlock(info.index, out string[] values))
                {
                    // When IsLastUnlock holds, _Tsfm_Top is shown with the unlock price, and an
                    // unaffordable unlock tips key "21".
                    btnShowActive = true;

                    if (!tutorControl.GetIsCanUnlock)
                    {
                        btnBgName = "btn_huise2";
                        message_OnClick = ConfigManager.inst.GetLanguage("21");
                    }

                    if (!AuHelper.TryStringToString(tutorControl.GetUnlockNeedValue, out btnContentValue))
                        Debug.LogError("<>转化失败");
                }
                else
                {
                    // Otherwise values must have at least two entries: values[1] becomes both the
                    // red description and the click message, and the effect row hides.
                    contentColor = Color.red;
                    description = values[1];
                    message_OnClick = description;
                    effetContentActive = false;
                    btnBgName = "btn_huise2";
                }

                unlockLevelBg = "bg_gezi_4";
                unlockLevelContent = ConfigManager.inst.GetLanguage("39");
            }


            // Every write below compares first, so only changed text, colours, sprites and active
            // states are reassigned; sprite checks need an existing sprite.
            if (view._Text_Name.text != tutorControl.GetName)
                view._Text_Name.text = tutorControl.GetName;

            if (view._Text_Level.text != unlockLevelContent)
                view._Text_Level.text = unlockLevelContent;

            if (view._Img_LevelBg.sprite.name != unlockLevelBg)
                view._Img_LevelBg.sprite = LoadAssetManager.inst.LoadUISprite(unlockLevelBg);

            if (view._Text_Description.text != description)
                view._Text_Description.text = description;

            if (view._Text_Description.color != contentColor)
                view._Text_Description.color = contentColor;

            if (view._Text_EffectValue.text != effectValue)
                view._Text_EffectValue.text = effectValue;

            if (view._Tsfm_Top.gameObject.activeSelf != btnShowActive)
                view._Tsfm_Top.gameObject.SetActive(btnShowActive);

            if (view._Text_BtnUnlock.gameObject.activeSelf != btnTextActive)
                view._Text_BtnUnlock.gameObject.SetActive(btnTextActive);

            if (view._Img_BtnBg.sprite.name != btnBgName)
                view._Img_BtnBg.sprite = LoadAssetManager.inst.LoadUISprite(btnBgName);

            if (view._Text_BtnContent.text != btnContentValue)
                view._Text_BtnContent.text = btnContentValue;

            if (view._Tsfm_EffectContent.gameObject.activeSelf != effetContentActive)
                view._Tsfm_EffectContent.gameObject.SetActive(effetContentActive);
        }
    }
}
