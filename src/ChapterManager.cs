/*
 * Keeps the current chapter and its scene objects, along with the player's diamond balance, token
 * pool and turntable count. The balance, pool and count are each loaded lazily from DataManager
 * and saved back as strings when they change. Chapter controls are built once from the chapter
 * config list. PlayGame, SwitchScene and UnlockChapter show the chosen chapter control and call
 * RefreshObj, which instantiates the model's prefabs under a per-chapter root, caches them by
 * chapter and model ID, and shows only the current one. GetTargetPosition finds objects only after
 * RefreshObj has cached them. The touch listener added to each model calls TouchSpeedUp.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.AI;

public class ChapterManager : SingletonBehaviour<ChapterManager>
{
    #region Variable

    /// <summary>
    /// Cached chapter ID; empty means it has not yet been read from DataManager (see
    /// GetCurChapterID).
    /// </summary>
    private string curChapterId;
    /// <summary>
    /// Replaced, together with the dictionary, the first time GetChapterControlDic is read, so
    /// anything serialized into it is overwritten.
    /// </summary>
    public List<ChapterControl> chapterControlList;
    private Dictionary<string, ChapterControl> chapterControlDic;
    /// <summary>
    /// Maps chapter ID to model ID to the instantiated object that RefreshObj recorded.
    /// </summary>
    private Dictionary<string, Dictionary<string, GameObject>> cacheObjDic;
    /// <summary>
    /// Maps chapter ID to the empty root object that the chapter's instantiated models are parented
    /// under; RefreshObj keeps only the current chapter's root active.
    /// </summary>
    private Dictionary<string, Transform> parentTransform;

    //奖励类型
    public enum OfflineEarningType
    {
        Default,

        /// <summary>
        /// 普通结算
        /// </summary>
        Common,

        /// <summary>
        /// 广告结算
        /// </summary>
        Ads
    }


    //Token钻石

    private string curToken;

    /// <summary>
    /// Zero or below counts as not loaded, so GetTokenPoolValue rereads storage on every read while
    /// the pool is empty.
    /// </summary>
    private double tokenPoolValue;

    //轮盘开奖总次数

    private int TurntableTotalNumber;

    //当前代理身份
    private int curAgentTypeID;

    //快速点击触发加速
    private const int touchCountMin = 3;
    /// <summary>
    /// Number of consecutive touches, each less than touchIntervalTime after the previous one; see
    /// TouchSpeedUp.
    /// </summary>
    private int touchCount;

    //上次触摸时间 计算加速度
    private float lastTouchTime;

    //间隔时间
    private const float touchIntervalTime = 0.3f;

    /// <summary>
    /// Child path looked up in each instantiated model to find the object that receives the touch
    /// listener.
    /// </summary>
    private const string touchSpeedUp_ModelPath = "Parent/BlackFloor";

    #endregion

    #region Parameter

    /// <summary>
    ///  当前 章节 ID  “chapter:Some number”
    /// </summary>
    public string GetCurChapterID
    {
        get
        {
            // The saved ID is read once. A missing record falls back to "chapter:1", which is
            // saved at once so later runs load it.
            if (string.IsNullOrEmpty(curChapterId))
            {
                if (SingletonTemplate<DataManager>.inst.GetData("CurrentChapterID", out curChapterId))
                {
                    return curChapterId;
                }

                curChapterId = "chapter:1";
                SingletonTemplate<DataManager>.inst.SaveData("CurrentChapterID", curChapterId);

                return curChapterId;
            }

            return curChapterId;
        }
    }

    public Dictionary<string, ChapterControl> GetChapterControlDic
    {
        get
        {
            // Builds the list and the dictionary once, in config order, from
            // ConfigChapter.Lis("chapter").
            if (chapterControlDic == null)
            {
                chapterControlDic = new Dictionary<string, ChapterControl>();

                chapterControlList = new List<ChapterControl>();

                List<ConfigChapter> chapterConfigs = ConfigChapter.Lis("chapter");

                for (int i = 0; i < chapterConfigs.Count; i++)
                {
                    string soleId = chapterConfigs[i].chapterID;
                    string curModelName = null;
                    bool isUnlock = true;
                    // A chapter counts as unlocked when GetData returns true for this key; the
                    // stored value itself is discarded.
                    string key = $"ChapterUnlock;{soleId}";
                    //获取数据保存状态
                    isUnlock = SingletonTemplate<DataManager>.inst.GetData(key, out _);

                    //如果是第一章 默认开启
                    if (isUnlock == false && "chapter:1" == soleId)
                    {
                        // The first chapter is always unlocked, and the flag is written so its key
                        // exists from then on.
                        isUnlock = true;
                        SingletonTemplate<DataManager>.inst.SaveData(key, "true");
                    }

                    ChapterControl chapterControl = new ChapterControl(soleId, curModelName, isUnlock);

                    chapterControlList.Add(chapterControl);

                    // Add throws on a repeated chapterID, so chapter IDs in the config must be
                    // unique.
                    chapterControlDic.Add(soleId, chapterControl);
                }
            }

            return chapterControlDic;
        }
    }

    /// <summary>
    /// Resolves positionPath under the cached object of the current chapter's current model. It
    /// returns false and logs at the first missing step: no chapter control, no cache entry for the
    /// chapter or model, or no child at the path.
    /// </summary>
    public bool GetTargetPosition(string positionPath, out Transform targetPosition)
    {
        targetPosition = null;

        ChapterControl chapterControl = GetCurChapterControl;

        if (chapterControl == null)
        {
            Debug.LogError("没有获取到当前的章节控制器！");
            return false;
        }

        string chapterID = chapterControl.soleID;
        string chapterModelID = chapterControl.CurChapterModelID;

        if (!CacheObjDic.ContainsKey(chapterID))
        {
            Debug.LogError("没有获取到缓存的场景组件！");
            return false;
        }

        if (!CacheObjDic[chapterID].ContainsKey(chapterModelID))
        {
            Debug.LogError("没有获取到缓存的场景组件！");
            return false;
        }

        // Transform.Find takes positionPath as a slash-separated path relative to the cached
        // object.
        Transform target = CacheObjDic[chapterID][chapterModelID].transform.Find(positionPath);

        if (!target)
        {
            Debug.LogError($"没有找到 <{positionPath}> 的组件位置！");
            return false;
        }

        targetPosition = target;

        return true;
    }

    //用于暂存当前已生成物体
    public Dictionary<string, Dictionary<string, GameObject>> CacheObjDic
    {
        get
        {
            if (cacheObjDic == null)
            {
                cacheObjDic = new Dictionary<string, Dictionary<string, GameObject>>();
            }

            return cacheObjDic;
        }

        set
        {
            if (cacheObjDic == null)
            {
                cacheObjDic = new Dictionary<string, Dictionary<string, GameObject>>();
            }

            cacheObjDic = value;
        }
    }

    //记录各个父物体根节点 挂载生成物体
    public Dictionary<string, Transform> GetParentTransform
    {
        get
        {
            if (parentTransform == null)
            {
                parentTransform = new Dictionary<string, Transform>();
            }

            return parentTransform;
        }
    }

    #endregion

    #region 钻石相关

    public string GetToken
    {
        get
        {
            if (string.IsNullOrEmpty(curToken))
            {
                // A missing record yields "0". The balance stays as text and is parsed only when
                // it is changed or compared.
                if (!SingletonTemplate<DataManager>.inst.GetData("TokenData", out curToken))
                {
                    curToken = "0";
                }
            }

            return curToken;
        }
    }

    /// <summary>
    /// 添加钻石
    /// </summary>
    /// <param name="value"></param>
    /// <param name="mtSourceType">添加方式</param>
    /// <param name="achievementID">成就ID</param>
    public void AddToken(string value, CommonEnum.MT_source_GetDiamond mtSourceType, string achievementID = null)
    {
        // This check and the parse check below only log, and execution continues. A failed
        // TryParse leaves changeValue at 0, so the balance is saved unchanged.
        if (string.IsNullOrEmpty(value))
        {
            Debug.LogError($"传入的数值不可为零！");
        }

        string tips = SingletonTemplate<ConfigManager>.inst.GetLanguage("42");

        string tipText = string.Format(tips, value);

        // The tip opens before any parsing and shows the raw value text through the language
        // string with key "42".
        SingletonBehaviour<UIManager>.inst.OnOpen(UIType.UITip, UILayer.Top, tipText);

        if (!decimal.TryParse(value, out decimal changeValue))
        {
            Debug.LogError($"<{value}> 字符转化不成功！");
        }

        decimal curValue;
        // Reading GetToken also loads curToken, so the TryParse below works on the stored value.
        if (string.IsNullOrEmpty(GetToken))
        {
            curValue = 0;
        }
        else if (!decimal.TryParse(curToken, out curValue))
        {
            Debug.LogError($"<{curToken}> 字符转化不成功！");
        }

        // The sum is computed in decimal and stored as text: balance "150" plus value "25" gives
        // "175".
        curToken = (curValue + changeValue).ToString();

        // Tracking receives the added amount, the source type as an int and the new balance.
        AuHelper.MtTack("getDiamond", value, (int)mtSourceType, GetToken, achievementID);

        //刷新UI
        SingletonTemplate<DataManager>.inst.SaveData("TokenData", GetToken);
        SingletonTemplate<EventManager>.inst.Dispatch("REFRESH_DATA_PLAYER_TOKEN", GetToken);
    }

    /// <summary>
    /// 减少Token
    /// </summary>
    public void MinusToken(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            Debug.LogError($"传入的数值不可为零！");
        }

        if (!decimal.TryParse(value, out decimal changeValue))
        {
            Debug.LogError($"<{value}> 字符转化不成功！");
        }

        if (!decimal.TryParse(GetToken, out decimal curValue))
        {
            Debug.LogError($"<{GetToken}> 字符转化不成功！");
        }

        // The balance is clamped at zero: "10" minus "25" stores "0", while "40" minus "25" stores
        // "15".
        if (curValue < changeValue)
        {
            curToken = "0";
        }
        else
        {
            curToken = (curValue - changeValue).ToString();
        }

        SingletonTemplate<DataManager>.inst.SaveData("TokenData", GetToken);
        SingletonTemplate<EventManager>.inst.Dispatch("REFRESH_DATA_PLAYER_TOKEN", GetToken);
    }

    /// <summary>
    /// Returns true when the balance is at least unlockNeed, e.g. "100" against "80". If either
    /// value fails to parse it returns false. The balance is not changed.
    /// </summary>
    public bool IsUseToken(string unlockNeed)
    {
        if (!decimal.TryParse(GetToken, out decimal curValue))
        {
            Debug.LogError($"<{GetToken}> 转化失败");
            return false;
        }

        if (!decimal.TryParse(unlockNeed, out decimal needValue))
        {
            Debug.LogError($"<{unlockNeed}> 转化失败");
            return false;
        }

        return curValue >= needValue;
    }

    #endregion

    #region  混池相关

    public bool IsEnforcementGetTokenPool
    {
        // The pool counts as reached at 200 or more.
        get { return GetTokenPoolValue >= 200; }
    }

    public double GetTokenPoolValue
    {
        get
        {
            if (tokenPoolValue <= 0)
            {
                // With no record, the pool is seeded with 10 and saved. A record that fails to
                // parse returns 0 without caching it.
                if (!SingletonTemplate<DataManager>.inst.GetData("tokenPoolValue", out string value))
                {
                    Debug.LogError("DataName.TokenPoolValue 没有数据记录！");
                    tokenPoolValue = 10;
                    SingletonTemplate<DataManager>.inst.SaveData("tokenPoolValue", tokenPoolValue.ToString());
                }
                else if (!double.TryParse(value, out tokenPoolValue))
                {
                    Debug.LogError($" <{value}> DataName.TokenPoolValue 数据转化失败！");
                    return 0;
                }
            }

            return tokenPoolValue;
        }
    }

    public void GetRewardTokenPool()
    {
        // Pays the whole pool into the balance with the Turntable source, then empties the pool
        // and saves 0.
        AddToken(GetTokenPoolValue.ToString(), CommonEnum.MT_source_GetDiamond.Turntable);

        tokenPoolValue = 0;
        SingletonTemplate<DataManager>.inst.SaveData("tokenPoolValue", tokenPoolValue.ToString());
    }

    public void AddTokenPool(double value)
    {
        // Reading GetTokenPoolValue first loads the stored amount, so value adds to it: a stored
        // 30 plus 15 saves 45.
        double curValue = GetTokenPoolValue;
        curValue += value;
        tokenPoolValue = curValue;

        SingletonTemplate<DataManager>.inst.SaveData("tokenPoolValue", tokenPoolValue.ToString());
    }

    public int GetTurntableTotalNumber
    {
        get
        {
            // Zero means not loaded. A missing record or a failed parse returns 0 without caching
            // it.
            if (TurntableTotalNumber == 0)
            {
                if (!SingletonTemplate<DataManager>.inst.GetData("TurntableTotalNumber", out string data))
                {
                    return 0;
                }

                if (!int.TryParse(data, out TurntableTotalNumber))
                {
                    Debug.LogError($" <{data}>  int 转换失败");
                    return 0;
                }
            }

            return TurntableTotalNumber;
        }
    }

    public void AddTurntableTotalNumber()
    {
        // Increments the loaded count, saves it and asks the red-dot system to refresh achievement
        // markers.
        TurntableTotalNumber = GetTurntableTotalNumber + 1;

        //存档
        SingletonTemplate<DataManager>.inst.SaveData("TurntableTotalNumber", GetTurntableTotalNumber.ToString());

        SingletonTemplate<EventManager>.inst.Dispatch("Flush_Red_Dot_UI", CommonEnum.RedDotSystemType.Achievement);
    }

    #endregion

    #region 代理身份相关

    /// <summary>
    /// 当前代理类型ID
    /// </summary>
    public int CurAgentTypeID
    {
        get { return curAgentTypeID; }
        set { curAgentTypeID = value; }
    }


    #endregion

    #region  Function

    public ChapterControl GetCurChapterControl
    {
        get
        {
            // Looks up GetCurChapterID, which also builds the dictionary on first use. Returns
            // null, with a log, when the current ID has no control.
            if (!GetChapterControlDic.TryGetValue(GetCurChapterID, out ChapterControl value))
            {
                Debug.LogError($"   {GetCurChapterID} -- >> cout:{GetChapterControlDic.Count} not get cur chapter control !!! ");
                return null;
            }

            return value;
        }
    }

    public Transform GetParentTransformItem(string chapterID)
    {
        if (GetParentTransform.ContainsKey(chapterID))
        {
            return GetParentTransform[chapterID];
        }

        // The first request for a chapter creates an empty root object named after the chapter ID.
        GetParentTransform.Add(chapterID, new GameObject(chapterID).transform);
        return GetParentTransform[chapterID];
    }

    #endregion

    #region Function

    public void Init()
    {
    }

    /// <summary>
    /// GameScene 开始游戏 发送
    /// </summary>
    public void PlayGame()
    {
        // GetCurChapterControl is used directly here, so the current chapter ID must have a
        // control.
        string curModelID = GetCurChapterControl.CurChapterModelID;

        // Objects are built, and only the current chapter's control shown, only when config data
        // exists for the model.
        if (SingletonTemplate<ConfigManager>.inst.GetChapterDateItem(curModelID, out ChapterDate.ChapterInfo _))
        {
            RefreshObj(curModelID);

            foreach (KeyValuePair<string, ChapterControl> item in GetChapterControlDic)
            {
                item.Value.SetActive(item.Value.soleID == GetCurChapterID);
            }
        }
        else
        {
            Debug.LogError($"not play game ！！！<{curModelID}>");
            return;
        }
    }


    public bool UnlockChapter(string chapterID)
    {
        // Rejects the current chapter and any chapter that SaveUnlockChapterID refuses. On success
        // it shows only the target's control. curChapterId is not changed here, so RefreshObj runs
        // for the current chapter's model.
        if (GetCurChapterID == chapterID)
        {
            Debug.Log("解锁 失败 ！！！已经在当前场景中 ！！！ ");
            return false;
        }

        if (!SingletonTemplate<DataManager>.inst.SaveUnlockChapterID(chapterID))
        {
            Debug.Log("解锁 失败 ！！！存档中已经存在解锁信息！！！");
            return false;
        }

        foreach (var item in GetChapterControlDic)
        {
            item.Value.SetActive(chapterID == item.Value.soleID);
        }

        string curModelID = GetCurChapterControl.CurChapterModelID;

        RefreshObj(curModelID);

        return true;
    }

    /// <summary>
    /// 依据 ModelID 生成游戏场景已解锁的设备
    /// </summary>
    /// <param name="modelID"></param>
    public void RefreshObj(string modelID)
    {
        //获取所有条目物体数据
        if (!SingletonTemplate<ConfigManager>.inst.GetChapterDateItem(modelID, out ChapterDate.ChapterInfo chapterDate))
        {
            Debug.Log($" chapter id : {modelID}  get chapter date failed !!!");
            return;
        }
        
        if (chapterDate.assetDates == null)
        {
            Debug.Log($" chapter id : {modelID}  get chapter date failed !!! because assetDates is null !!!");
            return;
        }

        //进入新场景后 存储数组还没有建立 先手动创建
        if (!CacheObjDic.ContainsKey(GetCurChapterID))
        {
            // The per-chapter cache is created on the first refresh after entering a chapter, so
            // the lookups below always find it.
            CacheObjDic.Add(GetCurChapterID, new Dictionary<string, GameObject>());
        }
        
        //创建预制体挂载  记录
        foreach (ChapterDate.ObjectData itemDate in chapterDate.assetDates)
        {
            // Once an object is stored under modelID, every later entry is skipped. Within one
            // entry each prefab is instantiated, but TryAdd keeps only the first one under
            // modelID.
            if (!CacheObjDic[GetCurChapterID].ContainsKey(modelID))
            {
                foreach (ChapterDate.Object objectData in itemDate.assetDates)
                {
                    //资源加载错误 没有绑定预制体
                    if (!objectData.rootObj)
                    {
                        Debug.Log($"当前{GetCurChapterID} -->> itemDate.id: {itemDate.id} -->> Object.Index: {objectData.index}  is null !!!");
                        continue;
                    }
                    
                    // Parented under the current chapter's root, so hiding that root hides the
                    // whole chapter.
                    GameObject modelObj = GameObject.Instantiate(objectData.rootObj, GetParentTransformItem(GetCurChapterID));
                    modelObj.name = modelID;
                    // Height is forced to 0 whatever the stored y is.
                    modelObj.transform.position =
                        new Vector3(objectData.position.x, 0, objectData.position.z);
                    modelObj.transform.rotation =
                        new Quaternion(objectData.rotation.x, objectData.rotation.y, objectData.rotation.z,
                            objectData.rotation.w);

                    modelObj.transform.localScale = new Vector3(objectData.localScale.x, objectData.localScale.y,
                        objectData.localScale.z);

                    // A model without a child at touchSpeedUp_ModelPath gets no touch listener and
                    // logs an error.
                    Transform touchTransform = modelObj.transform.Find(touchSpeedUp_ModelPath);
                    GameObject touchObj = touchTransform ? touchTransform.gameObject : null;

                    if (touchObj)
                    {
                        var threed_Trigger = touchObj.AddComponent<Threed_Trigger>();
                        if (threed_Trigger)
                        {
                            threed_Trigger.AddListener_TouchSpeedUp(TouchSpeedUp);
                        }
                        else
                        {
                            Debug.LogError("threed_Trigger is null !");
                        }
                    }
                    else
                    {
                        Debug.LogError("touchObj is null !");
                    }

                    CacheObjDic[GetCurChapterID].TryAdd(modelID, modelObj);
                }
            }
        }

        //开始切换显示未解锁设备
        foreach (KeyValuePair<string, Transform> item in GetParentTransform)
        {
            // Only the current chapter's root stays active. Inside it, only the entry keyed by
            // modelID is shown, and the agent type of its child NavMeshSurface is stored and
            // passed to ActorManager.
            item.Value.gameObject.SetActive(item.Key == GetCurChapterID);

            if (item.Key == GetCurChapterID)
            {
                foreach (KeyValuePair<string, GameObject> cacheItem in CacheObjDic[GetCurChapterID])
                {
                    bool isCurModel = cacheItem.Key == modelID;

                    cacheItem.Value.SetActive(isCurModel);

                    if (isCurModel)
                    {
                        NavMeshSurface navMeshSurface = cacheItem.Value.gameObject.GetComponentInChildren<NavMeshSurface>();
                        CurAgentTypeID = navMeshSurface.agentTypeID;
                        SingletonBehaviour<Consumer.ActorManager>.inst.SetAgentType(CurAgentTypeID);
                    }
                }
            }
        }

        SingletonTemplate<TutorManager>.inst.ShowModel();
    }


    /// <summary>
    /// 倍速
    /// </summary>
    /// <param name="_null"></param>
    public void TouchSpeedUp(object _null)
    {
        // Counts touches that arrive within 0.3 s of the previous one; from the third on, the
        // speed-up fires and RestoreSpeedUp is called right after. Example: touches at 5.0, 5.2
        // and 5.4 s give counts 1, 2 and 3, firing on the third. Each further quick touch fires
        // again, and a gap of 0.3 s or more resets the count to 1.
        if (Time.time - lastTouchTime < touchIntervalTime)
        {
            touchCount++;

            if (touchCount >= touchCountMin)
            {
                SingletonBehaviour<Consumer.ActorManager>.inst.TouchSpeedUp();

                SingletonBehaviour<Consumer.ActorManager>.inst.RestoreSpeedUp();
            }
        }
        else
        {
            touchCount = 1;
        }

        lastTouchTime = Time.time;
    }

    /// <summary>
    /// 切换场景
    /// </summary>
    public void SwitchScene(string chapterID)
    {
        // Null or empty IDs and the current ID are ignored.
        if (string.IsNullOrEmpty(chapterID))
        {
            Debug.LogError($"场景 id 不可以是 null !!!!");
            return;
        }

        if (GetCurChapterID == chapterID)
        {
            Debug.Log($"cur chapter id : {GetCurChapterID}  -- >> chapter id : {chapterID}");
            return;
        }

        // Set before the loop, so GetCurChapterID and GetCurChapterControl below already return
        // the new chapter.
        curChapterId = chapterID;

        foreach (var item in GetChapterControlDic)
        {
            item.Value.SetActive(GetCurChapterID == item.Value.soleID);
        }

        string curModelID = GetCurChapterControl.CurChapterModelID;

        RefreshObj(curModelID);

        // The new ID is saved only after the scene objects are refreshed, and then the task
        // progress index is updated.
        SingletonTemplate<DataManager>.inst.SaveData("CurrentChapterID", GetCurChapterID);
        //切换任务
        SingletonBehaviour<TaskManager>.inst.SetCurTaskProgressIndex();
    }

    #endregion
}
