/*
 * Resolves every part of a chapter row once, by fixed path, at construction. Each lookup calls
 * gameObject or GetComponent, so a missing path fails in the constructor rather than during Show.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIWorldMapItem_View
{
    /// <summary>
    /// Parent of all the unlocked-row parts below, so deactivating it hides the progress bar,
    /// reward button, output, icon and title together.
    /// </summary>
    public GameObject _GO_Unlock_Mask;
    public Image _Img_ProgressBg;
    public Image _Img_ProgressFli;
    public Text _Text_ProgressValue;
    /// <summary>
    /// Reward button parts: two state objects, a label and a type icon. Show does not set any of
    /// them.
    /// </summary>
    public Button _Btn_Reward;
    public GameObject _GO_CanGetReward;
    public GameObject _GO_NotGetReward;
    public Text _Text_BtnReward;
    public Image _Img_BtnRewardTypeIcon;
    public Text _Text_OutputTypeName;
    public Text _Text_OutputValue;
    public Text _Text_ProgressTitle;
    public Image _Img_Icon;
    public Text _Text_Title;
    /// <summary>
    /// Sibling of the mask with its own text. It is shown only for locked chapters.
    /// </summary>
    public GameObject _GO_NotUnlock;
    public Text _Text_NotUnlock;

    public UIWorldMapItem_View(Transform transform)
    {
        _GO_Unlock_Mask = transform.Find("_GO_Unlock_Mask").gameObject;
        _Img_ProgressBg = transform.Find("_GO_Unlock_Mask/Progress/_Img_ProgressBg").GetComponent<Image>();
        _Img_ProgressFli = transform.Find("_GO_Unlock_Mask/Progress/_Img_ProgressFli").GetComponent<Image>();
        _Text_ProgressValue = transform.Find("_GO_Unlock_Mask/Progress/_Text_ProgressValue").GetComponent<Text>();
        _Btn_Reward = transform.Find("_GO_Unlock_Mask/_Btn_Reward").GetComponent<Button>();
        _GO_CanGetReward = transform.Find("_GO_Unlock_Mask/_Btn_Reward/_GO_CanGetReward").gameObject;
        _GO_NotGetReward = transform.Find("_GO_Unlock_Mask/_Btn_Reward/_GO_NotGetReward").gameObject;
        _Text_BtnReward = transform.Find("_GO_Unlock_Mask/_Btn_Reward/_Text_BtnReward").GetComponent<Text>();
        _Img_BtnRewardTypeIcon = transform.Find("_GO_Unlock_Mask/_Btn_Reward/_Img_BtnRewardTypeIcon").GetComponent<Image>();
        _Text_OutputTypeName = transform.Find("_GO_Unlock_Mask/_Text_OutputTypeName").GetComponent<Text>();
        // The output value text is a child of the output name label, not a direct child of the
        // mask.
        _Text_OutputValue = transform.Find("_GO_Unlock_Mask/_Text_OutputTypeName/_Text_OutputValue").GetComponent<Text>();
        _Text_ProgressTitle = transform.Find("_GO_Unlock_Mask/_Text_ProgressTitle").GetComponent<Text>();
        _Img_Icon = transform.Find("_GO_Unlock_Mask/_Img_Icon").GetComponent<Image>();
        _Text_Title = transform.Find("_GO_Unlock_Mask/TitleBg/_Text_Title").GetComponent<Text>();
        _GO_NotUnlock = transform.Find("_GO_NotUnlock").gameObject;
        _Text_NotUnlock = transform.Find("_GO_NotUnlock/_Text_NotUnlock").GetComponent<Text>();
    }
}
