/*
 * Finds the guide popup's children by fixed paths below the popup root. The text sits inside its
 * background, which sits under _GO_NarrateContetn, and the icon is nested inside the text.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGuide_View
{
    public Image _Img_Bg;
    public GameObject _GO_NarrateContetn;
    public Image _Img_NarrateContetnBg;
    public Text _Text_NarrateContetn;
    public Image _Img_Icon;
    public Text _Text_Close;
    public Button _Btn_OnClick;

    /// <summary>
    /// A renamed or moved child makes Find return null, and the GetComponent call on it throws.
    /// </summary>
    public UIGuide_View(Transform transform)
    {
        this._Img_Bg = transform.Find("_Img_Bg").GetComponent<Image>();
        this._GO_NarrateContetn = transform.Find("_GO_NarrateContetn").gameObject;
        this._Img_NarrateContetnBg = transform.Find("_GO_NarrateContetn/_Img_NarrateContetnBg").GetComponent<Image>();
        this._Text_NarrateContetn = transform.Find("_GO_NarrateContetn/_Img_NarrateContetnBg/_Text_NarrateContetn").GetComponent<Text>();
        this._Img_Icon = transform.Find("_GO_NarrateContetn/_Img_NarrateContetnBg/_Text_NarrateContetn/_Img_Icon").GetComponent<Image>();
        this._Text_Close = transform.Find("_GO_NarrateContetn/_Text_Close").GetComponent<Text>();
        this._Btn_OnClick = transform.Find("_Btn_OnClick").GetComponent<Button>();
    }
}
