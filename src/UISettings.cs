/*
 * Drives the settings screen: Init builds the view, fills labels from ConfigManager language keys
 * and wires each button, while Open copies the haptic, sound and music flags from GameManager into
 * fields and redraws. Each toggle flips its field, writes it back to GameManager and calls
 * FlushUI, which shows one of the on and off markers per row. A debug section, shown when
 * GameManager reports debug mode, offers language switching, data deletion, level shortcuts and
 * currency grants, mostly through a confirmation pop-up whose callback does the work.
 */
using UnityEngine.UI;
using UnityEngine;

public class UISettings : UIBase
{
	private	UISettings_View	view;
	private	bool				isHaptic;
	private	bool				isSound;
	private	bool				isBgSound;
	private	bool				isOpenLogError;

	public override void Init( Transform transform, UIType uiType){
		// The view is created first because every label and listener below is reached through it.
		view = new UISettings_View(transform);

		base.Init(transform,uiType);
		// Back only closes the window; each toggle has already written its value to GameManager.
		view._Btn_Back.onClick.AddListener(
			()=>{
				Close();
			}
		);

        view._Text_Title.text = SingletonTemplate<ConfigManager>.inst.GetLanguage("SettingUITitle");
		{
			// One lookup per label: the same Off and On strings are reused for all three rows.
			string switchText = SingletonTemplate<ConfigManager>.inst.GetLanguage("Off");
			view._Text_Item1OffBtnName.text = switchText;
			view._Text_Item2OffBtnName.text = switchText;
			view._Text_Item3OffBtnName.text = switchText;
			switchText = SingletonTemplate<ConfigManager>.inst.GetLanguage("On");
			view._Text_Item1OnBtnName.text = switchText;
			view._Text_Item2OnBtnName.text = switchText;
			view._Text_Item3OnBtnName.text = switchText;
		}

        view._Text_Item1Name.text = SingletonTemplate<ConfigManager>.inst.GetLanguage("sound");
        view._Text_Item2Name.text = SingletonTemplate<ConfigManager>.inst.GetLanguage("music");
        view._Text_Item3Name.text = SingletonTemplate<ConfigManager>.inst.GetLanguage("haptic");
		view._Btn_Item1.onClick.AddListener( SettingSound );
		view._Btn_Item2.onClick.AddListener( SettingMusic );
		view._Btn_Item3.onClick.AddListener( SettingHaptic );
		// The haptic row is hidden when WJUtils reports a non-iPhone device, though its listener
		// is still added above.
		if( !WJUtils.IsIPhone() ){
			view._Tsfm_Item3.gameObject.SetActive(false);
		}
		// Visibility of the debug scroll view follows GameManager's debug flag; its button
		// listeners are attached either way.
		view._GO_ScrollView_Debug.SetActive( GameManager.inst.GetIsDebug );
		view._Btn_Item_OpenLogError.onClick.AddListener( Debug_OpenLogError );
		view._Btn_Item_SwitchLanguage.onClick.AddListener( Debug_SwitchLanguage );
		view._Btn_Item_DeleteLocalData.onClick.AddListener( Debug_DeleteLocalData );
		view._Btn_Item_UpgradeLevel.onClick.AddListener( Debug_UpgradeLevel );
		view._Btn_Item_UnlockNextChapter.onClick.AddListener( Debug_UnlockNextChapter );
		view._Btn_Item_AddToken.onClick.AddListener( Debug_AddToken );
		view._Btn_Item_AddCoin.onClick.AddListener( Debug_AddCoin );
	}

	private void Debug_OpenLogError(){
		// The flag starts false and is not reset by Open, so the first press on a new instance
		// passes true.
		isOpenLogError = ! isOpenLogError;
		ActiveReporterCompent.inst.Active( isOpenLogError );
	}
	
	private void Debug_SwitchLanguage(){
		GameManager.SystemLanguage _systemLanguage = GameManager.inst.GetCurSystemLanguage;
		string _curLanguge;
		// Chinese goes to English and any other language goes to Chinese; from English, for
		// example, the message names Chinese. This value only feeds the message text; the switch
		// itself is done by GameManager.SwitchSystemLanguage.
		switch (_systemLanguage ) {
			case GameManager.SystemLanguage.Chinese:
				_systemLanguage = GameManager.SystemLanguage.English;
				_curLanguge = _systemLanguage.ToString();
				break;
			case GameManager.SystemLanguage.English:
				_systemLanguage = GameManager.SystemLanguage.Chinese;
				_curLanguge = _systemLanguage.ToString();
				break;
			default:
				_systemLanguage = GameManager.SystemLanguage.Chinese;
				_curLanguge = _systemLanguage.ToString();
				break;
		}

		UICommonPopWindowInfo _uiCommonPop = new UICommonPopWindowInfo(){
			title = SingletonTemplate<ConfigManager>.inst.GetLanguage("SwitchLanguage"),
			message = string.Format(SingletonTemplate<ConfigManager>.inst.GetLanguage( "SwitchLanguageMessage"), _curLanguge ),
			textBtnName_Ok = SingletonTemplate<ConfigManager>.inst.GetLanguage("31"),
            textBtnName_Cancel = SingletonTemplate<ConfigManager>.inst.GetLanguage("32"),
			callBack = (object param) => {
				// The pop-up is expected to pass a bool here; true switches the language in
				// GameManager and then quits the application.
				if( (bool)param ){
					GameManager.inst.SwitchSystemLanguage();
                    UnityEngine.Application.Quit();
				}
			}
		};
		SingletonBehaviour<UIManager>.inst.OnOpen(UIType.UICommonPopWindow,UILayer.Top,_uiCommonPop);
	}
	private void Debug_DeleteLocalData(){
		UICommonPopWindowInfo _uiCommonPop = new UICommonPopWindowInfo(){
            title = SingletonTemplate<ConfigManager>.inst.GetLanguage("29"),
            message = SingletonTemplate<ConfigManager>.inst.GetLanguage("30"),
            textBtnName_Ok = SingletonTemplate<ConfigManager>.inst.GetLanguage("31"),
            textBtnName_Cancel = SingletonTemplate<ConfigManager>.inst.GetLanguage("32"),
			callBack = (object param) => {
				if( (bool)param ){
					// RemoveLocalData takes a completion callback that quits the app; a false
					// return is only logged and the app keeps running.
					if( !SingletonTemplate<DataManager>.inst.RemoveLocalData(
						(object _null)=>{
							UnityEngine.Application.Quit();
						}
					)){
						Debug.LogError("删除数据失败！！！");
					}
				}
			}
		};
		SingletonBehaviour<UIManager>.inst.OnOpen(UIType.UICommonPopWindow,UILayer.Top,_uiCommonPop);
	}
	private void Debug_UpgradeLevel(){
		SingletonBehaviour<ChapterManager>.inst.GetCurChapterControl.Debug_UpgradeLevel();
	}
	private void Debug_UnlockNextChapter(){
		SingletonBehaviour<UIManager>.inst.OnOpen(UIType.UITip,UILayer.Top);
	}
	private void Debug_AddToken(){
		UICommonPopWindowInfo _uiCommon = new UICommonPopWindowInfo(){
            title = SingletonTemplate<ConfigManager>.inst.GetLanguage("AddTokenName"),
            message = "input",
            textBtnName_Ok = SingletonTemplate<ConfigManager>.inst.GetLanguage("31"),
            textBtnName_Cancel = SingletonTemplate<ConfigManager>.inst.GetLanguage("32"),
			callBack = (object param)=>{
				// Here param is treated as the entered text: a non-null value is converted with
				// ToString and passed unparsed to AddToken, tagged with the Ads source; null does
				// nothing.
				if( param != null ){
					string _paramStr = param.ToString();
					SingletonBehaviour<ChapterManager>.inst.AddToken(_paramStr,CommonEnum.MT_source_GetDiamond.Ads);
				}
			}
		};
		SingletonBehaviour<UIManager>.inst.OnOpen(UIType.UICommonPopWindow,UILayer.Top,_uiCommon);
	}
	private void Debug_AddCoin(){
		UICommonPopWindowInfo _uiCommon = new UICommonPopWindowInfo(){
            title = SingletonTemplate<ConfigManager>.inst.GetLanguage("AddCoinName"),
            message = "input",
            textBtnName_Ok = SingletonTemplate<ConfigManager>.inst.GetLanguage("31"),
            textBtnName_Cancel = SingletonTemplate<ConfigManager>.inst.GetLanguage("32"),
			callBack = (object param)=>{
				if( param != null ){
					string _paramStr = param.ToString();
					ChapterControl chapterControl = SingletonBehaviour<ChapterManager>.inst.GetCurChapterControl;
					// The same string is given to both the AddCoin and AddExp setters, and a tip
					// then echoes the entered value.
					chapterControl.AddCoin = _paramStr;
					chapterControl.AddExp = _paramStr;
                    string _uiStr = SingletonTemplate<ConfigManager>.inst.GetLanguage("AddCoinName") + " -->> " + _paramStr;
                    SingletonBehaviour<UIManager>.inst.OnOpen(UIType.UITip,UILayer.Top,_uiStr);
				}
			}
		};
		SingletonBehaviour<UIManager>.inst.OnOpen(UIType.UICommonPopWindow,UILayer.Top,_uiCommon);
	}
	private void SettingHaptic(){
		// Toggles flip the cached field rather than re-reading GameManager, so they rely on Open
		// having loaded it first.
		isHaptic = !isHaptic;
		GameManager.inst.CurSettingHaptic = isHaptic;
		FlushUI();
	}
	private void SettingMusic(){
		isBgSound = !isBgSound;
		GameManager.inst.CurSettingBgSound = isBgSound;
		FlushUI();
	}
	private void SettingSound(){
		isSound = !isSound;
		GameManager.inst.CurSettingSound = isSound;
		FlushUI();
	}

	private void FlushUI(){
		// Each marker is touched only when its state is wrong: Off should be active when the flag
		// is false, On when it is true. With isSound true and Off showing, Off is hidden and On
		// shown.
		if( view._Tsfm_Itme1Off.gameObject.activeSelf == isSound ){
			view._Tsfm_Itme1Off.gameObject.SetActive( ! isSound );
		}
		if( view._Tsfm_Itme1On.gameObject.activeSelf != isSound ){
			view._Tsfm_Itme1On.gameObject.SetActive( isSound );
		}
		if( view._Tsfm_Itme2Off.gameObject.activeSelf == isBgSound ){
			view._Tsfm_Itme2Off.gameObject.SetActive( ! isBgSound );
		}
		if( view._Tsfm_Itme2On.gameObject.activeSelf != isBgSound ){
			view._Tsfm_Itme2On.gameObject.SetActive( isBgSound );
		}
		if( view._Tsfm_Itme3Off.gameObject.activeSelf == isHaptic ){
			view._Tsfm_Itme3Off.gameObject.SetActive( ! isHaptic );
		}
		if( view._Tsfm_Itme3On.gameObject.activeSelf != isHaptic ){
			view._Tsfm_Itme3On.gameObject.SetActive( isHaptic );
		}
	}

	public override void Open(object param){
		base.Open(param);
		// Flags are reloaded on every open, so changes made elsewhere since the last close are
		// picked up before FlushUI redraws.
		isHaptic = GameManager.inst.CurSettingHaptic;
		isSound = GameManager.inst.CurSettingSound;
		isBgSound = GameManager.inst.CurSettingBgSound;

		FlushUI();
	}

    public override void Close()
    {
		base.Close();
    }
}
