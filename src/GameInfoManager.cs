/*
 * Keeps the level nodes as GameSceneInfo pairs of SceneID and Name in a lazily created list.
 * Callers always get a list, which stays empty until something fills it.
 */
using UnityEngine;
using System.Collections.Generic;

using Object = UnityEngine.Object;


/// <summary>
/// 关卡节点
/// </summary>
[System.Serializable]
public class GameSceneInfo
{
    /// <summary>
    /// (本章节步骤内使用，保证id唯一)
    /// </summary>
    public string SceneID;

    /// <summary>
    /// 章节类型id名
    /// </summary>
    public string Name;
}

/// <summary>
/// 本地化数据信息
/// </summary>
public class GameInfoManager : SingletonTemplate<GameInfoManager>
{
    /// <summary>
    /// 关卡节点
    /// </summary>
    List<GameSceneInfo> sceneInfos;
    public List<GameSceneInfo> GetSceneInfos
    {
        get
        {
            if (sceneInfos == null)
            {
                sceneInfos = new List<GameSceneInfo>();
            }

            return sceneInfos;
        }
    }

    #region 数据读写

    /// <summary>
    /// Creates the list before first access. GetSceneInfos would otherwise create it on demand, and
    /// neither replaces a list that already exists.
    /// </summary>
    public void Init()
    {
        if (sceneInfos == null)
        {
            sceneInfos = new List<GameSceneInfo>();
        }
    }



    #endregion 数据读写
}
