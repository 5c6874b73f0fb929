/*
 * Card for a chapter attribute item that is first unlocked and then upgraded with the current
 * chapter's coins. The constructor builds the view and an Info from the uid, loads the icon and
 * name, and hooks OnClick to pointer-down. FlushUI copies the attribute's unlock and upgrade state
 * into Info and redraws the content text, button label and button style. OnClick acts on those
 * cached flags and then calls FlushUI again, so FlushUI must run once before the first click.
 */
using UnityEngine;

namespace UIChapterManager_Item
{
    public class Item_Common : ItemBase
    {
        UIChapterManagerItem_View view;
        /// <summary>
        /// Uses the base constructor that sets nothing, so layoutGroups stays null and SetLayout
        /// does nothing for this card; info is built here instead.
        /// </summary>
        public Item_Common(string contentType, int uid, Transform transform, ItemType type = ItemType.Common) 
            : base(contentType, uid, transform, type)
        {
            this.transform = transform;
            this.view = new UIChapterManagerItem_View(transform);
            info = new Info(uid, transform) { contentType = contentType };

            view._Img_Icon.sprite = LoadAssetManager.inst.LoadUISprite(info.icon);
            view._Text_ItemName.text = info.name;

            // If the button has no Button_Au component the listener is skipped and the card never
            // reacts to clicks.
            view._Btn_OnClick.transform.GetComponent<Button_Au>()?.callBackOnPointerDown.AddListener(OnClick);
        }
        
        void OnClick()
        {
            if (info.unlock)
            {
                if (!info.canUpgrade)
                {
                    string message = ConfigManager.inst.GetLanguage("22");
                    UIManager.inst.OnOpen(UIType.UITip, UILayer.Top, message);

                    return;
                }

                // The callback receives the upgrade cost, deducts it from the chapter's coins,
                // reports the spend with a coin source picked by attribute uid, then broadcasts
                // FLUSH_CHAPTER_MANAGER_UI.
                info.attribute.Upgrade(new Handler((object upgradeNeed) =>
                {
                    string need = upgradeNeed.ToString();
                    info.control.MinusCoin = need;
                    CommonEnum.MT_source_UseCoin source = default;
                    // Only uids 1–5 and 101–103 have a source; any other uid reports the enum's
                    // default value.
                    switch (info.attribute.uid)
                    {
                        case 1:
                            source = CommonEnum.MT_source_UseCoin.AttributeItem1;
                            break;
                        case 2:
                            source = CommonEnum.MT_source_UseCoin.AttributeItem2;
                            break;
                        case 3:
                            source = CommonEnum.MT_source_UseCoin.AttributeItem3;
                            break;
                        case 4:
                            source = CommonEnum.MT_source_UseCoin.AttributeItem4;
                            break;
                        case 5:
                            source = CommonEnum.MT_source_UseCoin.AttributeItem5;
                            break;
                        case 101:
                            source = CommonEnum.MT_source_UseCoin.AttributeItem101;
                            break;
                        case 102:
                            source = CommonEnum.MT_source_UseCoin.AttributeItem102;
                            break;
                        case 103:
                            source = CommonEnum.MT_source_UseCoin.AttributeItem103;
                            break;
                    }
                    AuHelper.MtTack("useCoin", upgradeNeed, (int)source, info.control.soleID);

                    EventManager.inst.Dispatch("FLUSH_CHAPTER_MANAGER_UI", null);
                }));
            }
            else
            {
                if (!info.canUnlcok)
                {
                    string message = ConfigManager.inst.GetLanguage("21");
                    UIManager.inst.OnOpen(UIType.UITip, UILayer.Top, message);

                    return;
                }

                info.attribute.Unlock(new Handler((object upgradeNeed) => 
                {

                }));
            }

            // Runs after either branch so the card reflects the new state straight away.
            FlushUI();
        }

        public override void FlushUI()
        {
            // A locked attribute is unlocked automatically once the chapter level allows it, so a
            // refresh can switch the card to the upgrade layout.
            if (!info.attribute.GetIsUnlock)
            {
                info.canUnlcok = info.attribute.GetCanUnlock(info.control.GetLevel);

                if (info.canUnlcok)
                    info.attribute.Unlock(null);
            }

            info.unlock = info.attribute.GetIsUnlock;

            if (!view._Text_Content.text.Equals(info.content))
            {
                // The content template gets the attribute's other value as {0} and the literal 1
                // as {1}.
                view._Text_Content.text = string.Format(info.content, info.attribute.GetOtherValue_UI, 1);
            }

            string btnContentValue;
            var curChapterControl = ChapterManager.inst.GetCurChapterControl;

            if (info.unlock)//已解锁
            {
                ShowUpgrade(true);

                // Checks affordability against the chapter's current coins and hands back the
                // button label through btnContentValue.
                info.canUpgrade = info.attribute.GetCanUpgrade(curChapterControl.GetCoin, out btnContentValue);
                BtnCanOnClick(info.canUpgrade);

                if (!view._Text_BtnValue.text.Equals(btnContentValue))
                {
                    view._Text_BtnValue.text = btnContentValue;
                }
            }
            else//未解锁
            {
                ShowUpgrade(false);

                info.canUnlcok = info.attribute.GetCanUnlock(info.control.GetLevel);
                BtnCanOnClick(info.canUnlcok);

                // Locked cards show the required level through language key "19", e.g.
                // unlockNeedLevel 8 fills {0} with 8.
                btnContentValue = string.Format(ConfigManager.inst.GetLanguage("19"), info.unlockNeedLevel);

                if (!view._Text_UnlcokContent.text.Equals(btnContentValue))
                {
                    view._Text_UnlcokContent.text = btnContentValue;
                }
            }
        }

        /// <summary>
        /// Keeps the upgrade and unlock panels mutually exclusive: showing one always hides the
        /// other.
        /// </summary>
        void ShowUpgrade(bool isShow)
        {
            if (view._Tsfm_Upgrad.gameObject.activeSelf != isShow)
                view._Tsfm_Upgrad.gameObject.SetActive(isShow);

            if (view._Tsfm_Unlock.gameObject.activeSelf == isShow)
                view._Tsfm_Unlock.gameObject.SetActive(!isShow);
        }

        void BtnCanOnClick(bool isCan)
        {
            string btnBgName = "btn_chengse";
            if (!isCan)
                btnBgName = "btn_huise";

            // Compares sprite names to skip reloading an unchanged background; the image must
            // already hold a sprite.
            if (!view._Img_BtnBg.sprite.name.Equals(btnBgName))
            {
                view._Img_BtnBg.sprite = LoadAssetManager.inst.LoadUISprite(btnBgName);
            }
        }
    }
}
