/*
 * Runs one device in the scene. The constructor fills the saved fields from a chapter object entry
 * and the stored level, then shows the model for that level. Models are instantiated on demand,
 * one per model name, under the device's root transform and kept in a dictionary, so an upgrade
 * only changes which one is visible. The current model's Animator is cached for play/idle triggers
 * and speed. SetActive toggles the root and the Animator together.
 */
using System;
using System.Collections.Generic;
using Consumer;
using DG.Tweening;
using UnityEngine;

public class ChargesControl : ChargesBase
{
    #region Variable

    private Dictionary<string, GameObject> modelDic;
    private Animator animator;
    public Actor actor;
    #endregion

    #region Parameter

    public Dictionary<string, GameObject> GetModelDic
    {
        get
        {
            if (modelDic == null)
            {
                modelDic = new Dictionary<string, GameObject>();
            }

            return modelDic;
        }

        set
        {
            if (modelDic == null)
            {
                modelDic = new Dictionary<string, GameObject>();
            }

            modelDic = value;
        }
    }

    /// <summary>
    /// A model name is instantiated only the first time it is requested; later calls return the
    /// same object.
    /// </summary>
    public GameObject GetModelItem(string modelName)
    {
        if (GetModelDic.TryGetValue(modelName, out GameObject model))
        {
            return model;
        }

        model = CreateGameObject(modelName);

        modelDic.Add(modelName, model);

        return model;
    }

    #endregion
    
    #region 动画持续时间

    public float durationTime;

    #endregion

    #region 更新模式

    private void RefreshModel()
    {
      // Every cached model, the new one included, is hidden first. After the unlock effect is
      // dispatched at the model's ground position, the current model is shown again 0.3 s later
      // through a timer keyed by soleID.
      GameObject curModelObj =  GetModelItem(GetCurModelName);

        foreach (KeyValuePair<string, GameObject> item in GetModelDic)
        {
            if (item.Value.activeSelf)
            {
                item.Value.SetActive(false);
            }
        }

        // Taken from the new model so that later animation calls target it.
        animator = curModelObj.transform.GetComponentInChildren<Animator>();

        SingletonTemplate<EventManager>.inst.Dispatch("SHOW_DEVICE_EFFECT_UNLOCK",
            new EffectInfo()
            {
                showTime = 1,
                prefabName = "effect_UnlockDevice",
                targetPosition = new Vector3(curModelObj.transform.position.x, 0, curModelObj.transform.position.z),
                targetRotation = Quaternion.Euler(0, -45, 0)
            });

        SingletonBehaviour<TimeHelper>.inst.PlayTime(soleID, 0.3f,
            param => { curModelObj.SetActive(true); });
    }

    #endregion

    #region  创建功能

    private GameObject CreateGameObject(string modelName)
    {
        // Loads from the Game prefab set; a missing prefab logs and returns null. The instance
        // sits at the root's origin with identity rotation and unit scale, and only its top object
        // gets the model layer.
        var prefab = SingletonTemplate<LoadAssetManager>.inst.LoadPrefab(modelName,LoadAssetManager.PrefabConfigDataType.Game);

        if (!prefab)
        {
            Debug.LogError($" <{modelName}> 这个预制体未找到！！！");
            return null;
        }

        GameObject model = GameObject.Instantiate(prefab);

        model.transform.SetParent(GetTransform);
        model.transform.localPosition = Vector3.zero;
        model.transform.localRotation = new Quaternion();
        model.transform.localScale = Vector3.one;

        model.layer = GameManager.layer_Model;

        return model;
    }

    #endregion

    #region 动画播放控制

    public Animator GetAnimator
    {
        get
        {
            if (!animator)
            {
                animator = GetModelItem(GetCurModelName).transform.GetComponentInChildren<Animator>();
            }

            return animator;
        }
    }

    #endregion

    #region 构造

    public ChargesControl(ChapterDate.ObjectData configData)
    {
        // These fields must be set before GetLocalDataKey and RefreshModel below, which read name,
        // soleID and level.
        configID = null;
        
        //经济基础
        isUnlock = true;
        outputCoefficient ="100";
       
        speedCoefficient = 1;
        //设备类型
        chargesType =(int) CommonEnum.ChargesType.Money;
        durationTime = 3;
        inUse = false;

        soleID = configData.index.ToString();

        configID = configData.id;

        // Placement comes only from the entry's first asset, with height forced to 0.
        position = new Vector3( configData.assetDates[0].position.x,0, configData.assetDates[0].position.z);

        rotation = configData.assetDates[0].rotation;
        
        localSacle = configData.assetDates[0].localScale;

        name = configData.assetDates[0].rootObj.name;

        // Level 1 unless a value is saved under name plus soleID. A saved value that fails to
        // parse leaves level at 0, so the default model name is used.
        level = 1;
        
        if (SingletonTemplate<DataManager>.inst.GetData(GetLocalDataKey, out string levelValue))
        {
            if (!int.TryParse(levelValue, out level))
            {
                Debug.Log($"<{level}>");
            }
        }

        RefreshModel();
    }

    #endregion

    #region  动画播放

    public void ControlAnimator(bool isPlay , float playBlend = 1)
    {
        //模型动画参数 播放或待机状态
        if (GetAnimator == null)
        {
            return;
        }

        // No trigger is sent when layer 0's current state already has the tag, so repeated calls
        // do not restart it; playBlend is set only for play.
        string tag = isPlay ? "play" : "idle";

        if (GetAnimator.GetCurrentAnimatorStateInfo(0).IsTag((tag)))
        {
            return;
        }


        GetAnimator.SetTrigger(tag);

        if (isPlay)
        {
            GetAnimator.SetFloat("playBlend", playBlend);
        }
    }

    #endregion

    #region 使用设备

    public void UseDevice()
    {
        //使用设备
        if (!inUse)
        {
            inUse = true;
        }
    }

    public void StopUseDevice()
    {
        if (inUse)
        {
            inUse = false;
        }
    }

    #endregion

    #region 升级

    public bool OnUpgrade()
    {
        // The new level is saved before the model is swapped; the method always returns true.
        level += 1;
        SingletonTemplate<DataManager>.inst.SaveData(GetLocalDataKey, GetLevel.ToString());

        RefreshModel();

        return true;
    }

    #endregion

    #region Base

    public void SetAnimationSpeed(float speed)
    {
        //动画播放速度
        if (GetAnimator)
        {
            // Speeds below 1 are raised to 1: 0.5 plays at 1, while 2 plays at 2.
            float target = Math.Max(speed, 1);

            //设置真实的动画速 度
            if (GetAnimator.speed != target)
            {
                GetAnimator.speed = target;
            }
        }
    }

    public void RefreshPosition(ChapterDate.ObjectData configData)
    {
        // Null data leaves the placement unchanged; otherwise it repeats the constructor's
        // placement from the first asset.
        if (configData != null)
        {
            GetTransform.position =
                new Vector3(configData.assetDates[0].position.x, 
                    0,
                    configData.assetDates[0].position.z);
            
            GetTransform.rotation = configData.assetDates[0].rotation; 
            
            GetTransform.localScale = configData.assetDates[0].localScale; 
        }
    }

    public void SetActive(bool isActive)
    {
        // Acts only on a change. Hiding also disables the Animator and calls StopTime with the
        // soleID key that RefreshModel's delayed show uses.
        if (GetTransform.gameObject.activeSelf != isActive)
        {
            if (GetAnimator)
            {
                if (GetAnimator.enabled != isActive)
                {
                    GetAnimator.enabled = isActive;
                }
            }

            //close
            if (!isActive)
            {
                SingletonBehaviour<TimeHelper>.inst.StopTime(soleID);
            }

            GetTransform.gameObject.SetActive(isActive);
        }
    }

    #endregion
}
