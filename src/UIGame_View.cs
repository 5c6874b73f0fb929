/*
 * Resolves the HUD's child objects by fixed hierarchy paths under the root transform it is given
 * and holds them as public fields. UIGame builds one in Init and reads these fields for all its
 * updates.
 */
using UnityEngine;
using UnityEngine.UI;
public class UIGame_View
{
    /// <summary>
    /// Top bar: the left container holds the token count and the top-left button, the middle
    /// container the coin count.
    /// </summary>
    public Transform _Tsfm_Top;
    public GameObject _GO_TopContainerLeft;
    public Text _Text_TopLeftNumber;

    public Button _Btn_TopLeftBtn;
    public GameObject _GO_Effect_GetDiamond_Wind;

    public GameObject _GO_TopContainerMiddle;
    public Text _Text_TopMiddleNumber;

    /// <summary>
    /// Level-up button with its experience bar, level label, red dot and double-experience badge.
    /// </summary>
    public Button _Btn_LevelUp;
    public Image _Img_TopRight_Bar;
    public Text _Text_TopRight_LevelNumber;
    public Image _Img_Red_LevelUp;
    public GameObject _GO_DoubleExp;
    public Text _Text_;
    public GameObject _GO_BtnLevelUp_ImgBtnBg_mask;
    /// <summary>
    /// Parent whose children become the top-right ad buttons; its child count must match UIGame's
    /// ad sort list.
    /// </summary>
    public Transform _Tsfm_TopRightADs;

    /// <summary>
    /// Top-left column of the setting, scene and achievement buttons, each with a red-dot image.
    /// </summary>
    public Transform _Tsfm_TopLeft;
    public Button _Btn_Setting;
    public Image _Img_Red_Setting;
    public Button _Btn_WitchScene;
    public Image _Img_Red_WitchScene;
    public Button _Btn_Achievement;
    public Image _Img_Red_Achievement;


    public Transform _Tsfm_Down;

    /// <summary>
    /// Each child of this row becomes an attribute button in UIGame.
    /// </summary>
    public Transform _Tsfm_DownBtns;

    /// <summary>
    /// Double-experience group: countdown container and label, turntable button, red dot and
    /// particle effect.
    /// </summary>
    public Transform _Tsfm_ADs2Mulriple;
    public Transform _Tsfm_ADs2MulripleTime;
    public Text _Text_ADs2Mulriple;
    public Button _Btn_ADs2Mulriple;
    public Image _Img_Red_ADs2Mulriple;
    public ParticleSystem _ParticleSystem_ADs2Mulriple;


    public Transform _Tsfm_OtherLevelUpPop;
    public Button _Btn_OtherLevelUpPop;
    public Image _Img_Red_OtherLevelUpPop;

    /// <summary>
    /// Root of the reward-coin particle systems, followed by the effect toggled by the device
    /// speed-up event.
    /// </summary>
    public Transform _Tsfm_RewardCoinEffect;
    public GameObject _GO_Effect_SpeedUp_UseDevice;

    /// <summary>
    /// Every path is relative to the given root. Transform.Find returns null for a missing path, so
    /// a lookup followed by gameObject or GetComponent throws there, while plain Transform fields
    /// are left null; renaming a prefab child means updating its path here.
    /// </summary>
    public UIGame_View(Transform transform)
    {
        _Tsfm_Top = transform.Find("_Tsfm_Top");
        _GO_TopContainerLeft = transform.Find("_Tsfm_Top/Container/_GO_TopContainerLeft").gameObject;
        _Text_TopLeftNumber = transform.Find("_Tsfm_Top/Container/_GO_TopContainerLeft/_Text_TopLeftNumber").GetComponent<Text>();

        _Btn_TopLeftBtn = transform.Find("_Tsfm_Top/Container/_GO_TopContainerLeft/_Btn_TopLeftBtn").GetComponent<Button>();
        _GO_Effect_GetDiamond_Wind = transform.Find("_Tsfm_Top/Container/_GO_TopContainerLeft/_GO_Effect_GetDiamond_Wind").gameObject;

        _GO_TopContainerMiddle = transform.Find("_Tsfm_Top/Container/_GO_TopContainerMiddle").gameObject;
        _Text_TopMiddleNumber = transform.Find("_Tsfm_Top/Container/_GO_TopContainerMiddle/_Text_TopMiddleNumber").GetComponent<Text>();

        _Btn_LevelUp = transform.Find("_Tsfm_Top/Container/Right/_Btn_LevelUp").GetComponent<Button>();
        _Img_TopRight_Bar = transform.Find("_Tsfm_Top/Container/Right/_Btn_LevelUp/Image_Bg/_Img_TopRight_Bar").GetComponent<Image>();
        _Text_TopRight_LevelNumber = transform.Find("_Tsfm_Top/Container/Right/_Btn_LevelUp/_Text_TopRight_LevelNumber").GetComponent<Text>();
        _Img_Red_LevelUp = transform.Find("_Tsfm_Top/Container/Right/_Btn_LevelUp/_Img_Red_LevelUp").GetComponent<Image>();
        _GO_DoubleExp = transform.Find("_Tsfm_Top/Container/Right/_Btn_LevelUp/_GO_DoubleExp").gameObject;
        _Text_ = transform.Find("_Tsfm_Top/Container/Right/_Btn_LevelUp/_GO_DoubleExp/_Text_").GetComponent<Text>();
        _GO_BtnLevelUp_ImgBtnBg_mask = transform.Find("_Tsfm_Top/Container/Right/_GO_BtnLevelUp_ImgBtnBg_mask").gameObject;
        // This one sits directly under _Tsfm_Top, not under Container.
        _Tsfm_TopRightADs = transform.Find("_Tsfm_Top/_Tsfm_TopRightADs");


        _Tsfm_TopLeft = transform.Find("_Tsfm_Top/_Tsfm_TopLeft");
        _Btn_Setting = transform.Find("_Tsfm_Top/_Tsfm_TopLeft/_Btn_Setting").GetComponent<Button>();
        _Img_Red_Setting = transform.Find("_Tsfm_Top/_Tsfm_TopLeft/_Btn_Setting/_Img_Red_Setting").GetComponent<Image>();
        _Btn_WitchScene = transform.Find("_Tsfm_Top/_Tsfm_TopLeft/_Btn_WitchScene").GetComponent<Button>();
        _Img_Red_WitchScene = transform.Find("_Tsfm_Top/_Tsfm_TopLeft/_Btn_WitchScene/_Img_Red_WitchScene").GetComponent<Image>();
        _Btn_Achievement = transform.Find("_Tsfm_Top/_Tsfm_TopLeft/_Btn_Achievement").GetComponent<Button>();
        _Img_Red_Achievement = transform.Find("_Tsfm_Top/_Tsfm_TopLeft/_Btn_Achievement/_Img_Red_Achievement").GetComponent<Image>();

        _Tsfm_Down = transform.Find("_Tsfm_Down");
        _Tsfm_DownBtns = transform.Find("_Tsfm_Down/_Tsfm_DownBtns");


        // These paths pass through an intermediate DownRight object that has no field of its own.
        _Tsfm_ADs2Mulriple = transform.Find("_Tsfm_Down/DownRight/_Tsfm_ADs2Mulriple");
        _Tsfm_ADs2MulripleTime = transform.Find("_Tsfm_Down/DownRight/_Tsfm_ADs2Mulriple/_Tsfm_ADs2MulripleTime");
        _Text_ADs2Mulriple = transform.Find("_Tsfm_Down/DownRight/_Tsfm_ADs2Mulriple/_Tsfm_ADs2MulripleTime/_Text_ADs2Mulriple").GetComponent<Text>();
        _Btn_ADs2Mulriple = transform.Find("_Tsfm_Down/DownRight/_Tsfm_ADs2Mulriple/_Btn_ADs2Mulriple").GetComponent<Button>();
        _Img_Red_ADs2Mulriple = transform.Find("_Tsfm_Down/DownRight/_Tsfm_ADs2Mulriple/_Img_Red_ADs2Mulriple").GetComponent<Image>();
        _ParticleSystem_ADs2Mulriple = transform.Find("_Tsfm_Down/DownRight/_Tsfm_ADs2Mulriple/_ParticleSystem_ADs2Mulriple").GetComponent<ParticleSystem>();

        _Tsfm_OtherLevelUpPop = transform.Find("_Tsfm_Down/DownRight/_Tsfm_OtherLevelUpPop");
        _Btn_OtherLevelUpPop = transform.Find("_Tsfm_Down/DownRight/_Tsfm_OtherLevelUpPop/_Btn_OtherLevelUpPop").GetComponent<Button>();
        _Img_Red_OtherLevelUpPop = transform.Find("_Tsfm_Down/DownRight/_Tsfm_OtherLevelUpPop/_Img_Red_OtherLevelUpPop").GetComponent<Image>();

        // The last two objects are direct children of the root.
        _Tsfm_RewardCoinEffect = transform.Find("_Tsfm_RewardCoinEffect");

        _GO_Effect_SpeedUp_UseDevice = transform.Find("_GO_Effect_SpeedUp_UseDevice").gameObject;
    }

}
