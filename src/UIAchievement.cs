/*
 * Achievement screen built on UIBase. Init builds the view, sets the localized title and wires the
 * back button to Close. Open refreshes every row. Rows are created on the first refresh, one per
 * achievement control from AchievementManager, by cloning a UI prefab under the scroll content.
 * The same rows are reused on later opens.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 成就界面
/// </summary>
public class UIAchievement : UIBase
{
    /// <summary>
    /// 预制体Item名字
    /// </summary>
    private const string prefabName = "_ItemUIAchievementItem";
    /// <summary>
    /// Must exist before the first refresh, because rows are cloned under view._Tsfm_Items.
    /// </summary>
    UIAchievement_View view;

    /// <summary>
    /// Built once and then kept. If the prefab is missing it stays null, so the next access tries
    /// again.
    /// </summary>
    List<UIAchievementItem> achievementItems;
    /// <summary>
    /// 获取UIAchievementItem预制体列表
    /// </summary>
    /// <returns></returns>
    List<UIAchievementItem> GetUIAchievementItems
    {
        get
        {
            if (achievementItems == null)
            {
                achievementItems = new List<UIAchievementItem>();
                var controlList = SingletonBehaviour<AchievementManager>.inst.GetAchievementControlList;
                GameObject itemObj = SingletonTemplate<LoadAssetManager>.inst.LoadPrefab(prefabName, LoadAssetManager.PrefabConfigDataType.UI);
                if (itemObj == null)
                {
                    Debug.LogError("<" + prefabName + ">" + "  这个预制体没有找到！");
                    // A missing prefab logs an error and returns null without caching anything.
                    return null;
                }

                for (int i = 0; i < controlList.Count; i++)
                {
                    // Each clone is paired with the control at the same list index.
                    var item = new UIAchievementItem(Instantiate(itemObj.transform, view._Tsfm_Items), controlList[i]);
                    achievementItems.Add(item);
                }
            }
            return achievementItems;
        }

    }

    public override void Init(Transform transform,UIType uiType)
    {
        // The view is built before base.Init.
        view = new UIAchievement_View(transform);
        base.Init(transform, uiType);
        view._Text_Title.text = SingletonTemplate<ConfigManager>.inst.GetLanguage("UIAchievementTitle");
        view._Btn_Back.onClick.AddListener(Close);
    }

    public override void Open(object param)
    {
        base.Open(param);
        // Passing true makes completed achievements hide at once instead of after the delayed
        // hide.
        FlushUI();
    }

    void FlushUI()
    {
        foreach (var item in GetUIAchievementItems)
        {
            item.FlushUI(true);
        }
    }

    public override void Close()
    {
        base.Close();
    }
}

/// <summary>
/// 界面部分
/// </summary>
public class UIAchievement_View
{
    public Image _Img_Bg;
    public Transform _Tsfm_Window;
    public Text _Text_Title;
    public Button _Btn_Back;
    public ScrollRect _ScrollRect_Content;
    public Transform _Tsfm_Items;
    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="transform"></param>
    public UIAchievement_View(Transform transform)
    {
        // The Find paths are fixed relative to the screen root. If a child in the prefab is
        // renamed, Find returns null and the GetComponent call on it throws.
        _Img_Bg = transform.Find("_Img_Bg").GetComponent<Image>();
        _Tsfm_Window = transform.Find("_Tsfm_Window");
        _Text_Title = transform.Find("_Tsfm_Window/Top/_Text_Title").GetComponent<Text>();
        _Btn_Back = transform.Find("_Tsfm_Window/Top/_Btn_Back").GetComponent<Button>();
        _ScrollRect_Content = transform.Find("_Tsfm_Window/Content/_ScrollRect_Content").GetComponent<ScrollRect>();
        _Tsfm_Items = transform.Find("_Tsfm_Window/Content/_ScrollRect_Content/Viewport/_Tsfm_Items");
    }
}
