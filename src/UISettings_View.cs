/*
 * Holds direct references to the widgets of a settings window and fills them once, in its
 * constructor, by looking up fixed slash-separated paths below a root Transform. The tree has a
 * top bar with a back button and three items. Each item has a name text and a button whose
 * children hold separate Off and On subtrees, each with a point image and a label. A debug scroll
 * view lists seven action rows under Viewport/Content, each with a button and a name text. Nothing
 * is read back or updated after construction; callers use the public fields directly.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A plain class rather than a component, so it is created with new and handed the root Transform;
/// each field name equals the last segment of the path it is loaded from, which keeps fields and
/// hierarchy names tied together.
/// </summary>
public class UISettings_View { 
	/* _Img_Panel */  //type: Image 
	public Image _Img_Panel;
	/* _Tsfm_Window */  //type: Transform 
	public Transform _Tsfm_Window;
	/* _Img_Bg */  //type: Image 
	public Image _Img_Bg;
	/* _Text_Title */  //type: Text 
	public Text _Text_Title;
	/* _Btn_Back */  //type: Button 
	public Button _Btn_Back;
	/* _Text_BtnBack */  //type: Text 
	public Text _Text_BtnBack;
	/* _Img_BackBtnBg */  //type: Image 
	public Image _Img_BackBtnBg;
	/* _Tsfm_Content */  //type: Transform 
	public Transform _Tsfm_Content;
	/* _Tsfm_Item1 */  //type: Transform 
	public Transform _Tsfm_Item1;
	/* _Text_Item1Name */  //type: Text 
	public Text _Text_Item1Name;
	/* _Btn_Item1 */  //type: Button 
	public Button _Btn_Item1;
	/* _Tsfm_Itme1Off */  //type: Transform 
	public Transform _Tsfm_Itme1Off;
	/* _Img_Item1OffPoint */  //type: Image 
	public Image _Img_Item1OffPoint;
	/* _Text_Item1OffBtnName */  //type: Text 
	public Text _Text_Item1OffBtnName;
	/* _Tsfm_Itme1On */  //type: Transform 
	public Transform _Tsfm_Itme1On;
	/* _Img_Item1OnPoint */  //type: Image 
	public Image _Img_Item1OnPoint;
	/* _Text_Item1OnBtnName */  //type: Text 
	public Text _Text_Item1OnBtnName;
	/* _Tsfm_Item2 */  //type: Transform 
	public Transform _Tsfm_Item2;
	/* _Text_Item2Name */  //type: Text 
	public Text _Text_Item2Name;
	/* _Btn_Item2 */  //type: Button 
	public Button _Btn_Item2;
	/* _Tsfm_Itme2Off */  //type: Transform 
	public Transform _Tsfm_Itme2Off;
	/* _Img_Item2OffPoint */  //type: Image 
	public Image _Img_Item2OffPoint;
	/* _Text_Item2OffBtnName */  //type: Text 
	public Text _Text_Item2OffBtnName;
	/* _Tsfm_Itme2On */  //type: Transform 
	public Transform _Tsfm_Itme2On;
	/* _Img_Item2OnPoint */  //type: Image 
	public Image _Img_Item2OnPoint;
	/* _Text_Item2OnBtnName */  //type: Text 
	public Text _Text_Item2OnBtnName;
	/* _Tsfm_Item3 */  //type: Transform 
	public Transform _Tsfm_Item3;
	/* _Text_Item3Name */  //type: Text 
	public Text _Text_Item3Name;
	/* _Btn_Item3 */  //type: Button 
	public Button _Btn_Item3;
	/* _Tsfm_Itme3Off */  //type: Transform 
	public Transform _Tsfm_Itme3Off;
	/* _Img_Item3OffPoint */  //type: Image 
	public Image _Img_Item3OffPoint;
	/* _Text_Item3OffBtnName */  //type: Text 
	public Text _Text_Item3OffBtnName;
	/* _Tsfm_Itme3On */  //type: Transform 
	public Transform _Tsfm_Itme3On;
	/* _Img_Item3OnPoint */  //type: Image 
	public Image _Img_Item3OnPoint;
	/* _Text_Item3OnBtnName */  //type: Text 
	public Text _Text_Item3OnBtnName;
	/* _GO_ScrollView_Debug */  //type: GameObject 
	public GameObject _GO_ScrollView_Debug;
	/* _Tsfm_Item_DeleteLocalData */  //type: Transform 
	public Transform _Tsfm_Item_DeleteLocalData;
	/* _Btn_Item_DeleteLocalData */  //type: Button 
	public Button _Btn_Item_DeleteLocalData;
	/* _Text_ItemDeleteLocalDataName */  //type: Text 
	public Text _Text_ItemDeleteLocalDataName;
	/* _Tsfm_Item_UpgradeLevel */  //type: Transform 
	public Transform _Tsfm_Item_UpgradeLevel;
	/* _Btn_Item_UpgradeLevel */  //type: Button 
	public Button _Btn_Item_UpgradeLevel;
	/* _Text_ItemUpgradeLevelName */  //type: Text 
	public Text _Text_ItemUpgradeLevelName;
	/* _Tsfm_Item_AddToken */  //type: Transform 
	public Transform _Tsfm_Item_AddToken;
	/* _Btn_Item_AddToken */  //type: Button 
	public Button _Btn_Item_AddToken;
	/* _Text_ItemAddTokenName */  //type: Text 
	public Text _Text_ItemAddTokenName;
	/* _Tsfm_Item_AddCoin */  //type: Transform 
	public Transform _Tsfm_Item_AddCoin;
	/* _Btn_Item_AddCoin */  //type: Button 
	public Button _Btn_Item_AddCoin;
	/* _Text_ItemAddCoinName */  //type: Text 
	public Text _Text_ItemAddCoinName;
	/* _Tsfm_Item_UnlockNextChapter */  //type: Transform 
	public Transform _Tsfm_Item_UnlockNextChapter;
	/* _Btn_Item_UnlockNextChapter */  //type: Button 
	public Button _Btn_Item_UnlockNextChapter;
	/* _Text_ItemUnlockNextChapterName */  //type: Text 
	public Text _Text_ItemUnlockNextChapterName;
	/* _Tsfm_Item_SwitchLanguage */  //type: Transform 
	public Transform _Tsfm_Item_SwitchLanguage;
	/* _Btn_Item_SwitchLanguage */  //type: Button 
	public Button _Btn_Item_SwitchLanguage;
	/* _Text_ItemSwitchLanguageName */  //type: Text 
	public Text _Text_ItemSwitchLanguageName;
	/* _Tsfm_Item_OpenLogError */  //type: Transform 
	public Transform _Tsfm_Item_OpenLogError;
	/* _Btn_Item_OpenLogError */  //type: Button 
	public Button _Btn_Item_OpenLogError;
	/* _Text_ItemOpenLogError */  //type: Text 
	public Text _Text_ItemOpenLogError;

	/// <summary>
	/// Every lookup is relative to the given transform, so it must be the window root that directly
	/// contains _Img_Panel and _Tsfm_Window. Transform.Find walks one child level per segment and
	/// also reaches inactive children. If a segment is renamed or moved, Find returns null; on
	/// lines that chain GetComponent this throws and leaves the remaining fields unassigned. If the
	/// node exists but lacks the component, that field is null.
	/// </summary>
	public UISettings_View(Transform transform) { 
		// The panel image sits directly under the root, beside _Tsfm_Window rather than inside it.
		_Img_Panel = transform.Find("_Img_Panel").GetComponent<Image>();
		// Transform-typed fields take the result of Find as is, with no GetComponent call, so a
		// missing node leaves null here instead of throwing.
		_Tsfm_Window = transform.Find("_Tsfm_Window");
		// Every other node in the window lives under _Img_Bg, so all following paths begin with
		// this prefix.
		_Img_Bg = transform.Find("_Tsfm_Window/_Img_Bg").GetComponent<Image>();
		// Top is a grouping node with no field of its own; it only appears inside the title and
		// back button paths.
		_Text_Title = transform.Find("_Tsfm_Window/_Img_Bg/Top/_Text_Title").GetComponent<Text>();
		_Btn_Back = transform.Find("_Tsfm_Window/_Img_Bg/Top/_Btn_Back").GetComponent<Button>();
		// The back button's label and background image are children of the button node, so they
		// move and activate with it.
		_Text_BtnBack = transform.Find("_Tsfm_Window/_Img_Bg/Top/_Btn_Back/_Text_BtnBack").GetComponent<Text>();
		_Img_BackBtnBg = transform.Find("_Tsfm_Window/_Img_Bg/Top/_Btn_Back/_Img_BackBtnBg").GetComponent<Image>();
		// _Tsfm_Content is the parent of the three items and the debug scroll view, and a sibling
		// of Top.
		_Tsfm_Content = transform.Find("_Tsfm_Window/_Img_Bg/_Tsfm_Content");
		// Item1, Item2 and Item3 repeat one layout, so a change to any item's hierarchy has to be
		// mirrored in its block of paths here.
		_Tsfm_Item1 = transform.Find("_Tsfm_Window/_Img_Bg/_Tsfm_Content/_Tsfm_Item1");
		// The item name text is a sibling of the item button, not one of its children.
		_Text_Item1Name = transform.Find("_Tsfm_Window/_Img_Bg/_Tsfm_Content/_Tsfm_Item1/_Text_Item1Name").GetComponent<Text>();
		_Btn_Item1 = transform.Find("_Tsfm_Window/_Img_Bg/_Tsfm_Content/_Tsfm_Item1/_Btn_Item1").GetComponent<Button>();
		// The Off and On subtrees are both children of the button and are both looked up, so each
		// must exist in the prefab even while one of them is hidden.
		_Tsfm_Itme1Off = transform.Find("_Tsfm_Window/_Img_Bg/_Tsfm_Content/_Tsfm_Item1/_Btn_Item1/_Tsfm_Itme1Off");
		// Each state subtree yields its own point image and label, so every item exposes two of
		// each.
		_Img_Item1OffPoint = transform.Find("_Tsfm_Window/_Img_Bg/_Tsfm_Content/_Tsfm_Item1/_Btn_Item1/_Tsfm_Itme1Off/_Img_Item1OffPoint").GetComponent<Image>();
		_Text_Item1OffBtnName = transform.Find("_Tsfm_Window/_Img_Bg/_Tsfm_Content/_Tsfm_Item1/_Btn_Item1/_Tsfm_Itme1Off/_Text_Item1OffBtnName").GetComponent<Text>();
		// Find compares each segment with the node name exactly, so these strings and the prefab
		// names have to change together.
		_Tsfm_Itme1On = transform.Find("_Tsfm_Window/_Img_Bg/_Tsfm_Content/_Tsfm_Item1/_Btn_Item1/_Tsfm_Itme1On");
		_Img_Item1OnPoint = transform.Find("_Tsfm_Window/_Img_Bg/_Tsfm_Content/_Tsfm_Item1/_Btn_Item1/_Tsfm_Itme1On/_Img_Item1OnPoint").GetComponent<Image>();
		_Text_Item1OnBtnName = transform.Find("_Tsfm_Window/_Img_Bg/_Tsfm_Content/_Tsfm_Item1/_Btn_Item1/_Tsfm_Itme1On/_Text_Item1OnBtnName").GetComponent<Text>();
		// Item2 follows Item1 node for node, changing only the digit in each name.
		_Tsfm_Item2 = transform.Find("_Tsfm_Window/_Img_Bg/_Tsfm_Content/_Tsfm_Item2");
		_Text_Item2Name = transform.Find("_Tsfm_Window/_Img_Bg/_Tsfm_Content/_Tsfm_Item2/_Text_Item2Name").GetComponent<Text>();
		_Btn_Item2 = transform.Find("_Tsfm_Window/_Img_Bg/_Tsfm_Content/_Tsfm_Item2/_Btn_Item2").GetComponent<Button>();
		_Tsfm_Itme2Off = transform.Find("_Tsfm_Window/_Img_Bg/_Tsfm_Content/_Tsfm_Item2/_Btn_Item2/_Tsfm_Itme2Off");
		_Img_Item2OffPoint = transform.Find("_Tsfm_Window/_Img_Bg/_Tsfm_Content/_Tsfm_Item2/_Btn_Item2/_Tsfm_Itme2Off/_Img_Item2OffPoint").GetComponent<Image>();
		_Text_Item2OffBtnName = transform.Find("_Tsfm_Window/_Img_Bg/_Tsfm_Content/_Tsfm_Item2/_Btn_Item2/_Tsfm_Itme2Off/_Text_Item2OffBtnName").GetComponent<Text>();
		_Tsfm_Itme2On = transform.Find("_Tsfm_Window/_Img_Bg/_Tsfm_Content/_Tsfm_Item2/_Btn_Item2/_Tsfm_Itme2On");
		_Img_Item2OnPoint = transform.Find("_Tsfm_Window/_Img_Bg/_Tsfm_Content/_Tsfm_Item2/_Btn_Item2/_Tsfm_Itme2On/_Img_Item2OnPoint").GetComponent<Image>();
		_Text_Item2OnBtnName = transform.Find("_Tsfm_Window/_Img_Bg/_Tsfm_Content/_Tsfm_Item2/_Btn_Item2/_Tsfm_Itme2On/_Text_Item2OnBtnName").GetComponent<Text>();
		// Item3 uses the same layout again with the digit 3.
		_Tsfm_Item3 = transform.Find("_Tsfm_Window/_Img_Bg/_Tsfm_Content/_Tsfm_Item3");
		_Text_Item3Name = transform.Find("_Tsfm_Window/_Img_Bg/_Tsfm_Content/_Tsfm_Item3/_Text_Item3Name").GetComponent<Text>();
		_Btn_Item3 = transform.Find("_Tsfm_Window/_Img_Bg/_Tsfm_Content/_Tsfm_Item3/_Btn_Item3").GetComponent<Button>();
		_Tsfm_Itme3Off = transform.Find("_Tsfm_Window/_Img_Bg/_Tsfm_Content/_Tsfm_Item3/_Btn_Item3/_Tsfm_Itme3Off");
		_Img_Item3OffPoint = transform.Find("_Tsfm_Window/_Img_Bg/_Tsfm_Content/_Tsfm_Item3/_Btn_Item3/_Tsfm_Itme3Off/_Img_Item3OffPoint").GetComponent<Image>();
		_Text_Item3OffBtnName = transform.Find("_Tsfm_Window/_Img_Bg/_Tsfm_Content/_Tsfm_Item3/_Btn_Item3/_Tsfm_Itme3Off/_Text_Item3OffBtnName").GetComponent<Text>();
		_Tsfm_Itme3On = transform.Find("_Tsfm_Window/_Img_Bg/_Tsfm_Content/_Tsfm_Item3/_Btn_Item3/_Tsfm_Itme3On");
		_Img_Item3OnPoint = transform.Find("_Tsfm_Window/_Img_Bg/_Tsfm_Content/_Tsfm_Item3/_Btn_Item3/_Tsfm_Itme3On/_Img_Item3OnPoint").GetComponent<Image>();
		_Text_Item3OnBtnName = transform.Find("_Tsfm_Window/_Img_Bg/_Tsfm_Content/_Tsfm_Item3/_Btn_Item3/_Tsfm_Itme3On/_Text_Item3OnBtnName").GetComponent<Text>();
		// The scroll view is kept as a GameObject through the found node's gameObject property,
		// which throws like the GetComponent lines if the path is missing.
		_GO_ScrollView_Debug = transform.Find("_Tsfm_Window/_Img_Bg/_Tsfm_Content/_GO_ScrollView_Debug").gameObject;
		// Debug rows sit under the scroll view's Viewport/Content nodes, which have no fields of
		// their own.
		_Tsfm_Item_DeleteLocalData = transform.Find("_Tsfm_Window/_Img_Bg/_Tsfm_Content/_GO_ScrollView_Debug/Viewport/Content/_Tsfm_Item_DeleteLocalData");
		// In each debug row the button and the name text are siblings under the row transform,
		// unlike the back button, whose label is its child.
		_Btn_Item_DeleteLocalData = transform.Find("_Tsfm_Window/_Img_Bg/_Tsfm_Content/_GO_ScrollView_Debug/Viewport/Content/_Tsfm_Item_DeleteLocalData/_Btn_Item_DeleteLocalData").GetComponent<Button>();
		_Text_ItemDeleteLocalDataName = transform.Find("_Tsfm_Window/_Img_Bg/_Tsfm_Content/_GO_ScrollView_Debug/Viewport/Content/_Tsfm_Item_DeleteLocalData/_Text_ItemDeleteLocalDataName").GetComponent<Text>();
		// Find does not depend on sibling order, so rearranging rows inside Content needs no
		// change here.
		_Tsfm_Item_UpgradeLevel = transform.Find("_Tsfm_Window/_Img_Bg/_Tsfm_Content/_GO_ScrollView_Debug/Viewport/Content/_Tsfm_Item_UpgradeLevel");
		_Btn_Item_UpgradeLevel = transform.Find("_Tsfm_Window/_Img_Bg/_Tsfm_Content/_GO_ScrollView_Debug/Viewport/Content/_Tsfm_Item_UpgradeLevel/_Btn_Item_UpgradeLevel").GetComponent<Button>();
		_Text_ItemUpgradeLevelName = transform.Find("_Tsfm_Window/_Img_Bg/_Tsfm_Content/_GO_ScrollView_Debug/Viewport/Content/_Tsfm_Item_UpgradeLevel/_Text_ItemUpgradeLevelName").GetComponent<Text>();
		// Each debug row costs three lookups: its transform, its button and its name text.
		_Tsfm_Item_AddToken = transform.Find("_Tsfm_Window/_Img_Bg/_Tsfm_Content/_GO_ScrollView_Debug/Viewport/Content/_Tsfm_Item_AddToken");
		_Btn_Item_AddToken = transform.Find("_Tsfm_Window/_Img_Bg/_Tsfm_Content/_GO_ScrollView_Debug/Viewport/Content/_Tsfm_Item_AddToken/_Btn_Item_AddToken").GetComponent<Button>();
		_Text_ItemAddTokenName = transform.Find("_Tsfm_Window/_Img_Bg/_Tsfm_Content/_GO_ScrollView_Debug/Viewport/Content/_Tsfm_Item_AddToken/_Text_ItemAddTokenName").GetComponent<Text>();
		_Tsfm_Item_AddCoin = transform.Find("_Tsfm_Window/_Img_Bg/_Tsfm_Content/_GO_ScrollView_Debug/Viewport/Content/_Tsfm_Item_AddCoin");
		_Btn_Item_AddCoin = transform.Find("_Tsfm_Window/_Img_Bg/_Tsfm_Content/_GO_ScrollView_Debug/Viewport/Content/_Tsfm_Item_AddCoin/_Btn_Item_AddCoin").GetComponent<Button>();
		_Text_ItemAddCoinName = transform.Find("_Tsfm_Window/_Img_Bg/_Tsfm_Content/_GO_ScrollView_Debug/Viewport/Content/_Tsfm_Item_AddCoin/_Text_ItemAddCoinName").GetComponent<Text>();
		_Tsfm_Item_UnlockNextChapter = transform.Find("_Tsfm_Window/_Img_Bg/_Tsfm_Content/_GO_ScrollView_Debug/Viewport/Content/_Tsfm_Item_UnlockNextChapter");
		_Btn_Item_UnlockNextChapter = transform.Find("_Tsfm_Window/_Img_Bg/_Tsfm_Content/_GO_ScrollView_Debug/Viewport/Content/_Tsfm_Item_UnlockNextChapter/_Btn_Item_UnlockNextChapter").GetComponent<Button>();
		_Text_ItemUnlockNextChapterName = transform.Find("_Tsfm_Window/_Img_Bg/_Tsfm_Content/_GO_ScrollView_Debug/Viewport/Content/_Tsfm_Item_UnlockNextChapter/_Text_ItemUnlockNextChapterName").GetComponent<Text>();
		_Tsfm_Item_SwitchLanguage = transform.Find("_Tsfm_Window/_Img_Bg/_Tsfm_Content/_GO_ScrollView_Debug/Viewport/Content/_Tsfm_Item_SwitchLanguage");
		_Btn_Item_SwitchLanguage = transform.Find("_Tsfm_Window/_Img_Bg/_Tsfm_Content/_GO_ScrollView_Debug/Viewport/Content/_Tsfm_Item_SwitchLanguage/_Btn_Item_SwitchLanguage").GetComponent<Button>();
		_Text_ItemSwitchLanguageName = transform.Find("_Tsfm_Window/_Img_Bg/_Tsfm_Content/_GO_ScrollView_Debug/Viewport/Content/_Tsfm_Item_SwitchLanguage/_Text_ItemSwitchLanguageName").GetComponent<Text>();
		// The text node here is _Text_ItemOpenLogError with no Name suffix, and the path string
		// must match that node exactly.
		_Tsfm_Item_OpenLogError = transform.Find("_Tsfm_Window/_Img_Bg/_Tsfm_Content/_GO_ScrollView_Debug/Viewport/Content/_Tsfm_Item_OpenLogError");
		_Btn_Item_OpenLogError = transform.Find("_Tsfm_Window/_Img_Bg/_Tsfm_Content/_GO_ScrollView_Debug/Viewport/Content/_Tsfm_Item_OpenLogError/_Btn_Item_OpenLogError").GetComponent<Button>();
		// Reaching the end without an exception means all 57 fields are assigned, though Transform
		// fields and component lookups can still hold null.
		_Text_ItemOpenLogError = transform.Find("_Tsfm_Window/_Img_Bg/_Tsfm_Content/_GO_ScrollView_Debug/Viewport/Content/_Tsfm_Item_OpenLogError/_Text_ItemOpenLogError").GetComponent<Text>();
	}
}
