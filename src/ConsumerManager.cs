/*
 * Owns the consumers of the current chapter. It builds the ConsumerAttribute list once from
 * ConfigConsumer rows under "actor" and creates ConsumerControl instances with "consumer_N" IDs.
 * It wraps each control in a PlayerActor and keeps the controls in a dictionary keyed by that ID.
 * Random spawning draws from UnlockConsumer, while output and unlock totals are summed over the
 * attributes that report themselves unlocked. SwitchScene kills every live control and clears the
 * dictionary; the ID counter is not reset, so IDs keep growing across scenes.
 */
using System.Collections.Generic;
using UnityEngine;


public class ConsumerManager : SingletonTemplate<ConsumerManager>
{

    /// <summary>
    /// Created on first access, so callers never receive null.
    /// </summary>
    public Dictionary<string, ConsumerControl> GetUnlockDates
    {
        get
        {
            if(unlockDates == null)
            {
                unlockDates = new Dictionary<string, ConsumerControl>();
            }

            return unlockDates;
        }
    }



    /// <summary>
    /// 解锁的数据 ！
    /// </summary>
    Dictionary<string, ConsumerControl> unlockDates = null;



    #region Control



    const string configKey = "actor";





    /// <summary>
    /// 当前章节！
    /// </summary>
    Dictionary<string, ConsumerControl> curConsumerControlDic = null;


    /// <summary>
    /// 用于UID标记！
    /// </summary>
    private int curIndex = 0;

    /// <summary>
    /// UID标记！
    /// </summary>
    private string GetCurID
    {
        get
        {
            // Each read advances the counter, so the first read gives "consumer_1" and the next
            // "consumer_2"; read it only when a new ID is wanted.
            curIndex++;
            return string.Format("consumer_{0}", curIndex);
        }
    }

    /// <summary>
    /// 所有物块的总父物体
    /// </summary>
    public Transform gameObjectParent = null;

    public Dictionary<string, ConsumerControl> GetConsumerControlDic
    {
        get
        {

            if (curConsumerControlDic == null)
            {
                curConsumerControlDic = new Dictionary<string, ConsumerControl>();
            }

            return curConsumerControlDic;
        }
    }

    /// <summary>
    /// Every read creates and registers a new control, so it acts as a factory, not a cached value.
    /// Dictionary.Add would throw on a repeated key, which the increasing counter avoids.
    /// </summary>
    public ConsumerControl CreateControl
    {
        get
        {

            string uid = this.GetCurID;

            ConsumerControl  control = new ConsumerControl(uid);

            this.GetConsumerControlDic.Add(uid, control);

            return control;
        }
    }



    /// <summary>
    /// 全部物块的总父物体
    /// </summary>
    public Transform GetGameObjectParent
    {
        get
        {
            // Unity's == also treats a destroyed container as null, so a fresh one is then created
            // at the origin with unit scale.
            if (gameObjectParent == null)
            {
                this.gameObjectParent = new GameObject("Container_Consumer").transform;

                this.gameObjectParent.position = Vector3.zero;
                this.gameObjectParent.localScale = Vector3.one;
                this.gameObjectParent.rotation = Quaternion.identity;
            }

            return gameObjectParent;
        }
    }

    #endregion






    /// <summary>
    /// 初始化！
    /// </summary>
    public void Init()
    {

    }


    public void SwitchScene(string chapterType)
    {
        //杀除当前的所有的资源
        foreach (KeyValuePair<string, ConsumerControl> item in GetConsumerControlDic)
        {
            // Kill does not modify the dictionary, so enumerating it here is allowed; Clear then
            // drops the dead entries.
            item.Value.Kill();
        }

        this.GetConsumerControlDic.Clear();

    }

    /// <summary>
    /// 开始游戏时候的相关逻辑操作，主要是解锁一波.
    /// </summary>
    /// <param name="getCurChapterID"></param>
    public void PlayGame(string getCurChapterID)
    {
    }




    #region Control

    public bool CreateConsumerObj(out Consumer.Actor actor)
    {
        string chapterID = ChapterManager.inst.GetCurChapterID;

        // Reading CreateControl spawns and registers the control; the actor and the control are
        // then linked both ways.
        ConsumerControl control = CreateControl;


        GameObject consumerObj = control.transform.gameObject;
        actor = new Consumer.PlayerActor(consumerObj.transform);
        actor.SetConsumerControl(control);
        control.actor = actor;
        return true;
    }


    /// <summary>
    /// 强行移除这个
    /// </summary>
    public void RemoveConsumerControl(string key)
    {
        if (!GetConsumerControlDic.ContainsKey(key))
        {
            Debug.LogError("没有找到这个 <" + key + "> ！！");
            return;
        }
        else
        {
            // Only the dictionary entry is removed; the control's objects are not killed here.
            GetConsumerControlDic.Remove(key);
        }
    }



    #endregion


    #region Property


    public decimal GetAllOutput
    {
        get
        {
            decimal allOutput = 0;

            // Only attributes reporting GetIsUnlock contribute; with none unlocked the total is 0.
            foreach (var item in GetControlAttributes)
            {
                if(item.GetIsUnlock)
                    allOutput += item.GetCurOutputValue;
            }

            return allOutput;
        }
    }


    public decimal GetCurUnlockCount
    {
        get
        {
            int allUnlockCount = 0;

            foreach (var item in GetControlAttributes)
            {
                if (item.GetIsUnlock)
                    allUnlockCount = allUnlockCount + 1;
            }

            return  allUnlockCount;
        }
    }


    #endregion

    /// <summary>
    /// 解锁的Consumer
    /// </summary>
    List<ConsumerAttribute> unlockConsumer = null;


    public List<ConsumerAttribute> UnlockConsumer
    {
        get
        {
            if(unlockConsumer == null)
            {
                unlockConsumer = new List<ConsumerAttribute>();
            }

            return unlockConsumer;
        }
    }


    /// <summary>
    /// 随机生成！
    /// </summary>
    public ConsumerAttribute GetCreateConsumer_Random
    {
        get
        {
            List<ConsumerAttribute> allAttributes = this.GetControlAttributes;


            int curUnlockCount = this.UnlockConsumer.Count;



            // Random.Range with int bounds excludes the upper bound, so with 3 unlocked entries
            // the index is 0, 1 or 2.
            int index = UnityEngine.Random.Range(0, curUnlockCount);

            return  this.UnlockConsumer[index];
        }
    }


    List<ConsumerAttribute> consumerAttributes = null;

    public List<ConsumerAttribute> GetControlAttributes
    {
        get
        {
            if(consumerAttributes == null)
            {
                consumerAttributes = new List<ConsumerAttribute>();

                // Built once; the order follows the rows returned by ConfigConsumer.Lis, which
                // IsCanUnlock relies on for its 1-based index.
                foreach (var item in ConfigConsumer.Lis(configKey))
                {
                    consumerAttributes.Add(new ConsumerAttribute(item, CommonControlBase.CommonType.Consumer));
                }
            }

            return consumerAttributes;
        }
    }


    /// <summary>
    /// 通过id查找消费想数据模型！
    /// </summary>
    public bool GetControlAttributeItem(string soleID, out ConsumerAttribute attribute)
    {
        attribute = null;

        // Linear search in which the first attribute whose soleID matches wins.
        foreach (var item in GetControlAttributes)
        {
            if(item.soleID == soleID)
            {
                attribute = item;
                return true;
            }
        }

        Debug.LogError("<"+ soleID+"> 没有找到 ConsumerAttribute ！");
        return false;
    }





    public bool IsCanUnlock(int attributeIndex, out string[] unlockNeedValue,out bool isCanUnlockCondition)
    {
        unlockNeedValue = new string[2];

        // attributeIndex is 1-based: 1 reads the first attribute.
        ConsumerAttribute nodeAttribute = GetControlAttributes[attributeIndex -1];

        unlockNeedValue[0] = nodeAttribute.unlockNeed;
        string content = ConfigManager.inst.GetLanguage("40");
        // Slot 1 uses language entry "40" as a format template, filled with the localized unlock
        // condition.
        unlockNeedValue[1] = string.Format(content, ConfigManager.inst.GetLanguage(nodeAttribute.unlockCondition));

        isCanUnlockCondition = nodeAttribute.GetIsCanUnlockCondition;

        // isCanUnlockCondition lets the caller tell an unmet condition apart from a failed
        // GetIsCanUnlock check, since both return false.
        if(!isCanUnlockCondition)
        {
            return false;
        }

        return nodeAttribute.GetIsCanUnlock;
    }

}
