using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The layout of each chapter model ("chapter:1.1" ..): assetDates[0] is the scene model, the
/// entries after it are the device slots (id = ConfigCharges key, index = slot, its objects = the
/// device's models), and pointDates hold the doors, start, end and queue points.
/// </summary>
public class ChapterDate : ScriptableObject
{
    public enum PointType
    {
        StartDoorPosition,      // 入口门
        EndDoorPosition,        // 出口门
        StartPosition,          // 出生点
        EndPosition,            // 离场点
        QueuePosition           // 排队点
    }

    [Serializable]
    public class Object
    {
        /// <summary> 模型 </summary>
        public GameObject rootObj;
        /// <summary> 序列 </summary>
        public int index;
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 localScale;
    }

    [Serializable]
    public class ObjectData
    {
        /// <summary> 配置ID </summary>
        public string id;
        /// <summary> 序列 </summary>
        public int index;
        public List<Object> assetDates;
    }

    [Serializable]
    public class PointData
    {
        public PointType type;
        public List<Vector3> positions;
        public List<Quaternion> rotations;

        public Vector3 GetPosition(int index)
        {
            if (positions == null || index < 0 || index >= positions.Count)
            {
                Debug.LogError(string.Format("<{0}> 没有第 {1} 个坐标！", type, index));
                return Vector3.zero;
            }
            return positions[index];
        }

        public List<Vector3> GetPositionList
        {
            get { return positions; }
        }

        public List<Quaternion> GetRotationList
        {
            get { return rotations; }
        }
    }

    [Serializable]
    public class ChapterInfo
    {
        /// <summary> 场景模型ID </summary>
        public string id;
        public List<ObjectData> assetDates;
        public List<PointData> pointDates;

        public bool TryPointData(PointType type, out PointData data)
        {
            data = null;
            if (pointDates == null)
            {
                return false;
            }
            foreach (PointData item in pointDates)
            {
                if (item != null && item.type == type)
                {
                    data = item;
                    return true;
                }
            }
            return false;
        }
    }

    public List<ChapterInfo> chapterInfos;

    /// <summary>
    /// 按场景模型ID查找
    /// </summary>
    public bool GetDateItem(string id, out ChapterInfo date)
    {
        date = null;
        if (chapterInfos == null)
        {
            return false;
        }
        foreach (ChapterInfo item in chapterInfos)
        {
            if (item != null && item.id == id)
            {
                date = item;
                return true;
            }
        }
        return false;
    }
}
