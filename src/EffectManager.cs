/*
 * Pools two kinds of reusable visual effects, coin rewards and device unlocks, and shows them when
 * the event manager raises the matching events that Init subscribes to. Each pool is a list of
 * EffectControlBase objects that all share one persistent parent object. A show takes the first
 * pooled item, or builds a new one if the pool is empty, passes it a recycle callback, and then
 * removes it from the list. The callback adds the item back when the effect is done. Init must run
 * before any such event fires.
 */
using System.Collections.Generic;
using UnityEngine;

public class EffectManager : SingletonTemplate<EffectManager>
{
    const string parentName = "EffectManager";

    public const string coinEffectObjName = "effect_RewardCoin";
    public const string unlockDeviceEffectObjName = "effect_UnlockDevice";

    Transform parent;
    /// <summary>
    /// Builds the shared parent lazily at the origin with unit scale and keeps it across scene
    /// loads, so pooled effects survive scene changes. Unity's overloaded truth check also rebuilds
    /// the parent if its object was destroyed.
    /// </summary>
    Transform GetParent
    {
        get
        {
            if (!parent)
            {
                parent = new GameObject(parentName).transform;
                parent.position = Vector3.zero;
                parent.localScale = Vector3.one;
                parent.rotation = default;
                Object.DontDestroyOnLoad(parent);
            }

            return parent;
        }
    }

    int effectIndex;
    List<EffectControlBase> consumerEffects;
    /// <summary>
    /// Never returns null. When the pool is empty, a new effect is created and named with the
    /// incremented counter, so the first three coin effects built are named "1", "2" and "3".
    /// </summary>
    EffectControlBase GetConsumerEffects
    {
        get
        {
            if (consumerEffects == null)
            {
                consumerEffects = new List<EffectControlBase>();
            }

            if (consumerEffects.Count <= 0)
            {
                effectIndex++;
                consumerEffects.Add(new EffectControlBase(effectIndex.ToString(), GetParent));
            }

            return consumerEffects[0];
        }
    }
    /// <summary>
    /// 移除消费效果
    /// </summary>
    bool RemoveConsumerEffects()
    {
        if (consumerEffects == null)
        {
            return false;
        }

        if (consumerEffects.Count <= 0)
        {
            return false;
        }

        // Takes the effect just handed out by GetConsumerEffects off the pool, so the next show
        // gets a different instance until this one is recycled.
        consumerEffects.RemoveAt(0);
        return true;
    }

    /// <summary>
    /// Counter kept apart from effectIndex, so device unlock effects are numbered on their own and
    /// both series can hold the same names.
    /// </summary>
    int deviceUnlockEffectIndex = 0;
    List<EffectControlBase> deviceUnlockEffects;
    EffectControlBase GetDeviceUnlockEffects
    {
        get
        {
            if (deviceUnlockEffects == null)
            {
                deviceUnlockEffects = new List<EffectControlBase>();
            }

            if (deviceUnlockEffects.Count <= 0)
            {
                deviceUnlockEffectIndex++;
                deviceUnlockEffects.Add(new EffectControlBase(deviceUnlockEffectIndex.ToString(), GetParent));
            }

            return deviceUnlockEffects[0];
        }
    }
    /// <summary>
    /// 移除设备解锁效果
    /// </summary>
    bool RemoveDeviceUnlockEffects()
    {
        if (deviceUnlockEffects == null)
        {
            return false;
        }

        if (deviceUnlockEffects.Count <= 0)
        {
            return false;
        }

        deviceUnlockEffects.RemoveAt(0);
        return true;
    }

    /// <summary>
    /// Subscribes the two show handlers by event name. Code that raises these events passes an
    /// EffectInfo as the parameter.
    /// </summary>
    public void Init()
    {
        SingletonTemplate<EventManager>.inst.AddListener("SHOW_CONSUMER_EFFECT_OUTPUT_COIN", ShowConsumerEffectOutputCoin);
        SingletonTemplate<EventManager>.inst.AddListener("SHOW_DEVICE_EFFECT_UNLOCK", ShowDeviceEffectUnlock);
    }

    void ShowDeviceEffectUnlock(object effectInfo)
    {
        if (effectInfo == null)
        {
            Debug.LogError("param is null !!!");
            return;
        }

        var tempInfo = effectInfo as EffectInfo;
        if (tempInfo == null)
        {
            Debug.LogError("effectInfo is null !!!");
        }

        // The pooled item is fetched before RemoveDeviceUnlockEffects drops index 0, so the item
        // being shown is the one taken out of the pool.
        GetDeviceUnlockEffects.Show(tempInfo, Recycle_Device);
        RemoveDeviceUnlockEffects();
    }

    void ShowConsumerEffectOutputCoin(object consumerEffectInfo)
    {
        if (consumerEffectInfo == null)
        {
            Debug.LogError("param is null !!!");
            return;
        }

        var tempInfo = consumerEffectInfo as EffectInfo;
        if (tempInfo == null)
        {
            Debug.LogError("consumerEffectInfo is null !!!");
        }

        GetConsumerEffects.Show(tempInfo, Recycle_Consumer);

        RemoveConsumerEffects();
    }

    /// <summary>
    /// Returns a finished effect to the end of the device pool; the item at the front is handed out
    /// next.
    /// </summary>
    void Recycle_Device(object effectControl)
    {
        deviceUnlockEffects.Add(effectControl as EffectControlBase);
    }

    /// <summary>
    /// Same as Recycle_Device, but for the coin effect pool.
    /// </summary>
    void Recycle_Consumer(object consumerEffectControl)
    {
        consumerEffects.Add(consumerEffectControl as EffectControlBase);
    }
}
