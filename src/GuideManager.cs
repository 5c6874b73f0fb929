/*
 * Drives the tutorial as a numbered sequence of guide steps built from ConfigGuide entries with
 * keys such as "Guide:3". Progress is stored in DataManager: the current step starts at 1, and
 * NextGuide ends that step, saves the next index and activates it. After the last step, NextGuide
 * saves completion and starts ads. GameManager reads IsCompleteAllGuide to decide whether ads
 * start at play time. While the tutorial is unfinished, an "Active_Guide" event re-activates the
 * current step once its UI is shown.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using GuideControl;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 引导指导
/// </summary>
[System.Serializable]
public class GuideInfoScriptableObject : ScriptableObject
{
    /// <summary>
    /// 阻碍性的引导
    /// </summary>
    public List<GuideChildInfo> infosConstraintGuidance;

    /// <summary>
    /// 弱性的引导
    /// </summary>
    public List<GuideChildInfo> infosWeakGuidance;
}

/// <summary>
/// 引导单项分析
/// </summary>
[System.Serializable]
public class GuideChildInfo
{
    /// <summary>
    /// 引导持久化检索
    /// </summary>
    [HideInInspector]
    public string name;

    /// <summary>
    /// 阻碍性引导(true:阻碍性引导    false：弱引导)
    /// </summary>
    public bool isConstraint;

    /// <summary>
    /// 引导节点索引
    /// </summary>
    public int guiIndex;

    /// <summary>
    /// UI层的路径
    /// </summary>
    public string uiPath;

    public GuideChildInfo(string name, int guiIndex, bool isConstraint)
    {
        // Sets the lookup name, step index and guide kind; uiPath is left unset.
        this.name = name;
        this.guiIndex = guiIndex;
        this.isConstraint = isConstraint;
    }
}

/// <summary>
/// 引导管理器
/// </summary>
public class GuideManager : SingletonBehaviour<GuideManager>
{
    const string configKey_Prefix = "Guide";

    /// <summary>
    /// The string doubles as a loaded flag, where null means the stored value has not been read
    /// yet.
    /// </summary>
    string isCompleteAllGuide_String = null;
    public bool isCompleteAllGuide_Bool;
    public bool IsCompleteAllGuide
    {
        get
        {
            // Reads storage once, caching "False" when the key is missing. NextGuide later sets
            // only the bool; the cached string stops a reload, so the getter returns that bool.
            if (string.IsNullOrEmpty(isCompleteAllGuide_String))
            {
                if (SingletonTemplate<DataManager>.inst.GetData("IsCompleteAllGuide", out isCompleteAllGuide_String))
                {
                    if (!bool.TryParse(isCompleteAllGuide_String, out isCompleteAllGuide_Bool))
                    {
                        Debug.LogError("<" + isCompleteAllGuide_String + ">  转化 bool 失败！");
                    }
                }
                else
                {
                    isCompleteAllGuide_Bool = false;
                    isCompleteAllGuide_String = false.ToString();
                }
            }

            return isCompleteAllGuide_Bool;
        }
    }

    /// <summary>
    /// 引导缓存
    /// </summary>
    public List<GuideControl.GuideBase> guideBasesCache;

    /// <summary>
    /// Maps each step number to its guide object. guideBasesCache gets its own separate GuideBase
    /// for every config, including configs whose key does not parse to a number.
    /// </summary>
    Dictionary<int, GuideControl.GuideBase> guideBaseDic;
    public Dictionary<int, GuideControl.GuideBase> GetGuideBaseDic
    {
        get
        {
            if (guideBaseDic == null)
            {
                guideBaseDic = new Dictionary<int, GuideControl.GuideBase>();
                guideBasesCache = new List<GuideControl.GuideBase>();

                foreach (var config in GetConfigs)
                {
                    // A key such as "Guide:3" becomes 3; a repeated number makes Add throw.
                    if (int.TryParse(config.key.Replace("Guide:", null), out int guideIndex))
                    {
                        guideBaseDic.Add(guideIndex, new GuideControl.GuideBase(config));
                    }

                    guideBasesCache.Add(new GuideControl.GuideBase(config));
                }
            }

            return guideBaseDic;
        }
    }

    List<ConfigGuide> configs;
    public List<ConfigGuide> GetConfigs
    {
        get
        {
            if (configs == null)
            {
                configs = ConfigGuide.Lis(new object[] { configKey_Prefix });
            }

            return configs;
        }
    }

    /// <summary>
    /// 当前引导步数
    /// </summary>
    public int GetCurGuideIndex
    {
        get
        {
            // Falls back to step 1 when nothing is stored; int.Parse throws if the stored text is
            // not a number.
            if (string.IsNullOrEmpty(curGuideIndex) && !SingletonTemplate<DataManager>.inst.GetData("CurGuideIndex", out curGuideIndex))
            {
                curGuideIndex = "1";
            }
     
            return int.Parse(curGuideIndex);
        }
    }
    public string curGuideIndex;

    /// <summary>
    /// 直接获得最大引导数
    /// </summary>
    int guideMaxIndex = 0;
    public int GetGuideMaxIndex
    {
        get
        {
            // The step count equals the number of configs. Zero marks "not counted yet", so with
            // no configs the count is taken again on each read.
            if (guideMaxIndex == 0)
            {
                guideMaxIndex = GetConfigs.Count;
            }

            return guideMaxIndex;
        }
    }

    /// <summary>
    /// 是否是最后一个引导
    /// </summary>
    bool IsMax
    {
        get
        {
            // With 5 configs, step 5 is the last one, and NextGuide at step 5 marks the tutorial
            // done instead of moving to 6. Steps must be numbered 1 to the config count for this
            // to hold.
            return GetCurGuideIndex >= GetGuideMaxIndex;
        }
    }

    public void Init()
    {
        // The listener is registered only while the tutorial is unfinished.
        if (!IsCompleteAllGuide)
        {
            SingletonTemplate<EventManager>.inst.AddListener("Active_Guide", OnActive);
        }
    }

    void OnActive(object param)
    {
        // UI显示后调用
        OnActive(GetCurGuideIndex);
    }

    /// <summary>
    /// 运行引导
    /// </summary>
    public void GamePlay()
    {
        if (IsCompleteAllGuide)
        {
            return;
        }

        // Step 1 also sends the guide_start tracking event, which fires again if the app restarts
        // before step 2 is saved.
        if (GetCurGuideIndex == 1)
        {
            AppsFlyerEventHelper.TrackEvent("guide_start");
        }

        GetGuideBaseDic[GetCurGuideIndex].OnActive();
    }

    public bool NextGuide()
    {
        if (IsCompleteAllGuide)
        {
            return false;
        }

        // The current step is ended before the index changes, and the new index is saved before
        // the next step activates, so a restart resumes at the new step.
        OnKill(GetCurGuideIndex);

        if (IsMax)
        {
            isCompleteAllGuide_Bool = true;
            SingletonTemplate<DataManager>.inst.SaveData("IsCompleteAllGuide", true.ToString());
            AppsFlyerEventHelper.TrackEvent("guide_end");
            SingletonBehaviour<AdsManager>.inst.Init();

            return false;
        }

        // curGuideIndex is updated first so the later reads of GetCurGuideIndex return the new
        // step: at step 3, "4" is stored and step 4 is saved and activated.
        curGuideIndex = (GetCurGuideIndex + 1).ToString();
        SingletonTemplate<DataManager>.inst.SaveData("CurGuideIndex", GetCurGuideIndex.ToString());

        OnActive(GetCurGuideIndex);

        return true;
    }


    #region 引导函数调用

    public void OnActive(int guideIndex)
    {
        // These helpers look up the step by number and throw KeyNotFoundException for a number
        // that has no config.
        GetGuideBaseDic[guideIndex].OnActive();
    }

    public void OnMethod(int guideIndex)
    {
        GetGuideBaseDic[guideIndex].OnMethod();
    }

    public void OnKill(int guideIndex)
    {
        GetGuideBaseDic[guideIndex].OnKill();
    }

    #endregion 引导函数调用

    public bool GetIsTrigger(int index)
    {
        return GetGuideBaseDic[index].IsTrigger;
    }

    public bool GetCurIsTrigger
    {
        get
        {
            // Returns false once the tutorial is complete, and otherwise the current step's
            // IsTrigger.
            if (IsCompleteAllGuide)
            {
                return false;
            }

            return GetGuideBaseDic[GetCurGuideIndex].IsTrigger;
        }
    }
}
