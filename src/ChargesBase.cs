/*
 * Holds the saved state of one device (level, output and speed coefficients, device type, usage
 * flag) and values derived from it on demand. The model name follows the level through the level
 * config. The root transform is created at the stored placement the first time it is read. The
 * config and animation name are cached after their first lookup.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 宿舍设备 生成管理
/// </summary>
[System.Serializable]
public class ChargesBase : CommonObjectBase
{
    #region 保存数据

    /// <summary>
    /// The level drives GetCurModelName; 0 or below selects the config's default model.
    /// </summary>
    public int level;

    /// <summary>
    /// 单一设备 产出系数
    /// </summary>
    public string outputCoefficient;

    /// <summary>
    /// 速度系数 建议保存一个基础值
    /// </summary>
    public float speedCoefficient;

    /// <summary>
    /// 代表设备属性
    /// </summary>
    public int chargesType;

    //是否使用本设备
    public bool inUse;

    #endregion

    #region Variable
    /// <summary>
    /// 当前设备等级对应模型name
    /// </summary>
    private string curModelName;
    public Vector3 position;
    public Quaternion rotation;
    public Vector3 localSacle;
    private Transform rootTransform;

    private string curAnimName;

    private ConfigCharges config;
    #endregion

    #region Parameter

    public int GetLevel => level;

    /// <summary>
    /// Recomputed on every read. Level 0 or below takes defaultModelName; otherwise the level's
    /// entry for the config's modelName is used, and a failed lookup is logged.
    /// </summary>
    public string GetCurModelName
    {
        get
        {
            if (GetLevel <= 0)
            {
                curModelName = GetConfig.defaultModelName;
            }
            else if (!SingletonTemplate<ConfigManager>.inst.GetLevelConfigValue(GetLevel, GetConfig.modelName, out curModelName))
            {
                Debug.LogError($"<{GetConfig.modelName} - {GetLevel} >");
            }

            return curModelName;
        }
    }

    /// <summary>
    /// Created once under ChargesManager's parent, with world position and rotation from the stored
    /// values, localSacle as local scale, on the model layer.
    /// </summary>
    public Transform GetTransform
    {
        get
        {
            if (!rootTransform)
            {
                rootTransform = new GameObject(GetLocalDataKey).transform;

                rootTransform.SetParent(SingletonTemplate<ChargesManager>.inst.GetGameObjectParent);
                rootTransform.transform.position = position;
                rootTransform.transform.rotation = rotation;
                rootTransform.transform.localScale = localSacle;
                rootTransform.gameObject.layer = GameManager.layer_Model;
            }

            return rootTransform;
        }
    }

    public Vector3 GetPosition => GetTransform.position;

    public Quaternion GetRotate => GetTransform.rotation;

    /// <summary>
    /// Joins the two with no separator: name "bed" and soleID "3" give "bed3". The same key names
    /// the root object.
    /// </summary>
    public string GetLocalDataKey => name + soleID;

    //动画名字
    public string GetCurAnimName
    {
        get
        {
            if (string.IsNullOrEmpty(curAnimName))
            {
                // The key replaces underscores in name with colons and drops the last character,
                // so "bed_12" becomes "bed:1". A missing config returns null and is looked up
                // again on the next read.
                string key = name.Replace("_", ":");
                key = key.Remove(key.Length - 1);
                ConfigCharges config = ConfigCharges.Tem(key);
                if (config == null)
                {
                    Debug.LogError($"<{key}> not  get ");
                    return null;
                }

                curAnimName = config.animationName;
            }

            return curAnimName;
        }
    }

    /// <summary>
    /// 产出系数
    /// </summary>
    public string GetOutput => outputCoefficient;

    public ConfigCharges GetConfig
    {
        get
        {
            // Without a configID this returns null; otherwise the config is fetched once and then
            // reused.
            if (string.IsNullOrEmpty(configID))
            {
                return null;
            }
            else
            {
                if (config == null)
                {
                    config = ConfigCharges.Tem(configID);
                }

                return config;
            }
        }
    }
    #endregion
}
