/*
 * Looks up the world map screen's parts once, by fixed child paths. A missing path leaves null in
 * a Transform field, or throws where GetComponent is called on it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIWorldMap_View
{
    public Image _Img_Bg;
    public Transform _Tsfm_Window;
    public Transform _Tsfm_Content;
    public Transform _Tsfm_Top;
    public Text _Text_Title;
    public Button _Btn_Back;
    public Transform _Tsfm_Down;

    public UIWorldMap_View(Transform transform)
    {
        _Img_Bg = transform.Find("_Img_Bg").GetComponent<Image>();
        _Tsfm_Window = transform.Find("_Tsfm_Window");
        _Tsfm_Content = transform.Find("_Tsfm_Window/ScrollViewContent/Viewport/_Tsfm_Content");
        _Tsfm_Top = transform.Find("_Tsfm_Window/_Tsfm_Top");
        _Text_Title = transform.Find("_Tsfm_Window/_Tsfm_Top/_Text_Title").GetComponent<Text>();
        _Btn_Back = transform.Find("_Tsfm_Window/_Tsfm_Top/_Btn_Back").GetComponent<Button>();
        _Tsfm_Down = transform.Find("_Tsfm_Window/_Tsfm_Down");
    }
}
