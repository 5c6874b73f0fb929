/*
 * Resolves and caches the UI components of four prefab layouts, each class taking the root
 * Transform of one instance and looking up every element by a fixed child path in its constructor.
 * One class covers a window with a title, back button, scroll view and a row of top buttons. The
 * other three each describe one list entry layout, either split into Left, Centre and Right groups
 * or kept flat. Nothing here changes after construction: other code reads the public fields to set
 * text, images and button listeners, so every path must match the prefab hierarchy exactly.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;
using UnityEngine.EventSystems;
public class UIChapterManager_View
{
	public UnityEngine.UI.Image _Img_Bg;//1
	public UnityEngine.Transform _Tsfm_Window;//1
	public UnityEngine.UI.Text _Text_Title;//2
	public UnityEngine.UI.Button _Btn_Back;//2
	public UnityEngine.UI.ScrollRect _ScrollRect_Content;//3
	public UnityEngine.Transform _Tsfm_Items;//4
	public UnityEngine.Transform _Tsfm_TopBtns;//3	
	/// <summary>
	/// Paths are relative to the given transform, so it must be the window root. Transform.Find
	/// returns null for a missing path, so a lookup chained to GetComponent throws a
	/// NullReferenceException right here. The plain Transform fields (_Tsfm_Window, _Tsfm_Items,
	/// _Tsfm_TopBtns) just stay null and only fail later, where they are used.
	/// </summary>
	public UIChapterManager_View(Transform transform)
	{
      _Img_Bg=transform.Find("_Img_Bg").GetComponent<UnityEngine.UI.Image>();
      _Tsfm_Window=transform.Find("_Tsfm_Window");
      _Text_Title=transform.Find("_Tsfm_Window/Top/_Text_Title").GetComponent<UnityEngine.UI.Text>();
      _Btn_Back=transform.Find("_Tsfm_Window/Top/_Btn_Back").GetComponent<UnityEngine.UI.Button>();
      _ScrollRect_Content=transform.Find("_Tsfm_Window/Content/_ScrollRect_Content").GetComponent<UnityEngine.UI.ScrollRect>();
      // _Tsfm_Items sits inside the scroll view's Viewport, five levels down. Renaming any node on
      // that path, including Viewport, breaks this lookup.
      _Tsfm_Items=transform.Find("_Tsfm_Window/Content/_ScrollRect_Content/Viewport/_Tsfm_Items");
      // _Tsfm_TopBtns is a sibling of the scroll view under Content, not inside it.
      _Tsfm_TopBtns=transform.Find("_Tsfm_Window/Content/_Tsfm_TopBtns");
	}
}
/// <summary>
/// Layout with two parallel effect rows, Item1 and Item2, each holding a left text and a right
/// group with an icon and a value. Both rows resolve the same relative structure with only the
/// suffix changed, so adding a third row means repeating all five lookups.
/// </summary>
public class UIChapterManagerItem_Consumer_View
{
	public UnityEngine.UI.RawImage _RawImg_Icon;//1
	public UnityEngine.UI.Image _Img_LevelBg;//1
	public UnityEngine.UI.Text _Text_Level;//3
	public UnityEngine.UI.Text _Text_Name;//2
	public UnityEngine.UI.Text _Text_Unlock;//2
	public UnityEngine.Transform _Tsfm_EffectContent;//1
	public UnityEngine.Transform _Tsfm_EffectItem1;//3
	public UnityEngine.UI.Text _Text_LeftValue_Item1;//4
	public UnityEngine.Transform _Tsfm_Right_Item1;//4
	public UnityEngine.UI.Image _Img_RightIcon_Item1;//5
	public UnityEngine.UI.Text _Text_RightValue_Item1;//5
	public UnityEngine.Transform _Tsfm_EffectItem2;//3
	public UnityEngine.UI.Text _Text_LeftValue_Item2;//4
	public UnityEngine.Transform _Tsfm_Right_Item2;//4
	public UnityEngine.UI.Image _Img_RightIcon_Item2;//5
	public UnityEngine.UI.Text _Text_RightValue_Item2;//5
	public UnityEngine.UI.Button _Btn_OnClick;//2
	public UnityEngine.UI.Image _Img_BtnBg;//3
	public UnityEngine.Transform _Tsfm_BtnTop;//3
	public UnityEngine.UI.Image _Img_BtnIcon;//4
	public UnityEngine.UI.Text _Text_BtnContent;//4
	public UnityEngine.UI.Text _Text_BtnUnlock;//3	
	/// <summary>
	/// All lookups are made once, against this entry's own root, so each instantiated entry needs
	/// its own view object; the same relative paths then resolve inside that copy only.
	/// </summary>
	public UIChapterManagerItem_Consumer_View(Transform transform)
	{
      _RawImg_Icon=transform.Find("Left/_RawImg_Icon").GetComponent<UnityEngine.UI.RawImage>();
      _Img_LevelBg=transform.Find("Left/_Img_LevelBg").GetComponent<UnityEngine.UI.Image>();
      _Text_Level=transform.Find("Left/_Img_LevelBg/_Text_Level").GetComponent<UnityEngine.UI.Text>();
      _Text_Name=transform.Find("Centre/_Text_Name").GetComponent<UnityEngine.UI.Text>();
      _Text_Unlock=transform.Find("Centre/_Text_Unlock").GetComponent<UnityEngine.UI.Text>();
      // The effect container and both rows are cached as Transforms separately from their
      // children, so a caller can switch a whole row or its right group on or off without touching
      // the texts inside.
      _Tsfm_EffectContent=transform.Find("Centre/_Tsfm_EffectContent");
      _Tsfm_EffectItem1=transform.Find("Centre/_Tsfm_EffectContent/_Tsfm_EffectItem1");
      _Text_LeftValue_Item1=transform.Find("Centre/_Tsfm_EffectContent/_Tsfm_EffectItem1/_Text_LeftValue_Item1").GetComponent<UnityEngine.UI.Text>();
      _Tsfm_Right_Item1=transform.Find("Centre/_Tsfm_EffectContent/_Tsfm_EffectItem1/_Tsfm_Right_Item1");
      _Img_RightIcon_Item1=transform.Find("Centre/_Tsfm_EffectContent/_Tsfm_EffectItem1/_Tsfm_Right_Item1/_Img_RightIcon_Item1").GetComponent<UnityEngine.UI.Image>();
      _Text_RightValue_Item1=transform.Find("Centre/_Tsfm_EffectContent/_Tsfm_EffectItem1/_Tsfm_Right_Item1/_Text_RightValue_Item1").GetComponent<UnityEngine.UI.Text>();
      _Tsfm_EffectItem2=transform.Find("Centre/_Tsfm_EffectContent/_Tsfm_EffectItem2");
      _Text_LeftValue_Item2=transform.Find("Centre/_Tsfm_EffectContent/_Tsfm_EffectItem2/_Text_LeftValue_Item2").GetComponent<UnityEngine.UI.Text>();
      _Tsfm_Right_Item2=transform.Find("Centre/_Tsfm_EffectContent/_Tsfm_EffectItem2/_Tsfm_Right_Item2");
      _Img_RightIcon_Item2=transform.Find("Centre/_Tsfm_EffectContent/_Tsfm_EffectItem2/_Tsfm_Right_Item2/_Img_RightIcon_Item2").GetComponent<UnityEngine.UI.Image>();
      _Text_RightValue_Item2=transform.Find("Centre/_Tsfm_EffectContent/_Tsfm_EffectItem2/_Tsfm_Right_Item2/_Text_RightValue_Item2").GetComponent<UnityEngine.UI.Text>();
      // The button's background, the _Tsfm_BtnTop group with its icon and content text, and
      // _Text_BtnUnlock are all nested under the button, so deactivating the button's GameObject
      // hides every one of them.
      _Btn_OnClick=transform.Find("Right/_Btn_OnClick").GetComponent<UnityEngine.UI.Button>();
      _Img_BtnBg=transform.Find("Right/_Btn_OnClick/_Img_BtnBg").GetComponent<UnityEngine.UI.Image>();
      _Tsfm_BtnTop=transform.Find("Right/_Btn_OnClick/_Img_BtnBg/_Tsfm_BtnTop");
      _Img_BtnIcon=transform.Find("Right/_Btn_OnClick/_Img_BtnBg/_Tsfm_BtnTop/_Img_BtnIcon").GetComponent<UnityEngine.UI.Image>();
      _Text_BtnContent=transform.Find("Right/_Btn_OnClick/_Img_BtnBg/_Tsfm_BtnTop/_Text_BtnContent").GetComponent<UnityEngine.UI.Text>();
      // _Text_BtnUnlock is a sibling of _Tsfm_BtnTop under the background, not inside it, so it
      // can stay visible while that group is hidden.
      _Text_BtnUnlock=transform.Find("Right/_Btn_OnClick/_Img_BtnBg/_Text_BtnUnlock").GetComponent<UnityEngine.UI.Text>();
	}
}
/// <summary>
/// Same Left, Centre and Right arrangement as the consumer entry. Here the Centre holds a
/// description and a single effect text instead of two effect rows, and the button's inner group is
/// named _Tsfm_Top rather than _Tsfm_BtnTop.
/// </summary>
public class UIChapterManagerItem_Tutor_View
{
	public UnityEngine.UI.RawImage _RawImg_Icon;//1
	public UnityEngine.UI.Image _Img_LevelBg;//1
	public UnityEngine.UI.Text _Text_Level;//3
	public UnityEngine.UI.Text _Text_Name;//2
	public UnityEngine.UI.Text _Text_Description;//2
	public UnityEngine.Transform _Tsfm_EffectContent;//1
	public UnityEngine.UI.Text _Text_EffectValue;//2
	public UnityEngine.UI.Button _Btn_OnClick;//2
	public UnityEngine.UI.Image _Img_BtnBg;//3
	public UnityEngine.Transform _Tsfm_Top;//3
	public UnityEngine.UI.Image _Img_BtnIcon;//4
	public UnityEngine.UI.Text _Text_BtnContent;//4
	public UnityEngine.UI.Text _Text_BtnUnlock;//3	
	public UIChapterManagerItem_Tutor_View(Transform transform)
	{
      _RawImg_Icon=transform.Find("Left/_RawImg_Icon").GetComponent<UnityEngine.UI.RawImage>();
      _Img_LevelBg=transform.Find("Left/_Img_LevelBg").GetComponent<UnityEngine.UI.Image>();
      _Text_Level=transform.Find("Left/_Img_LevelBg/_Text_Level").GetComponent<UnityEngine.UI.Text>();
      _Text_Name=transform.Find("Centre/_Text_Name").GetComponent<UnityEngine.UI.Text>();
      _Text_Description=transform.Find("Centre/_Text_Description").GetComponent<UnityEngine.UI.Text>();
      _Tsfm_EffectContent=transform.Find("Centre/_Tsfm_EffectContent");
      _Text_EffectValue=transform.Find("Centre/_Tsfm_EffectContent/_Text_EffectValue").GetComponent<UnityEngine.UI.Text>();
      _Btn_OnClick=transform.Find("Right/_Btn_OnClick").GetComponent<UnityEngine.UI.Button>();
      _Img_BtnBg=transform.Find("Right/_Btn_OnClick/_Img_BtnBg").GetComponent<UnityEngine.UI.Image>();
      _Tsfm_Top=transform.Find("Right/_Btn_OnClick/_Img_BtnBg/_Tsfm_Top");
      _Img_BtnIcon=transform.Find("Right/_Btn_OnClick/_Img_BtnBg/_Tsfm_Top/_Img_BtnIcon").GetComponent<UnityEngine.UI.Image>();
      _Text_BtnContent=transform.Find("Right/_Btn_OnClick/_Img_BtnBg/_Tsfm_Top/_Text_BtnContent").GetComponent<UnityEngine.UI.Text>();
      _Text_BtnUnlock=transform.Find("Right/_Btn_OnClick/_Img_BtnBg/_Text_BtnUnlock").GetComponent<UnityEngine.UI.Text>();
	}
}
/// <summary>
/// Flat layout: the icon, name and content texts sit directly under the root, and the button holds
/// two separate groups, _Tsfm_Upgrad with an icon and a value text, and _Tsfm_Unlock with one text.
/// </summary>
public class UIChapterManagerItem_View
{
	public UnityEngine.UI.Image _Img_Icon;//1
	public UnityEngine.UI.Text _Text_ItemName;//3
	public UnityEngine.UI.Text _Text_Content;//3
	public UnityEngine.UI.Button _Btn_OnClick;//3
	public UnityEngine.UI.Image _Img_BtnBg;//4
	public UnityEngine.Transform _Tsfm_Upgrad;//4
	public UnityEngine.UI.Image _Img_BtnIcon;//5
	public UnityEngine.UI.Text _Text_BtnValue;//5
	public UnityEngine.Transform _Tsfm_Unlock;//3
	public UnityEngine.UI.Text _Text_UnlcokContent;//4	
	public UIChapterManagerItem_View(Transform transform)
	{
      _Img_Icon=transform.Find("_Img_Icon").GetComponent<UnityEngine.UI.Image>();
      _Text_ItemName=transform.Find("_Text_ItemName").GetComponent<UnityEngine.UI.Text>();
      _Text_Content=transform.Find("_Text_Content").GetComponent<UnityEngine.UI.Text>();
      // Both groups below are children of _Btn_OnClick and are cached as Transforms, so a caller
      // can show or hide each one on its own.
      _Btn_OnClick=transform.Find("_Btn_OnClick").GetComponent<UnityEngine.UI.Button>();
      _Img_BtnBg=transform.Find("_Btn_OnClick/_Img_BtnBg").GetComponent<UnityEngine.UI.Image>();
      _Tsfm_Upgrad=transform.Find("_Btn_OnClick/_Tsfm_Upgrad");
      _Img_BtnIcon=transform.Find("_Btn_OnClick/_Tsfm_Upgrad/_Img_BtnIcon").GetComponent<UnityEngine.UI.Image>();
      _Text_BtnValue=transform.Find("_Btn_OnClick/_Tsfm_Upgrad/_Text_BtnValue").GetComponent<UnityEngine.UI.Text>();
      _Tsfm_Unlock=transform.Find("_Btn_OnClick/_Tsfm_Unlock");
      _Text_UnlcokContent=transform.Find("_Btn_OnClick/_Tsfm_Unlock/_Text_UnlcokContent").GetComponent<UnityEngine.UI.Text>();
	}
}
