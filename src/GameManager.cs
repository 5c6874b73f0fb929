/*
 * Runs the game's top-level flow as a persistent singleton component created on first access. Init
 * sets the state to Init and starts the ad, asset, chapter, purchase, effect, consumer, UI, task
 * and guide managers in that order. It then reads the audio and vibration settings so stored
 * values take effect. When the game scene becomes active, the loading UI opens and GamePlay spawns
 * the camera, starts the chapter and UI, and enables ads once the tutorial is finished. Focus
 * changes start or end offline earnings on the current chapter, and every setting is loaded lazily
 * from DataManager and saved whenever it changes.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    static GameManager _inst;

    /// <summary>
    /// Creates a holder object named after the class on first access and keeps it across scene
    /// loads. Only this getter sets _inst, so a GameManager placed in a scene is not picked up.
    /// </summary>
    public static GameManager inst
    {
        get
        {
            // _inst为空，创建GameManager
            if (_inst == null)
            {
                var go = new GameObject(typeof(GameManager).Name);
                DontDestroyOnLoad(go);
                _inst = go.AddComponent<GameManager>();
            }

            // 返回
            return _inst;
        }
    }

    /// <summary>
    /// In Unity, Escape also reports the Android back button, so pressing back opens the exit popup
    /// on the System layer.
    /// </summary>
    void LateUpdate()
    {
        // 监听escape键
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            Debug.Log("Escape");
            SingletonBehaviour<UIManager>.inst.OnOpen(UIType.UIExitPopWindow, UILayer.System, null);
        }
    }

#if GAME_DEBUG
    public const bool isDebug = true;
#else
    public const bool isDebug = false;
#endif

    public const bool isTestDistance = false;
    public bool GetIsTestDistance
    {
        get { return isTestDistance; }
    }

    public bool GetIsDebug
    {
        get { return isDebug; }
    }

    public const int layer_Model = 8;

    public const string initChapterID = "chapter:1";

    public GameState curGameState
    {
        get
        {
            return state;
        }
        set
        {
            state = value;
        }
    }
    GameState state;


    #region 游戏开始和结束


    const string gameSceneName = "GameScene";
    public float testTime = default;
    GameObject gameCamera = default;

    /// <summary>
    /// These two methods act only when isTestDistance is true. PlayTestTime stores the start time
    /// and StopTestTime turns it into elapsed seconds, so a start at 12.5 and a stop at 15.0 leave
    /// testTime at 2.5.
    /// </summary>
    public void PlayTestTime(string uid)
    {
        if (GetIsTestDistance)
        {
            testTime = Time.time;
        }
    }
    public void StopTestTime(string uid)
    {
        if (GetIsTestDistance)
        {
            testTime = Time.time - testTime;
        }
    }


    void Update()
    {

    }

    const float IntervalUpdateTime_OnCheckNetworkReachable = 1f;
    float curUpdateTime_OnCheckNetworkReachable = default;
    bool IsNetworkReachable = default;
    /// <summary>
    /// 当玩家点击暂停键会触发此方法
    /// </summary>
    /// <param name="isFocus"></param>
    public void Au_OnApplicationFocus(bool isFocus)
    {
        // Losing focus starts offline earnings and regaining it ends them, both stamped with the
        // local clock, so the chapter control sees a start and an end around each absence.
        // OnCheckNetworkReachable returns true, so the end call always runs.
        var controlChapter = SingletonBehaviour<ChapterManager>.inst.GetCurChapterControl;
        if (isFocus)
        {
            //继续状态
            if (!OnCheckNetworkReachable())
            {
                return;
            }
            //游戏获得焦点
            controlChapter.EndOfflineEarnings(GetCurDateTime);
        }
        else
        {
            //暂停状态
            //游戏失去焦点
            controlChapter.StartOfflineEarnings(GetCurDateTime);
        }
    }

    /// <summary>
    /// Meant for the active-scene-changed event, where newScene is the newly active scene. Only the
    /// scene named GameScene opens the loading UI and calls GamePlay, which closes that UI again.
    /// </summary>
    public void ActiveSceneChanged(Scene previousScene, Scene newScene)
    {
        if (newScene.name == gameSceneName)
        {
            Debug.LogError(" -- >> Au SuperOnAwakeGameScene");
            SingletonBehaviour<UIManager>.inst.OnOpen(UIType.UILoding, UILayer.Loding, null);
            GamePlay();
        }
    }

    public void AddCoinOrExp()
    {

    }

    #endregion

    #region 时间系统

    public string debugDateTime = default;
    System.DateTime curDateTime = default;
    GameManager.IntTime intTime = default;
    /// <summary>
    /// Returns the device's local clock on every read; curDateTime, which OnGetDateTime sets, is
    /// not consulted here.
    /// </summary>
    public DateTime GetCurDateTime
    {
        get
        {
            return DateTime.Now;
        }
    }
    public GameManager.IntTime GetIntTime
    {
        get
        {
            // IntTime is added to the manager holder object the first time it is needed and then
            // reused.
            if (!intTime)
            {
                intTime = GetManagerObj.gameObject.AddComponent<GameManager.IntTime>();
            }

            return intTime;
        }
    }

    private void OnGetDateTime(object dateTime)
    {
        // Expects a boxed DateTime, because the cast below throws on any other type. GamePlay's
        // state check stops a second call from starting play again.
        debugDateTime = dateTime.ToString();
        Debug.LogWarning("当前时间 <" + debugDateTime + ">");
        curDateTime = (System.DateTime)dateTime;

        GamePlay();
    }

    public class IntTime : MonoBehaviour
    {
        private string timeURL = "http://www.hko.gov.hk/cgi-bin/gts/time5a.pr?a=1";
        /// <summary>
        /// Calls back at once with the device's local time, so the caller gets its value in the
        /// same frame.
        /// </summary>
        public void GetDateTime(Handler CallBack_GetDateTime)
        {
            if (CallBack_GetDateTime != null)
            {
                CallBack_GetDateTime.Invoke(System.DateTime.Now);
            }
        }

        IEnumerator GetDateTime_IEnumerator(Handler CallBack_GetDateTime)
        {
            WWW getTime = new WWW(timeURL);
            yield return getTime;
            if (getTime.isDone && string.IsNullOrEmpty(getTime.error))
            {
                // Drops the first two characters of the response and reads the rest as
                // milliseconds. These are added to the 1970 epoch converted to local time, so a
                // remainder of 1000 lands one second after it. On error the coroutine logs and
                // never calls back.
                var milliseconds = getTime.text.Substring(2);

                DateTime dt = System.DateTime.MinValue;
                dt = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1)).AddMilliseconds(Convert.ToDouble(milliseconds));

                CallBack_GetDateTime?.Invoke(dt);
            }
            else
            {
                Debug.LogError("<" + getTime.error + ">");
            }
        }
    }

    #endregion 时间系统



    #region 游戏设置区

    bool isInitHaptic = false;
    bool isHaptic = false;
    public bool CurSettingHaptic
    {
        get
        {
            if (!isInitHaptic)
            {
                // A missing key means vibration is on; a stored value is parsed as a bool. If
                // parsing fails, the getter returns false without setting isInitHaptic, so the
                // next read tries the stored text again. The setter saves at once.
                if (SingletonTemplate<DataManager>.inst.GetData("CurSettingHaptic", out string tempData))
                {
                    if (!bool.TryParse(tempData, out isHaptic))
                    {
                        Debug.LogError("<" + tempData + "> 转化bool失败");
                        return false;
                    }
                }
                else
                {
                    isHaptic = true;
                }

                isInitHaptic = true;
            }

            return isHaptic;
        }
        set
        {
            isHaptic = value;
            SingletonTemplate<DataManager>.inst.SaveData("CurSettingHaptic", isHaptic.ToString());
        }
    }

    bool isInitSound = false;
    bool isSound = false;
    public bool CurSettingSound
    {
        get
        {
            if (!isInitSound)
            {
                // Loads the same way as haptics, except that a parse failure still marks the value
                // as loaded, leaving isSound false from TryParse. The value is pushed to Voice
                // once on first load and again on every set.
                if (SingletonTemplate<DataManager>.inst.GetData("CurSettingSound", out string tempData))
                {
                    if (!bool.TryParse(tempData, out isSound))
                    {
                        Debug.LogError("<" + tempData + "> 转化bool失败");
                    }
                }
                else
                {
                    isSound = true;
                }

                isInitSound = true;

                Voice.SetVoice(isSound);
            }

            return isSound;
        }
        set
        {
            isSound = value;
            Voice.SetVoice(isSound);
            SingletonTemplate<DataManager>.inst.SaveData("CurSettingSound", isSound.ToString());
        }
    }
    bool isInitBgSound = false;
    bool isBgSound = false;
    public bool CurSettingBgSound
    {
        get
        {
            if (!isInitBgSound)
            {
                if (SingletonTemplate<DataManager>.inst.GetData("CurSettingBgSound", out string tempData))
                {
                    if (!bool.TryParse(tempData, out isBgSound))
                    {
                        Debug.LogError("<" + tempData + "> 转化bool失败");
                    }
                }
                else
                {
                    isBgSound = true;
                }

                isInitBgSound = true;
            }
            // Unlike the other two settings, this getter calls Voice.SetMusic on every read, not
            // only on first load, so reading it re-applies the music setting.
            Voice.SetMusic(isBgSound, true);

            return isBgSound;
        }
        set
        {
            isBgSound = value;
            Voice.SetMusic(isBgSound, true);
            SingletonTemplate<DataManager>.inst.SaveData("CurSettingBgSound", isBgSound.ToString());
        }
    }

    /// <summary>
    /// Default means not loaded yet. The value is stored by enum name, such as "English".
    /// </summary>
    public enum SystemLanguage
    {
        Default = 0,
        Chinese = 1,
        English = 2
    }

    SystemLanguage curSystemLanguage = default;

    public void SwitchSystemLanguage()
    {
        // Loads the stored language first, then toggles between Chinese and English. Default,
        // which can remain after a failed parse, switches to Chinese. The new choice is saved by
        // name.
        curSystemLanguage = GetCurSystemLanguage;

        switch (curSystemLanguage)
        {
            case SystemLanguage.Chinese:
                curSystemLanguage = SystemLanguage.English;
                break;
            case SystemLanguage.English:
                curSystemLanguage = SystemLanguage.Chinese;
                break;
            default:
                curSystemLanguage = SystemLanguage.Chinese;
                break;
        }

        SingletonTemplate<DataManager>.inst.SaveData("CurSystemLanguage", curSystemLanguage.ToString());
    }
    public SystemLanguage GetCurSystemLanguage
    {
        get
        {
            if (curSystemLanguage == SystemLanguage.Default)
            {
                // With nothing stored, English is chosen and saved. A stored name such as
                // "Chinese" parses back to the enum, while a failed parse leaves Default, so the
                // store is read again on the next call.
                if (!SingletonTemplate<DataManager>.inst.GetData("CurSystemLanguage", out string tempSystemLanguage))
                {
                    curSystemLanguage = SystemLanguage.English;
                    SingletonTemplate<DataManager>.inst.SaveData("CurSystemLanguage", SystemLanguage.English.ToString());

                    return curSystemLanguage;
                }

                if (!Enum.TryParse(tempSystemLanguage, out curSystemLanguage))
                {
                    Debug.LogError("<" + tempSystemLanguage + "> enum 转化失败！");
                }
            }

            return curSystemLanguage;
        }
    }

    #endregion 游戏设置区


    public void Init()
    {
        // The state is set to Init first so that GamePlay can later move it to Play. Managers
        // below start in this order.
        curGameState = GameState.Init;

        #region 广告视频

        SingletonTemplate<AuRewardedVideo>.inst.Init();

        #endregion

        #region 资源加载管理

        SingletonTemplate<LoadAssetManager>.inst.Init();

        #endregion


        #region 章节管理

        SingletonBehaviour<ChapterManager>.inst.Init();

        #endregion

        #region 购买管理

        SingletonTemplate<ChargesManager>.inst.Init();

        #endregion

        #region 特效

        SingletonTemplate<EffectManager>.inst.Init();

        #region 消费品

        SingletonTemplate<ConsumerManager>.inst.Init();
        SingletonBehaviour<Consumer.ActorManager>.inst.Init();

        #endregion

        #endregion

        #region UI管理

        SingletonBehaviour<UIManager>.inst.Init();

        #endregion

        #region 任务

        SingletonBehaviour<TaskManager>.inst.Init();

        #endregion

        #region 引导系统

        SingletonBehaviour<GuideManager>.inst.Init();

        #endregion

        #region 游戏声效

        // These reads exist for their side effects: they load the stored settings and apply sound
        // and music to Voice.
        var tempBgSound = CurSettingBgSound;
        var tempSound = CurSettingSound;
        var tempHaptic = CurSettingHaptic;

        #endregion
    }

    #region 游戏资源

    public GameObject GetCamera
    {
        get
        {
            return gameCamera;
        }
    }

    #endregion 游戏资源

    #region 游戏主要流程


    /// <summary>
    /// 游戏开始了
    /// </summary>
    public void GamePlay()
    {
        // Returns while the state is Play, so only the first of the scene-change and OnGetDateTime
        // calls starts play.
        if (curGameState == GameState.Play)
        {
            return;
        }

        curGameState = GameState.Play;
        SingletonBehaviour<UIManager>.inst.OnClose(UIType.UILoding);

        // The camera prefab from LoadAssetManager is cloned at the origin with unit scale;
        // GetCamera returns this clone.
        gameCamera = Instantiate(LoadAssetManager.inst.GetGameCamera);
        gameCamera.transform.position = default;
        gameCamera.transform.rotation = Quaternion.identity;
        gameCamera.transform.localScale = Vector3.one;

        SingletonBehaviour<ChapterManager>.inst.PlayGame();

        SingletonBehaviour<UIManager>.inst.Play(null);



        // Ads start here only for players who have already finished the tutorial. Otherwise
        // GuideManager.NextGuide starts them when the last step ends.
        if (SingletonBehaviour<GuideManager>.inst.IsCompleteAllGuide)
        {
            SingletonBehaviour<AdsManager>.inst.Init();
        }

        Voice.PlayBgMusic();
    }
    /// <summary>
    /// 暂停
    /// </summary>
    public void GamePause()
    {
        // Pause, Continue and Stop only change curGameState; GamePlay's early return reacts only
        // to the Play state.
        curGameState = GameState.Pause;
    }

    /// <summary>
    /// 继续
    /// </summary>
    public void GameContinue()
    {
        curGameState = GameState.Continue;
    }

    /// <summary>
    /// 结束游戏.
    /// </summary>
    public void GameStop()
    {
        curGameState = GameState.Stop;
    }

    bool OnCheckNetworkReachable()
    {
        return true;
    }

    #endregion 游戏主要流程


    /// <summary>
    /// Persistent holder named ManagerDic, created on demand and rebuilt if destroyed; the IntTime
    /// component is attached to it.
    /// </summary>
    public Transform GetManagerObj
    {
        get
        {
            if (!managerObj)
            {
                managerObj = new GameObject("ManagerDic");
                DontDestroyOnLoad(managerObj);
            }

            return managerObj.transform;
        }
    }
    GameObject managerObj;

    public string GetChapterIndexAndLevel
    {
        get
        {
            ChapterControl curChapterControl = SingletonBehaviour<ChapterManager>.inst.GetCurChapterControl;

            // Joins the current chapter's index and level with no separator, so chapter 2 at level
            // 15 gives "215".
            return string.Format("{0}{1}", curChapterControl.chapterIndex, curChapterControl.GetLevel);
        }
    }
}
