/*
 * Keeps one control per tutor config row, built lazily from ConfigTutor.Lis("tutor") and cached,
 * plus a lazily created scene object that serves as parent for tutor models. The other methods
 * read this list in three ways: by soleID, by bonus type to turn a row's effectItem1 into a
 * multiplier, and by 1-based position to decide unlock order.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 导师管理
/// </summary>
public class TutorManager : SingletonTemplate<TutorManager>
{
    // 导师Excel表中键值
    const string configKey = "tutor";
    // 导师物体存放的父级
    Transform parent;
    // 本地控制器
    List<TutorControl> controls;
    // 导师物体的父对象
    public Transform GetParent
    {
        get
        {
            // Uses Unity's null check, so a parent object that has been destroyed is replaced with
            // a new "Tutor" object.
            if (!parent)
            {
                parent = new GameObject("Tutor").transform;
            }
            return parent;
        }
    }
    // 物体管理
    public List<TutorControl> GetControls
    {
        get
        {
            // Built once, so later changes to the config table are not picked up; list order
            // follows Lis, and the index-based methods below rely on that order.
            if (controls == null)
            {
                controls = new List<TutorControl>();
                foreach (ConfigTutor config in ConfigTutor.Lis(configKey))
                {
                    controls.Add(new TutorControl(config, CommonControlBase.CommonType.Tutor));
                }
            }
            return controls;
        }
    }
    /// <summary>
    /// 获取并返回指定ID对象
    /// </summary>
    public bool GetControlItem(string soleID, out TutorControl control)
    {
        control = null;
        foreach (TutorControl candidate in GetControls)
        {
            if (candidate.soleID == soleID)
            {
                control = candidate;
                return true;
            }
        }
        // A miss logs an error and returns false, leaving control null.
        Debug.LogError(" 没有找到<" + soleID + "> 的控制器！");
        return false;
    }

    public string GetMultiplyingCoefficient
    {
        get
        {
            return "0";
        }
    }
    // 类型额外值加成
    public enum ExtraValueType
    {
        VendingOutput,          // 得到售货员 加成
        SolicitConsumer,        // 消费者雇员开销
        UseDeviceTime,          // 使用设备时间减少
        ConsumerOutput,         // 得到消费者产量倍数
        OffLineOutput,          // 离线产量加成
        AdsOutput               // 广告观看计时器产量

    }
    /// <summary>
    /// 获取额外值
    /// </summary>
    public decimal GetValueExtra(ExtraValueType type)
    {
        TutorControl control = null;
        foreach (TutorControl candidate in GetControls)
        {
            // There is no break, so if several tutors share a type, the last one in the list wins.
            if (candidate.extraValueType == type)
            {
                control = candidate;
            }
        }
        if (control == null)
        {
            Debug.Log("<" + type.ToString() + "> 没有此类型 控制器");
            // A missing type gives 1, a neutral multiplier, while a found control of a type with
            // no case below gives 0.
            return 1;
        }

        // 根据额外类型返回值
        switch (type)
        {
            case ExtraValueType.VendingOutput:
                // effectItem1 is read as a percentage: "20" gives 0.2 here and 1 - 0.2 = 0.8 for
                // UseDeviceTime; non-numeric text makes decimal.Parse throw.
                return decimal.Parse(control.effectItem1) / 100;
            case ExtraValueType.UseDeviceTime:
                return 1 - decimal.Parse(control.effectItem1) / 100;
            case ExtraValueType.OffLineOutput:
                return decimal.Parse(control.effectItem1);
            case ExtraValueType.AdsOutput:
                return 0;
        }
        return 0;
    }
    /// <summary>
    /// 当前导师前两个是否解锁
    /// </summary>
    public bool IsTheTopTwoUnlock(int curIndex)
    {
        if (curIndex <= 2)
        {
            return true;
        }
        // curIndex is 1-based: curIndex 5 checks GetControls[2], the tutor two places earlier.
        return GetControls[curIndex - 3].GetIsUnlock;
    }

    /// <summary>
    /// 上一个物体是否解锁
    /// </summary>
    public bool IsLastUnlock(int curIndex, out string[] unlockNeedValue)
    {
        unlockNeedValue = new string[2];
        // A curIndex below 1 throws ArgumentOutOfRangeException; unlockNeedValue[1] stays null
        // unless the previous tutor is locked.
        TutorControl control = GetControls[curIndex - 1];
        unlockNeedValue[0] = control.unlockNeed;        // 解锁需求值
        if (curIndex >= 2)
        {
            TutorControl previousControl = GetControls[curIndex - 2];
            if (!previousControl.GetIsUnlock)
            {
                // The language entry under key "40" is used as a format string, with the locked
                // tutor's name as argument 0.
                string format = SingletonTemplate<ConfigManager>.inst.GetLanguage("40");
                unlockNeedValue[1] = string.Format(format, previousControl.GetName);
            }
            return previousControl.GetIsUnlock;
        }

        return true;
    }
    /// <summary>
    /// 显示已解锁的
    /// </summary>
    public void ShowModel()
    {
        foreach (TutorControl control in GetControls)
        {
            if (control.GetIsUnlock)
            {
                control.ShowModel();
            }
        }
    }
}
