/*
 * Creates and refreshes every red-dot marker. Config rows from ConfigRedDotSystem.Lis are read on
 * first use, and for each row the object at its targetValue path under the UIManager transform
 * gets a RedDotSystemComponent. GamePlay refreshes every RedDotSystemType once, then listens for
 * Flush_Red_Dot_UI, whose argument must be a RedDotSystemType.
 */
using System.Collections.Generic;
using System;

public class RedDotSystemManager : SingletonBehaviour<RedDotSystemManager>
{
    /// <summary>
    /// Component(s) 获取 <see cref="RedDotSystemComponent"/> ，
    /// 通过Init Config ，生成 RedDotSystemControl
    /// 然后把 RedDotSystemControl 传 Component
    /// </summary>
    public List<RedDotSystemComponent> redDotSystemComponents;
    public List<RedDotSystemComponent> GetRedDotSystemComponents
    {
        get
        {
            // Components are created only on the first read, so config rows added later get no
            // marker.
            if (redDotSystemComponents == null)
            {
                redDotSystemComponents = new List<RedDotSystemComponent>();
                for (int i = 0; i < GetConfigs.Count; i++)
                {
                    var config = GetConfigs[i];
                    var component = SingletonBehaviour<UIManager>.inst.transform.Find(config?.targetValue)
                        ?.gameObject.AddComponent<RedDotSystemComponent>();
                    if (component)
                    {
                        redDotSystemComponents.Add(component.Init(config));
                    }
                }
            }
            return redDotSystemComponents;
        }
    }

    /// <summary>
    /// ConfigRedDotSystem 
    /// </summary>
    public List<ConfigRedDotSystem> configs;
    public List<ConfigRedDotSystem> GetConfigs
    {
        get
        {
            if (configs == null)
            {
                configs = new List<ConfigRedDotSystem>();
                configs = ConfigRedDotSystem.Lis("system");
            }
            return configs;
        }
    }

    public void Init()
    {
        
    }

    public void GamePlay()
    {
        // Walks every name in RedDotSystemType so each marker has the right visibility before any
        // event arrives.
        var typeNames = typeof(CommonEnum.RedDotSystemType).GetEnumNames();
        foreach (string type in typeNames)
        {
            Enum.TryParse(type, out CommonEnum.RedDotSystemType redDotSystemType);
            FlushRedDotUI(redDotSystemType);
        }

        // add listener

        SingletonTemplate<EventManager>.inst.AddListener("Flush_Red_Dot_UI", FlushRedDotUI);
    }

    /// <summary>
    /// The argument is unboxed to RedDotSystemType, so a payload of any other type throws; every
    /// component gets the call and filters by its own type.
    /// </summary>
    private void FlushRedDotUI(object redDotSystemType)
    {
        for (int i = 0; i < GetRedDotSystemComponents.Count; i++)
        {
            GetRedDotSystemComponents[i].FlushUI((CommonEnum.RedDotSystemType)redDotSystemType);
        }
    }
}
