/*
 * Shows the world map screen. On each open it walks the ChapterManager's chapters in dictionary
 * order, builds a UIWorldMapItemInfo for each one and shows it in a pooled row. The pool grows
 * from a prefab as needed.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class UIWorldMap : UIBase
{
    private UIWorldMap_View view;
    private const string itemPrefabName = "_ItemUIWorldMapItem";

    List<UIWorldMapItem> items;
    public List<UIWorldMapItem> GetItems
    {
        get
        {
            if (items == null)
            {
                items = new List<UIWorldMapItem>();
            }
            return items;
        }
    }

    /// <summary>
    /// Takes a 1-based index and creates rows until that index exists. For example, with 2 rows,
    /// GetItem(5) turns the index into 4, the loop adds 4 - 2 + 1 = 3 rows to make 5, and it
    /// returns the fifth.
    /// </summary>
    public UIWorldMapItem GetItem(int index)
    {
        index--;
        var _itemCount = GetItems.Count;
        if (_itemCount <= index)
        {
            var _prefab = SingletonTemplate<LoadAssetManager>.inst.LoadPrefab(itemPrefabName, LoadAssetManager.PrefabConfigDataType.UI);

            for (int i = 0; i <= index - _itemCount; i++)
            {
                var _itemClone = Object.Instantiate(_prefab, view._Tsfm_Content).transform;
                var item = new UIWorldMapItem(_itemClone);
                items.Add(item);
            }
        }

        return GetItems[index];
    }

    public override void Init(Transform transform, UIType uiType)
    {
        // The view is built before base.Init, and the back button only calls Close.
        view = new UIWorldMap_View(transform);
        base.Init(transform, uiType);

        view._Btn_Back.onClick.AddListener(() =>
        {
            Close();
        });
        view._Text_Title.text = SingletonTemplate<ConfigManager>.inst.GetLanguage("33");
    }

    public override void Open(object param)
    {
        base.Open(param);

        var _enumerator = SingletonBehaviour<ChapterManager>.inst.GetChapterControlDic.GetEnumerator();
        var _index = 0;
        while (_enumerator.MoveNext())
        {
            var _info = new UIWorldMapItemInfo(_enumerator.Current.Value);
            _index++;
            GetItem(_index).Show(_info);

            // The first locked chapter is still shown, then the walk stops, so the list ends with
            // one locked row.
            if (!_enumerator.Current.Value.isUnlock)
            {
                break;
            }
        }
    }

    public override void Close()
    {
        base.Close();
    }
}
