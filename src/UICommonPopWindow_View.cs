/*
 * Looks up every element of the common pop-up prefab once from its root Transform, for
 * UICommonPopWindow to fill in and wire. Apart from _Img_Panel, all elements sit under _Tsfm_Bg,
 * and the text labels are children of their buttons, so the paths must follow that nesting. Find
 * returns null for a missing path, so each chained GetComponent or .gameObject throws here rather
 * than later.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class UICommonPopWindow_View
{
    public UnityEngine.UI.Image _Img_Panel;//1
    
    public UnityEngine.Transform _Tsfm_Bg;//1
    public UnityEngine.UI.Image _Img_Bg;//2
    public UnityEngine.UI.Text _Text_Title;//2
    public UnityEngine.UI.Button _Btn_Back;//2
    public UnityEngine.UI.Text _Text_BtnBack;//3
    public UnityEngine.UI.Image _Img_BackBtnBg;//3 
    public UnityEngine.UI.Text _Text_message;//2
    public UnityEngine.UI.Button _Btn_Ok;//2
    public UnityEngine.UI.Text _Text_Ok;//3
    public UnityEngine.UI.Button _Btn_Cancel;//2
    public UnityEngine.UI.Text _Text_Cance;//3
    public GameObject _GO_Input;//3
    public UnityEngine.UI.InputField _InputField_Content;//4

    public UICommonPopWindow_View(Transform transform)
    {
        _Img_Panel=transform.Find("_Img_Panel").GetComponent<UnityEngine.UI.Image>();
        
        _Tsfm_Bg=transform.Find("_Tsfm_Bg");
        _Img_Bg=transform.Find("_Tsfm_Bg/_Img_Bg").GetComponent<UnityEngine.UI.Image>();
        _Text_Title=transform.Find("_Tsfm_Bg/_Text_Title").GetComponent<UnityEngine.UI.Text>();
        _Btn_Back=transform.Find("_Tsfm_Bg/_Btn_Back").GetComponent<UnityEngine.UI.Button>();
        _Text_BtnBack=transform.Find("_Tsfm_Bg/_Btn_Back/_Text_BtnBack").GetComponent<UnityEngine.UI.Text>();
        _Img_BackBtnBg=transform.Find("_Tsfm_Bg/_Btn_Back/_Img_BackBtnBg").GetComponent<UnityEngine.UI.Image>();
        _Text_message=transform.Find("_Tsfm_Bg/_Text_message").GetComponent<UnityEngine.UI.Text>();
        _Btn_Ok=transform.Find("_Tsfm_Bg/_Btn_Ok").GetComponent<UnityEngine.UI.Button>();
        _Text_Ok=transform.Find("_Tsfm_Bg/_Btn_Ok/_Text_Ok").GetComponent<UnityEngine.UI.Text>();
        _Btn_Cancel=transform.Find("_Tsfm_Bg/_Btn_Cancel").GetComponent<UnityEngine.UI.Button>();
        _Text_Cance=transform.Find("_Tsfm_Bg/_Btn_Cancel/_Text_Cance").GetComponent<UnityEngine.UI.Text>();
        // _GO_Input is stored as a GameObject, since the window only toggles its active state. The
        // input field is its child, so hiding the group also hides the field.
        _GO_Input=transform.Find("_Tsfm_Bg/_GO_Input").gameObject;
        _InputField_Content=transform.Find("_Tsfm_Bg/_GO_Input/_InputField_Content").GetComponent<UnityEngine.UI.InputField>();
    }
}
