/*
 * Sets up the app's services at startup, then hands control to the game scene, and manages return
 * reminders around focus changes. On awake it matches Unity's log switch to the game's debug flag,
 * runs the base awake, hides the reporter and hooks scene-change notification. It then runs
 * Initialize and loads "GameScene" last, so the services are ready before the game scene starts.
 * When the app loses focus it schedules three reminder texts, and when focus returns it clears
 * them, so reminders are pending only while the player is away.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class ApplicationScene : WJApplication
{
    protected override void SuperOnAwake()
    {
        if (Debug.unityLogger.logEnabled != GameManager.inst.GetIsDebug)
        {
            Debug.unityLogger.logEnabled = GameManager.inst.GetIsDebug;
        }
        base.SuperOnAwake();

        ActiveReporterCompent.inst.Active(false);

        // Subscribed before the LoadScene call below, so the switch to "GameScene" already reaches
        // GameManager's handler.
        SceneManager.activeSceneChanged += new UnityAction<Scene, Scene>(GameManager.inst.ActiveSceneChanged);

        Initialize();
        SceneManager.LoadScene("GameScene");
    }

    #region 游戏进入后台或返回前台
    /// <summary>
    /// 游戏进入后台(挂起)或返回前台(恢复)
    /// </summary>
    /// <param name="isFocus">是否处于前台</param>
    void OnApplicationFocus(bool isFocus)
    {
        // The MT helper takes a pause flag, which is the inverse of focus.
        GameManager.inst.Au_OnApplicationFocus(isFocus);
        MagicTavernHelper.inst.MT_OnApplicationPause(!isFocus);
        if (isFocus)//--------------进入前台
        {
            //停止推送
            WJUtils.ClearAllLocalNotifications();

            Debug.Log(string.Format("ApplicationScene--------进入前台 {0}", GameManager.inst.GetCurDateTime));
        }
        else//--------------进入后台
        {
            //开启推送
            WJUtils.ClearAllLocalNotifications();
            // Clearing first means each trip to the background leaves only the three reminders
            // added here.
            WJUtils.AddCommonLocalNotifications(MessageTemplate.Tem("notify:nextday").Text, MessageTemplate.Tem("notify:thirdday").Text, MessageTemplate.Tem("notify:fourthday").Text);

            Debug.Log(string.Format("ApplicationScene--------进入后台 {0}", GameManager.inst.GetCurDateTime));
        }
    }
    #endregion

    #region 触发App启动 初始化事件
    /// <summary>
    /// 发起app启动  初始化事件
    /// </summary>
    void TriggerAppStartEvent()
    {
    }
    #endregion

    #region 载入场景前所需相关变量和参数初始化


    // 程序公用内容初始化方法
    void Initialize()
    {
        //iOS的key和秘密
        WJUtils.Start("com.example.idlegame", "WJ_SECRET_KEY", true);

        //登录游戏中心
        Social.localUser.Authenticate(success => {
            // The login result is only logged, and startup goes on whether it succeeds or fails.
            Debug.Log("*** Authenticate: success = " + success);
        });

        MagicTavernHelper.inst.Init("MT_APP_ID", "MT_SECRET_KEY");
        AppsFlyerEventHelper.Init("APPSFLYER_DEV_KEY", "com.example.idlegame");

        IapManager.Init();
        WJUtils.SetTorvilorNativeAndroidVersion(2);

        // GameManager is initialized after the SDK, purchase and analytics setup above.
        GameManager.inst.Init();

        TriggerAppStartEvent();
    }
    #endregion
}
