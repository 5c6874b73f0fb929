/*
 * Drives the chapter management window, which has three tabs: dojo ("2"), consumer ("1") and tutor
 * ("0"). Init makes a toggle wrapper for each tab. Turning a toggle on calls SwitchContent, which
 * refreshes that tab's items and passes the tab type to every item built so far. Each tab's items
 * are created lazily from prefabs under one shared container and reused afterwards. Open selects
 * the dojo tab and subscribes to FLUSH_CHAPTER_MANAGER_UI, which re-runs SwitchContent for the
 * current tab; Close unsubscribes.
 */
using DG.Tweening;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIChapterManager : UIBase
{

    private const string contentType_Consumer = "1";
    private const string contentType_Tutor = "0";
    private const string contentType_Dojo = "2";
    public List<string> contentTypeList;
    /// <summary>
    /// Lists the tabs in the order dojo, consumer, tutor. This only sets the order in which parent
    /// buttons are created.
    /// </summary>
    public List<string> GetContentTypeList
    {
        get
        {
            if(contentTypeList == null)
            {
                contentTypeList = new List<string>() { contentType_Dojo,contentType_Consumer,contentType_Tutor};
            }
            return contentTypeList;
        }
    }

    private UIChapterManager_View view;

    /// <summary>
    /// Number of dojo items; they get uids 1 to 5.
    /// </summary>
    private const int childChapterAttributeCount = 5;
    private const string itemPrefabName_Common = "_ItemUIChapterManagerItem";
    private const string itemPrefabName_Tutor = "_ItemUIChapterManagerItem_Tutor";
    private const string itemPrefabName_Consumer = "_ItemUIChapterManagerItem_Consumer";
    private List<UIChapterManager_Item.Item_Common> childBtns_Common;
    private List<UIChapterManager_Item.Item_Tutor> childBtns_Tutor;
    private List<UIChapterManager_Item.Item_Consumer> childBtns_Consumer;
    private List<UIChapterManager_ParentBtn> parentBtns;
    /// <summary>
    /// The tab whose items were refreshed most recently; the flush event switches to it again.
    /// </summary>
    private string curContentType;
    public override void Init(Transform transform,UIType uiType)
    {
        base.Init(transform,uiType);

        view = new UIChapterManager_View(transform);

        view._Text_Title.text = SingletonTemplate<ConfigManager>.inst.GetLanguage("8");

        view._Btn_Back.onClick.AddListener(() => {
            Close();
        } );

        parentBtns = new List<UIChapterManager_ParentBtn>();

        for (int i = 0; i < GetContentTypeList.Count; i++)
        {
            // The tab id doubles as the child index in _Tsfm_TopBtns, so the top buttons must be
            // ordered tutor, consumer, dojo (indices 0, 1, 2).
            int contentUID = int.Parse(GetContentTypeList[i]);
            Transform cacheBtnTsfm = view._Tsfm_TopBtns.GetChild(contentUID);
            // The label's language key is id + 9: tutor uses 9, consumer 10 and dojo 11.
            UIChapterManager_ParentBtnInfo cacheInfo = new UIChapterManager_ParentBtnInfo() { 
                transform = cacheBtnTsfm,
                uid = contentUID.ToString(),
                name = SingletonTemplate<ConfigManager>.inst.GetLanguage((contentUID + 9).ToString()),
                onClick = SwitchContent,
                isON = false
            };

            parentBtns.Add(new UIChapterManager_ParentBtn(cacheInfo));
        }

        // Holds until Open switches to dojo.
        curContentType = contentType_Tutor;
    }

    /// <summary>
    /// Receives the tab id as an object, either from the toggle handler or from the flush event. An
    /// id outside the three types refreshes nothing, but ActiveItem still runs with it.
    /// </summary>
    private void SwitchContent(object contentUID)
    {
        curContentType = contentUID.ToString();

        switch (curContentType)
        {
            case contentType_Consumer:
                FlushUI_Consumer();
                break;
            case contentType_Tutor:
                FlushUI_Tutor();
                break;
            case contentType_Dojo:
                FlushUI_Dojo();
                break;
        }

        ActiveItem(curContentType);
    }

    /// <summary>
    /// Lists for tabs that have never been opened are null and are skipped.
    /// </summary>
    private void ActiveItem(string contentType)
    {
        if (childBtns_Common != null)
        {
            foreach (var item in childBtns_Common)
            {
                item.SetActive(contentType);
            }
        }
        if (childBtns_Consumer != null)
        {
            foreach (var item in childBtns_Consumer)
            {
                item.SetActive(contentType);
            }
        }
        if (childBtns_Tutor != null)
        {
            foreach (var item in childBtns_Tutor)
            {
                item.SetActive(contentType);
            }
        }
    }

    /// <summary>
    /// 刷新道场管理界面
    /// </summary>
    public void FlushUI_Dojo()
    {
        // The first call builds all five dojo items.
        foreach (var item in GetChildBtns_Common)
        {
            item.FlushUI();
        }
    }

    /// <summary>
    /// 刷新消费界面
    /// </summary>
    public void FlushUI_Consumer()
    {
        if (childBtns_Consumer == null)
        {
            childBtns_Consumer = new List<UIChapterManager_Item.Item_Consumer>();
        }

        // Grows the item list to match the consumer attributes and never shrinks it. Example: with
        // 3 items and 5 attributes, items 0–2 are reused and refreshed, while indices 3 and 4
        // create new items with uids 4 and 5. With fewer attributes than items, the extra items
        // are neither removed nor refreshed.
        List<ConsumerAttribute> controlAttributes = SingletonTemplate<ConsumerManager>.inst.GetControlAttributes;
        int controlAttributeCount = controlAttributes.Count;
        int childBtnCount = childBtns_Consumer.Count;
        GameObject cachePrefab = null;
        // The prefab is loaded only when new items are needed. Otherwise cachePrefab stays null
        // and the loop never instantiates.
        if (controlAttributeCount > childBtnCount)
        {
            cachePrefab = SingletonTemplate<LoadAssetManager>.inst.LoadPrefab(itemPrefabName_Consumer, LoadAssetManager.PrefabConfigDataType.UI);
        }
        for (int i = 0; i < controlAttributeCount; i++)
        {
            UIChapterManager_Item.Item_Consumer btn;
            if(i + 1 > childBtnCount)
            {
                GameObject go = GameObject.Instantiate(cachePrefab, view._Tsfm_Items);
                btn = new UIChapterManager_Item.Item_Consumer(contentType_Consumer, i+1, go.transform, controlAttributes[i], UIChapterManager_Item.ItemBase.ItemType.Consumer);
                childBtns_Consumer.Add(btn);
            }
            else
            {
                // A reused item keeps the attribute it was built with; only FlushUI runs on it.
                btn = childBtns_Consumer[i];
            }
            btn.FlushUI();

        }
    }

    /// <summary>
    /// 刷新家教
    /// </summary>
    public void FlushUI_Tutor()
    {
        if (childBtns_Tutor == null)
        {
            childBtns_Tutor = new List<UIChapterManager_Item.Item_Tutor>();
        }

        // Uses the same grow-only scheme as the consumer list, over TutorManager's controls.
        List<TutorControl> controlAttributes = SingletonTemplate<TutorManager>.inst.GetControls;
        int controlAttributeCount = controlAttributes.Count;
        int childBtnCount = childBtns_Tutor.Count;
        GameObject cachePrefab = null;
        if (controlAttributeCount > childBtnCount)
        {
            cachePrefab = SingletonTemplate<LoadAssetManager>.inst.LoadPrefab(itemPrefabName_Tutor, LoadAssetManager.PrefabConfigDataType.UI);
        }
        for (int i = 0; i < controlAttributeCount; i++)
        {
            UIChapterManager_Item.Item_Tutor btn;
            if (i + 1 > childBtnCount)
            {
                GameObject go = GameObject.Instantiate(cachePrefab, view._Tsfm_Items);
                btn = new UIChapterManager_Item.Item_Tutor(contentType_Tutor, i + 1, go.transform, controlAttributes[i], UIChapterManager_Item.ItemBase.ItemType.Tutor);
                childBtns_Tutor.Add(btn);
            }
            else
            {
                btn = childBtns_Tutor[i];
            }
            btn.FlushUI();

        }
    }

    public override void Open(object param)
    {
        base.Open(param);
        // Setting a toggle's isOn fires onValueChanged when the value changes, which can already
        // call SwitchContent for dojo. The direct call below also covers the case where the dojo
        // toggle was already on.
        foreach (var item in parentBtns)
        {
            item.FlushUI(contentType_Dojo);
        }
        SwitchContent(contentType_Dojo);
        // Each Open adds the listener and Close removes it.
        SingletonTemplate<EventManager>.inst.AddListener("FLUSH_CHAPTER_MANAGER_UI", FlushChapterManagerUI);
    }

    private void FlushChapterManagerUI(object param)
    {
        SwitchContent(curContentType);
    }

    public override void Close()
    {
        // Unsubscribes first, so flush events stop before the hide begins.
        SingletonTemplate<EventManager>.inst.RemoveListener("FLUSH_CHAPTER_MANAGER_UI", FlushChapterManagerUI);
        base.Close();
    }

    /// <summary>
    /// Builds the five dojo items on first access, with uids 1–5 and the dojo type. At creation
    /// they take no manager data.
    /// </summary>
    public List<UIChapterManager_Item.Item_Common> GetChildBtns_Common
    {
        get
        {
            if(childBtns_Common == null)
            {
                childBtns_Common = new List<UIChapterManager_Item.Item_Common>();
                GameObject cachePrefab = SingletonTemplate<LoadAssetManager>.inst.LoadPrefab(itemPrefabName_Common, LoadAssetManager.PrefabConfigDataType.UI);
                for (int i = 0; i < childChapterAttributeCount; i++)
                {
                    GameObject go = GameObject.Instantiate(cachePrefab, view._Tsfm_Items);
                    childBtns_Common.Add(new UIChapterManager_Item.Item_Common(contentType_Dojo, i + 1, go.transform, UIChapterManager_Item.ItemBase.ItemType.Common));
                }
            }

            return childBtns_Common;
        }
    }
}

/// <summary>
/// Gathers display data for a chapter attribute by uid. The name uses language key uid + 12 and the
/// content uid + 22, so uid 1 gives keys 13 and 23. The icon and unlock level come from the current
/// chapter control's attribute for that uid. unlock, canUnlcok and canUpgrade stay false here.
/// </summary>
public class UIChapterManager_ItemInfo
{
    public int uid;
    public string name;
    public ChapterControl control;
    public Transform transform;
    public ChapterAttribute attribute;
    public string icon;
    public string content;
    public int unlockNeedLevel;
    public bool unlock;
    public bool canUnlcok;
    public bool canUpgrade;
    public UIChapterManager_ItemInfo(int uid,Transform transform)
    {
        this.uid = uid;
        this.transform = transform;
        name = SingletonTemplate<ConfigManager>.inst.GetLanguage((uid + 12).ToString());
        control = SingletonBehaviour<ChapterManager>.inst.GetCurChapterControl;
        attribute = control.GetAttributeInfoDic[uid.ToString()];
        icon = attribute.iconName;
        unlockNeedLevel = attribute.unlockNeedLevel;
        string language = (uid + 22).ToString();
        content = SingletonTemplate<ConfigManager>.inst.GetLanguage(language);
    }
}

/// <summary>
/// Wraps one tab toggle: sets its label and passes the tab uid to onClick when the toggle turns on.
/// </summary>
public class UIChapterManager_ParentBtn
{
    private UIChapterManager_ParentBtnInfo info;

    private Text text_BtnName;
    private Toggle toggle;
    public UIChapterManager_ParentBtn(UIChapterManager_ParentBtnInfo info)
    {
        this.info = info;
        text_BtnName = this.info.transform.Find("Text_BtnName").GetComponent<Text>();
        text_BtnName.text = this.info.name;
        toggle = this.info.transform.GetComponent<Toggle>();
        // Only turning the toggle on triggers onClick, while isON records changes in both
        // directions.
        toggle.onValueChanged.AddListener((bool isOn) =>
        {
            if (isOn)
            {
                if (this.info.onClick != null)
                {
                    this.info.onClick(this.info.uid);
                }
            }
            this.info.isON = isOn;
        });

    }

    /// <summary>
    /// Turns the toggle on only for the matching uid and off for every other one. This fires
    /// onValueChanged wherever the state changes.
    /// </summary>
    public void FlushUI(string uid)
    {
        toggle.isOn = info.uid == uid;
    }
}

/// <summary>
/// Plain data for one tab button: its transform, uid string, label, handler and last toggle state.
/// </summary>
public class UIChapterManager_ParentBtnInfo
{
    public Transform transform;
    public string uid;
    public string name;
    public Handler onClick;
    public bool isON;
}
