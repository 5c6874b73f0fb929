using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A table of prefabs by name (Resources "Config/PrefabConfigData" for the game,
/// "Config/PrefabConfigData_UI" for the screens). Names use '_' where keys have ':'.
/// </summary>
public class PrefabConfigData : ScriptableObject
{
    [Serializable]
    public class ObjData
    {
        /// <summary> 名称 </summary>
        public string name;
        /// <summary> 预制体 </summary>
        public GameObject prefab;
    }

    public List<ObjData> datas;

    /// <summary>
    /// 按名称查找预制体
    /// </summary>
    public bool GetData(string name, out ObjData data)
    {
        data = null;
        if (datas == null)
        {
            return false;
        }
        foreach (ObjData item in datas)
        {
            if (item != null && item.name == name)
            {
                data = item;
                return true;
            }
        }
        return false;
    }
}
