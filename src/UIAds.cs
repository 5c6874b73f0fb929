/*
 * Pairs a UIAds window with its view. The view caches the ad button, its background image and its
 * label from fixed paths under btnParent.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIAds : UIBase
{
    private UIAds_View view;
    public UIAds(GameObject go) : base(go)
	{
        // The view is built in the constructor from the component's own transform, not in Init.
        view = new UIAds_View(base.transform);
    }
}


/// <summary>
/// UIAds
/// </summary>
public class UIAds_View
{

    public Button _Btn_UIAds_Type1;
    public UnityEngine.UI.Image _Img_Bg;
    public Text _Text_BtnName;

    public UIAds_View(Transform transform)
    {
        _Btn_UIAds_Type1 = transform.Find("btnParent/_Btn_UIAds_Type1").GetComponent<Button>();
        _Img_Bg = transform.Find("btnParent/_Btn_UIAds_Type1/_Img_Bg").GetComponent<Image>();
        _Text_BtnName = transform.Find("btnParent/_Btn_UIAds_Type1/_Img_Bg/_Text_BtnName").GetComponent<Text>();
    }
}
