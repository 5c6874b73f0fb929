/*
 * Holds references to the widgets of one achievement row, found by fixed child paths under the
 * given transform. The paths must match the prefab hierarchy. A missing path makes Find return
 * null, and the GetComponent call after it then throws, so construction fails at the first
 * mismatch.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class UIAchievementItem_View
{

    public Text _Text_Describe;
    public Image _Img_MoneyIcon;
    public ParticleSystem _ParticleSystem_Effect_GetReward;
    public Text _Text_MoneyName;
    public Text _Text_MoneyValue;
    public Image _Img_ProgressBar;
    public Text _Text_ProgressValue;
    public GameObject _GO_RewrdProgressComplet;
    public Button _Btn_GetRewrd;
    public Image _Img_BtnBg;
    public Text _Text_BtnGetReward;

    public UIAchievementItem_View(Transform transform)
    {
        _Text_Describe = transform.Find("_Text_Describe").GetComponent<Text>();
        _Img_MoneyIcon = transform.Find("_Img_MoneyIcon").GetComponent<Image>();
        // The reward particle system sits deep under the money icon's Effect child, not directly
        // under the row.
        _ParticleSystem_Effect_GetReward = transform.Find("_Img_MoneyIcon/Effect/_ParticleSystem_Effect_GetReward").GetComponent<ParticleSystem>();
        _Text_MoneyName = transform.Find("_Text_MoneyName").GetComponent<Text>();
        _Text_MoneyValue = transform.Find("_Text_MoneyValue").GetComponent<Text>();
        _Img_ProgressBar = transform.Find("RewardContent/_Img_ProgressBar").GetComponent<Image>();
        _Text_ProgressValue = transform.Find("RewardContent/_Text_ProgressValue").GetComponent<Text>();
        // Kept as a GameObject rather than a component, unlike the other fields.
        _GO_RewrdProgressComplet = transform.Find("RewardContent/_GO_RewrdProgressComplet").gameObject;
        _Btn_GetRewrd = transform.Find("_Btn_GetRewrd").GetComponent<Button>();
        _Img_BtnBg = transform.Find("_Btn_GetRewrd/_Img_BtnBg").GetComponent<Image>();
        _Text_BtnGetReward = transform.Find("_Btn_GetRewrd/_Text_BtnGetReward").GetComponent<Text>();
    }
}
