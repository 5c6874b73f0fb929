/*
 * Holds references to the turntable panel's child objects, each looked up once in the constructor
 * by a fixed path under the root transform. The paths must match the prefab hierarchy.
 * Transform.Find returns null for a missing path, so a plain Transform field stays null, while
 * calling GetComponent on that null result throws NullReferenceException.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITurntable_View 
{
	public Transform _Tsfm_Window;
	/// <summary>
	/// Its children are the wheel areas, picked by areaIndex in UITurntable.
	/// </summary>
	public Transform _Tsfm_Turntable;
	public Animator_Au _Anim_DiamondBox;
	public Transform _Tsfm_TokenPool;
	public Text _Text_JackpotValue;
	public Text _Text_Jackpot;
	public ParticleSystem _ParticleSystem_GetDiamond_Item;
	public Button _Btn_Back;
	public Transform _Tsfm_Time;
	public Image _Img_Bar;
	public Text _Text_Time;
	public Text _Text_Content_Item1;
	public Button _Btn_WatchAds;
	public Image _Img_WatchAdsBtnBg;
	public Text _Text_CommonGetCoin;
	public Text _Text_GiftBagContent;
	public ParticleSystem _ParticleSystem_GetDiamond_Pool;
	public Transform _Tsfm_DownType_WatchAds;
	public Text _Text_Content_Item2;
	/// <summary>
	/// Its children supply the watch-count dot images, in hierarchy order.
	/// </summary>
	public Transform _Tsfm_WatchNumber_Content;
	public Transform _Tsfm_DownType_Get;
	public Button _Btn_GetGiftBag;
	public Text _Text_GetGiftBag;
	public Transform _Tsfm_DownType_CD;
	public Text _Text_NotWatchAds;
	public Text _Text_WatchAdsNumberCdDate;

	/// <summary>
	/// Path order mirrors the hierarchy: the window, the wheel and diamond box, the back button,
	/// and then the Down strip with its timer, watch button and three bottom panels.
	/// </summary>
	public UITurntable_View(Transform transform)
	{
		this._Tsfm_Window = transform.Find("_Tsfm_Window");
		this._Tsfm_Turntable = transform.Find("_Tsfm_Window/Turntable/_Tsfm_Turntable");
		this._Anim_DiamondBox = transform.Find("_Tsfm_Window/Turntable/_Anim_DiamondBox").GetComponent<Animator_Au>();
		this._Tsfm_TokenPool = transform.Find("_Tsfm_Window/Turntable/_Anim_DiamondBox/_Tsfm_TokenPool");
		this._Text_JackpotValue = transform.Find("_Tsfm_Window/Turntable/_Anim_DiamondBox/_Tsfm_TokenPool/_Text_JackpotValue").GetComponent<Text>();
		this._Text_Jackpot = transform.Find("_Tsfm_Window/Turntable/_Anim_DiamondBox/_Text_Jackpot").GetComponent<Text>();
		this._ParticleSystem_GetDiamond_Item = transform.Find("_Tsfm_Window/Turntable/Effect/_ParticleSystem_GetDiamond_Item").GetComponent<ParticleSystem>();
		this._Btn_Back = transform.Find("_Tsfm_Window/_Btn_Back").GetComponent<Button>();
		this._Tsfm_Time = transform.Find("_Tsfm_Window/Down/_Tsfm_Time");
		this._Img_Bar = transform.Find("_Tsfm_Window/Down/_Tsfm_Time/_Img_Bar").GetComponent<Image>();
		this._Text_Time = transform.Find("_Tsfm_Window/Down/_Tsfm_Time/_Text_Time").GetComponent<Text>();
		this._Text_Content_Item1 = transform.Find("_Tsfm_Window/Down/_Text_Content_Item1").GetComponent<Text>();
		this._Btn_WatchAds = transform.Find("_Tsfm_Window/Down/_Btn_WatchAds").GetComponent<Button>();
		this._Img_WatchAdsBtnBg = transform.Find("_Tsfm_Window/Down/_Btn_WatchAds/_Img_WatchAdsBtnBg").GetComponent<Image>();
		this._Text_CommonGetCoin = transform.Find("_Tsfm_Window/Down/_Btn_WatchAds/_Text_CommonGetCoin").GetComponent<Text>();
		this._Text_GiftBagContent = transform.Find("_Tsfm_Window/Down/DownBg/ContentBg/_Text_GiftBagContent").GetComponent<Text>();
		this._ParticleSystem_GetDiamond_Pool = transform.Find("_Tsfm_Window/Down/DownBg/ContentBg/Effect/_ParticleSystem_GetDiamond_Pool").GetComponent<ParticleSystem>();
		this._Tsfm_DownType_WatchAds = transform.Find("_Tsfm_Window/Down/DownBg/_Tsfm_DownType_WatchAds");
		this._Text_Content_Item2 = transform.Find("_Tsfm_Window/Down/DownBg/_Tsfm_DownType_WatchAds/_Text_Content_Item2").GetComponent<Text>();
		this._Tsfm_WatchNumber_Content = transform.Find("_Tsfm_Window/Down/DownBg/_Tsfm_DownType_WatchAds/_Tsfm_WatchNumber_Content");
		this._Tsfm_DownType_Get = transform.Find("_Tsfm_Window/Down/DownBg/_Tsfm_DownType_Get");
		this._Btn_GetGiftBag = transform.Find("_Tsfm_Window/Down/DownBg/_Tsfm_DownType_Get/_Btn_GetGiftBag").GetComponent<Button>();
		this._Text_GetGiftBag = transform.Find("_Tsfm_Window/Down/DownBg/_Tsfm_DownType_Get/_Btn_GetGiftBag/_Text_GetGiftBag").GetComponent<Text>();
		this._Tsfm_DownType_CD = transform.Find("_Tsfm_Window/Down/DownBg/_Tsfm_DownType_CD");
		this._Text_NotWatchAds = transform.Find("_Tsfm_Window/Down/DownBg/_Tsfm_DownType_CD/_Text_NotWatchAds").GetComponent<Text>();
		this._Text_WatchAdsNumberCdDate = transform.Find("_Tsfm_Window/Down/DownBg/_Tsfm_DownType_CD/_Text_WatchAdsNumberCdDate").GetComponent<Text>();
	}
}
