using UnityEngine;

/// <summary>
/// 消费者 基础数据
/// </summary>
[System.Serializable]
public class ConsumerBase : CommonObjectBase
{
    /// <summary>
    /// 消费者模型
    /// </summary>
    public Transform transform;

    /// <summary>
    /// 单一消费者 产出系数
    /// </summary>
    public string outputCoefficient;
}
