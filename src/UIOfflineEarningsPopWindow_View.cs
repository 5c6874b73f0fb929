/*
 * Finds the offline earnings popup's title, back button, level texts and the two claim buttons
 * with their amount texts by fixed paths. Every path except the window root starts under
 * _Tsfm_Window.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UI 离线收益窗口调度
/// </summary>
public class UIOfflineEarningsPopWindow_View 
{
    public Transform _Tsfm_Window;
    public Text _Text_Title;
    public Button _Btn_Back;

    public Text _Text_CurLevel;
    public Text _Text_NextLevel;

    public Button _Btn_ADsGetCoin;
    public Text _Text_ADsTips;
    public Text _Text_ADsGetCoin;

    public Button _Btn_CommonGetCoin;
    public Text _Text_CommonGetCoin;

    /// <summary>
    /// The ad tip text is nested under ADsTips inside the ads button, and a missing child makes
    /// Find return null, so GetComponent throws.
    /// </summary>
    public UIOfflineEarningsPopWindow_View(Transform transform)
    {
        this._Tsfm_Window = transform.Find("_Tsfm_Window");
        this._Text_Title = transform.Find("_Tsfm_Window/_Text_Title").GetComponent<Text>();
        this._Btn_Back = transform.Find("_Tsfm_Window/_Btn_Back").GetComponent<Button>();

        this._Text_CurLevel = transform.Find("_Tsfm_Window/LevelContainer/_Text_CurLevel").GetComponent<Text>();
        this._Text_NextLevel = transform.Find("_Tsfm_Window/LevelContainer/_Text_NextLevel").GetComponent<Text>();

        this._Btn_ADsGetCoin = transform.Find("_Tsfm_Window/_Btn_ADsGetCoin").GetComponent<Button>();
        this._Text_ADsTips = transform.Find("_Tsfm_Window/_Btn_ADsGetCoin/ADsTips/_Text_ADsTips").GetComponent<Text>();
        this._Text_ADsGetCoin = transform.Find("_Tsfm_Window/_Btn_ADsGetCoin/_Text_ADsGetCoin").GetComponent<Text>();

        this._Btn_CommonGetCoin = transform.Find("_Tsfm_Window/_Btn_CommonGetCoin").GetComponent<Button>();
        this._Text_CommonGetCoin = transform.Find("_Tsfm_Window/_Btn_CommonGetCoin/_Text_CommonGetCoin").GetComponent<Text>();
    }
}
