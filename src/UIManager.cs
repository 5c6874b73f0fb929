/*
 * Creates a persistent UI canvas and maps each UILayer to the child of that canvas with the same
 * name. It loads screen panels from prefabs when first needed, keyed by UIType, and places them in
 * those layers. Init must run before any other call, because it creates the panel dictionary and
 * the layer map that loading and lookup read. OnOpen loads a missing panel, opens it and moves its
 * type to the end of the open-order list, so the last entry is the current screen. OnClose only
 * closes. Player-data events from the EventManager go straight to the UIGame panel, which Init
 * loads up front so these handlers can find it.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIManager : SingletonBehaviour<UIManager>
{
    /// <summary>
    /// Holds one panel per UIType. The two load methods fill it, and every open, close and lookup
    /// reads it.
    /// </summary>
    private Dictionary<UIType, UIBase> UIDict;
    /// <summary>
    /// Built in Init. Each entry is the canvas child whose name equals the layer's enum name.
    /// </summary>
    private Dictionary<UILayer, Transform> UILayerDic;

    /// <summary>
    /// Gives the types opened after the UIGame entry, in open order. For example, the queue
    /// [UIGame, UITask, UIWorldMap] gives [UITask, UIWorldMap]. If UIGame is absent, maxIndex stays
    /// at Count - 1 and the result is empty, as it also is for an empty queue.
    /// </summary>
    public List<UIType> GetUIType_AfterUIGame
    {
        get
        {
            var afterUIGame = new List<UIType>();
            var queue = GetUITypeQueue;
            var maxIndex = Mathf.Max(queue.Count - 1, 0);
            if (queue.Contains(UIType.UIGame))
            {
                maxIndex = queue.IndexOf(UIType.UIGame);
            }
            for (int i = 0; i < queue.Count; i++)
            {
                if (i > maxIndex)
                {
                    afterUIGame.Add(queue[i]);
                }
            }
            return afterUIGame;
        }
    }

    /// <summary>
    /// Holds the open order, oldest first. CurUIType treats the last entry as the current screen.
    /// </summary>
    public List<UIType> uiTypeQueue;
    /// <summary>
    /// Reading creates the list on first use, so a read never returns null. If null is assigned,
    /// the next read replaces it with a new empty list.
    /// </summary>
    public List<UIType> GetUITypeQueue
    {
        get
        {
            if (uiTypeQueue == null)
            {
                uiTypeQueue = new List<UIType>();
            }
            return uiTypeQueue;
        }
        set
        {
            if (uiTypeQueue == null)
            {
                uiTypeQueue = new List<UIType>();
            }
            uiTypeQueue = value;
        }
    }

    /// <summary>
    /// Reading gives the newest entry, or UIType.Default when the list is empty. Writing removes an
    /// earlier entry of the same type before appending, so reopening a type moves it to the end:
    /// [A, B, C] set to A becomes [B, C, A].
    /// </summary>
    public UIType CurUIType
    {
        get
        {
            if (GetUITypeQueue.Count > 0)
            {
                var index = GetUITypeQueue.Count - 1;
                return GetUITypeQueue[index];
            }
            else
            {
                return UIType.Default;
            }
        }

        set
        {
            if (GetUITypeQueue.Contains(value))
            {
                var index = GetUITypeQueue.IndexOf(value);
                GetUITypeQueue.RemoveAt(index);
            }
            GetUITypeQueue.Add(value);
        }
    }

    private GameObject mainCanvas;
    /// <summary>
    /// Caches the game object of the transform field the first time that field is non-null, so
    /// before Init sets the field it may return null.
    /// </summary>
    public GameObject GetMainCanvas
    {
        get
        {
            if (mainCanvas == null)
            {
                mainCanvas = transform?.gameObject;
            }
            return mainCanvas;
        }
    }

    /// <summary>
    /// Set at the end of Init to the UICanvas clone. Inside this class, this field is what
    /// transform refers to.
    /// </summary>
    public Transform transform;

    /// <summary>
    /// The layer's enum value doubles as its sorting order, so the numbers given to UILayer decide
    /// which layer draws on top.
    /// </summary>
    public int GetUISortingOrder(UILayer uiLayer)
    {
        return (int)uiLayer;
    }

    /// <summary>
    /// Returns null for a type not yet loaded. It needs Init to have created UIDict first.
    /// </summary>
    public UIBase GetUIBase(UIType type)
    {
        if (UIDict.ContainsKey(type))
        {
            return UIDict[type];
        }
        return null;
    }

    public void Init()
    {
        UIDict = new Dictionary<UIType, UIBase>();

        // Loads the shared root canvas. Every layer transform below is looked up inside this
        // clone.
        GameObject _UICanvasClone = Instantiate(SingletonTemplate<LoadAssetManager>.inst.LoadPrefab("UICanvas", LoadAssetManager.PrefabConfigDataType.UI));

        DontDestroyOnLoad(_UICanvasClone);
        _UICanvasClone.transform.position = new Vector3(40, 0, 0);
        _UICanvasClone.name = "UICanvas";

        // Each layer is found by its enum name, so the prefab's children must be named exactly
        // Top, Centre, Down, Guide, NetworkNotReachable, Loding and System. A missing child is
        // stored as null.
        UILayerDic = new Dictionary<UILayer, Transform>() { { UILayer.Top, _UICanvasClone.transform.Find(UILayer.Top.ToString()) } };
        UILayerDic.Add(UILayer.Centre, _UICanvasClone.transform.Find(UILayer.Centre.ToString()));
        UILayerDic.Add(UILayer.Down, _UICanvasClone.transform.Find(UILayer.Down.ToString()));
        UILayerDic.Add(UILayer.Guide, _UICanvasClone.transform.Find(UILayer.Guide.ToString()));
        UILayerDic.Add(UILayer.NetworkNotReachable, _UICanvasClone.transform.Find(UILayer.NetworkNotReachable.ToString()));
        UILayerDic.Add(UILayer.Loding, _UICanvasClone.transform.Find(UILayer.Loding.ToString()));
        UILayerDic.Add(UILayer.System, _UICanvasClone.transform.Find(UILayer.System.ToString()));


        //游戏界面的UI布局组件
        void SetUILayout()
        {

            // Tags each layer transform with a UILayoutComponent naming its layer, skipping any
            // transform that already has one.
            foreach (KeyValuePair<UILayer, Transform> item in UILayerDic)
            {
                if (!item.Value.GetComponent<UILayoutComponent>())
                {
                    item.Value.gameObject.AddComponent<UILayoutComponent>().uiLayout = item.Key;
                }
            }
        }
        SetUILayout();
        // Set only after the layers are built, so from here on GetMainCanvas reads the canvas from
        // this field.
        transform = _UICanvasClone.transform;

        // UIGame is loaded and hidden, but not opened and not added to the open-order list. Play
        // opens it later, and the refresh handlers rely on it being in UIDict.
        LoadUIObj(UIType.UIGame, UILayer.Down);
        AddListener();
    }
    private void AddListener()
    {
        SingletonTemplate<EventManager>.inst.AddListener("GAME_STATE_PLAY", Play);
        SingletonTemplate<EventManager>.inst.AddListener("GAME_STATE_PAUSE", Pause);
        SingletonTemplate<EventManager>.inst.AddListener("GAME_STATE_CONTINUE", Continue);
        SingletonTemplate<EventManager>.inst.AddListener("GAME_STATE_STOP", Stop);
        //刷新玩家数据
        SingletonTemplate<EventManager>.inst.AddListener("FLUSH_DATA_PLAYER_EXP", RefreshDataPlayerExp);
        SingletonTemplate<EventManager>.inst.AddListener("FLUSH_DATA_PLAYER_COIN", RefreshDataPlayerCoin);
        SingletonTemplate<EventManager>.inst.AddListener("FLUSH_DATA_PLAYER_LEVEL", RefreshDataPlayerLevel);
        SingletonTemplate<EventManager>.inst.AddListener("REFRESH_DATA_PLAYER_TOKEN", RefreshDataPlayerToken);
    }

    /// <summary>
    /// Each refresh handler passes the event payload unchanged to the UIGame panel loaded in Init.
    /// </summary>
    private void RefreshDataPlayerToken(object curToken)
    {
        (GetUIBase(UIType.UIGame) as UIGame).RefreshDataPlayerToken(curToken);
    }

    private void RefreshDataPlayerLevel(object curLevel)
    {
        (GetUIBase(UIType.UIGame) as UIGame).RefreshDataPlayerLevel(curLevel);
    }

    private void RefreshDataPlayerCoin(object curCoin)
    {
        (GetUIBase(UIType.UIGame) as UIGame).RefreshDataPlayerCoin(curCoin);
    }

    private void RefreshDataPlayerExp(object fillAmount)
    {
        (GetUIBase(UIType.UIGame) as UIGame).RefreshDataPlayerExp(fillAmount);
    }

    private void Stop(object param)
    {
    }

    private void Continue(object param)
    {
    }

    private void Pause(object param)
    {
    }
    /// <summary>
    /// Opens UITask first when tasks are incomplete, then UIGame. UIGame therefore ends up last and
    /// becomes CurUIType, and UITask is left out of GetUIType_AfterUIGame. The guide and red-dot
    /// managers are told only after both panels are open.
    /// </summary>
    public void Play(object param)
    {
        if (!SingletonBehaviour<TaskManager>.inst.IsComplete)
        {
            OnOpen(UIType.UITask, UILayer.Down);
        }
        OnOpen(UIType.UIGame, UILayer.Down);
        SingletonBehaviour<GuideManager>.inst.GamePlay();
        SingletonBehaviour<RedDotSystemManager>.inst.GamePlay();
    }

    /// <summary>
    /// Loads a panel that brings its own canvas. The prefab name is "Canvas" plus the type name,
    /// the clone stays at the scene root instead of under a layer, and the UIBase is attached to
    /// the child named after the type. The component class is resolved by name, so a class named
    /// exactly like the enum value must exist.
    /// </summary>
    bool LoadUIObjOther(UIType uiType, UILayer uiLayer)
    {
        var prefabName = "Canvas" + uiType.ToString();
        var _uiParentClone = Instantiate(SingletonTemplate<LoadAssetManager>.inst.LoadPrefab(prefabName, LoadAssetManager.PrefabConfigDataType.UI));

        _uiParentClone.transform.position = Vector3.zero;
        _uiParentClone.name = prefabName;
        var uiBase = _uiParentClone.transform.Find(uiType.ToString()).gameObject.AddComponent(System.Type.GetType(uiType.ToString())) as UIBase;
        DontDestroyOnLoad(_uiParentClone);
        if (UIDict == null)
        {
            UIDict = new Dictionary<UIType, UIBase>();
        }
        // Dictionary.Add throws on a duplicate type, and the callers check ContainsKey before
        // loading.
        UIDict.Add(uiType, uiBase);

        uiBase.Init(_uiParentClone.transform.Find(uiType.ToString()), uiType);

        return true;
    }

    /// <summary>
    /// Loads a panel from the prefab named "_" plus the type name under the given layer; for
    /// example, UIGame comes from "_UIGame". The clone starts inactive and gets a UIBase subclass
    /// resolved from the type name. It is then registered and initialised with its root transform.
    /// </summary>
    bool LoadUIObj(UIType uiType, UILayer uiLayer)
    {
        var prefabName = "_" + uiType.ToString();
        var _uiParent = Instantiate(SingletonTemplate<LoadAssetManager>.inst.LoadPrefab(prefabName, LoadAssetManager.PrefabConfigDataType.UI), UILayerDic[uiLayer]);

        // World position zero is set after parenting, so the panel sits at the origin whatever the
        // layer's position.
        _uiParent.transform.position = Vector3.zero;
        _uiParent.name = prefabName;
        _uiParent.SetActive(false);
        UIBase uiBase = _uiParent.AddComponent(System.Type.GetType(uiType.ToString())) as UIBase;

        DontDestroyOnLoad(_uiParent);
        if (UIDict == null)
        {
            UIDict = new Dictionary<UIType, UIBase>();
        }
        UIDict.Add(uiType, uiBase);

        uiBase.Init(_uiParent.transform, uiType);

        return true;
    }

    /// <summary>
    /// Opens a panel that has its own canvas, loading it first if needed. Unlike OnOpen, it does
    /// not record the type in the open-order list.
    /// </summary>
    public void OnOpenOther(UIType uiType, UILayer uiLayer, object param = null)
    {
        if (!UIDict.ContainsKey(uiType))
        {
            if (!LoadUIObjOther(uiType, uiLayer))
            {
                return;
            }
        }

        UIDict[uiType].Open(param);
    }

    /// <summary>
    /// The layer matters only on first load. Later calls reuse the panel where it was first placed.
    /// </summary>
    public void OnOpen(UIType uiType, UILayer uiLayer, object param = null)
    {
        if (!UIDict.ContainsKey(uiType))
        {
            if (!LoadUIObj(uiType, uiLayer))
            {
                return;
            }
        }
        UIDict[uiType].Open(param);


        // Recorded after Open, so the type becomes current even if it was already open.
        CurUIType = uiType;
    }
    /// <summary>
    /// Closes the panel without removing its type from the open-order list. A type that was never
    /// loaded is ignored.
    /// </summary>
    public void OnClose(UIType uiType)
    {
        if (UIDict.ContainsKey(uiType))
        {
            UIDict[uiType].Close();
        }
    }

    /// <summary>
    /// Only the four listed screens broadcast the flag for the main screen's top part. Other types
    /// do nothing.
    /// </summary>
    public void SetTopObjHierarchy(UIType uiType, bool isActive)
    {
        switch (uiType)
        {
            case UIType.UIChapterManager:
            case UIType.UIWorldMap:
            case UIType.UITurntable:
            case UIType.UIAchievement:
                SingletonTemplate<EventManager>.inst.Dispatch("Set_UI_Game_Top_Obj_Hierarchy", isActive);
                break;
            default:
                break;
        }
    }

    public GameObject Find(string name)
    {
        return null;
    }

    public GameObject Show(string mask)
    {
        return null;
    }
}
