/*
 * Holds one tutorial step built from a config row. The constructor takes the index from the key,
 * parses the type, method and trigger enums, and tags a target UI object with a GuideComponent
 * carrying that index. OnActive checks IsTrigger, closes listed UIs and opens the guide UI with
 * CallBack. CallBack runs OnMethod, which applies the step's action, records completion, closes
 * the guide UI and advances GuideManager.
 */
using UnityEngine;
using System;
using Number = System.Int32;
using GuideControl;

namespace GuideControl
{
    /// <summary>
    /// 引导类
    /// </summary>
    [Serializable]
    public class GuideBase
    {
        /// <summary>
        /// 引导类型（策划区分类型）
        /// </summary>
        public CommonEnum.GuideType guideType;

        /// <summary>
        /// 新手引导表-行
        /// </summary>
        public ConfigGuide config;

        /// <summary>
        /// Parsed from the config key with the "Guide:" prefix removed, so "Guide:3" gives 3. Any
        /// other non-numeric remainder makes Int32.Parse throw.
        /// </summary>
        public Number index;

        /// <summary>
        /// 指引方法（执行逻辑）
        /// </summary>
        public CommonEnum.GuideMethodType guideMethodType;

        /// <summary>
        /// 触发方法
        /// </summary>
        public CommonEnum.GuideTriggerType guideTriggerType;

        /// <summary>
        /// 对应引导的UI对象
        /// </summary>
        public Transform targetObj;

        /// <summary>
        /// 点击目标UI对象回调对象
        /// </summary>
        public GuideComponent guideComponent;

        /// <summary>
        /// 触发条件值
        /// </summary>
        public string triggerValue;

        /// <summary>
        /// 是否已经激活（如果已经激活，不再统计后续</summary>
        public bool active;

        public GuideBase(ConfigGuide config)
        {
            this.config = config;
            triggerValue = config.triggerValue;
            index = Int32.Parse(config.key.Replace("Guide:", null));
            // A failed parse is only logged, and the field keeps its default enum value.
            if (!Enum.TryParse(config.guideType, out guideType))
            {
                Debug.LogError($"<{config.guideType}> 强转 CommonEnum.GuideType 类型失败！");
            }

            if (!Enum.TryParse(config.methodType, out guideMethodType))
            {
                Debug.LogError($"<{config.methodType}> 强转 CommonEnum.GuideMethodType 类型失败！");
            }

            if (!Enum.TryParse(config.triggerType, out guideTriggerType))
            {
                Debug.LogError($"<{config.triggerType}> 强转 CommonEnum.GuideTriggerType 类型失败！");
            }

            if (!String.IsNullOrEmpty(config.targetValue))
            {
                // A path under the main canvas. If nothing is found, the constructor returns early
                // and guideComponent stays null, which the null-conditional calls in OnActive and
                // OnKill tolerate.
                targetObj = SingletonBehaviour<UIManager>.inst.GetMainCanvas.transform.Find(config.targetValue);
                if (!targetObj)
                {
                    Debug.LogError($"<{config.targetValue}>");
                    return;
                }

                // Adds the component only when it is missing, then reads it back in either case so
                // that the index is set on it.
                if (!targetObj.gameObject.GetComponent<GuideComponent>())
                {
                    guideComponent = targetObj.gameObject.AddComponent<GuideComponent>();
                }

                guideComponent = targetObj.gameObject.GetComponent<GuideComponent>();
                guideComponent.guideIndex = index;
            }
        }


        /// <summary>
        /// Only AddCoin does work, passing methodValue to the chapter. If no chapter is current, it
        /// returns before tracking and NextGuide, so the guide UI stays open.
        /// </summary>
        public virtual void OnMethod()
        {
            switch (guideMethodType)
            {
                case CommonEnum.GuideMethodType.Default:
                    break;
                case CommonEnum.GuideMethodType.InheritedOnClick:
                    break;
                case CommonEnum.GuideMethodType.ClickSpeedUp:
                    break;
                case CommonEnum.GuideMethodType.AddCoin:
                    var curChapterControl = SingletonBehaviour<ChapterManager>.inst.GetCurChapterControl;
                    if (curChapterControl == null)
                    {
                        return;
                    }

                    curChapterControl.AddCoin = config?.methodValue;
                    break;
            }

            // Records completion with 1, while OnActive records first activation with 0.
            AuHelper.MtTack("newGuide", SingletonBehaviour<GuideManager>.inst.GetCurGuideIndex, 1);

            SingletonBehaviour<UIManager>.inst.OnClose(UIType.UIGuide);
            SingletonBehaviour<GuideManager>.inst.NextGuide();
        }


        /// <summary>
        /// 是否触发指引
        /// </summary>
        public virtual bool IsTrigger
        {
            // Always false once every guide is complete. GuideIndex and ChapterLevel compare a
            // level with triggerValue. For example, with "5", level 4 gives false and level 5
            // gives true. With no chapter the level stays -1. CanChapterLevel and ShowAdsBtn
            // return their own results. The other types compare -1 against triggerValue.
            get
            {
                if (SingletonBehaviour<GuideManager>.inst.IsCompleteAllGuide)
                {
                    return false;
                }

                Number level = -1;


                switch (guideTriggerType)
                {
                    case CommonEnum.GuideTriggerType.GuideIndex:
                        level = SingletonBehaviour<GuideManager>.inst.GetCurGuideIndex;
                        break;
                    case CommonEnum.GuideTriggerType.ChapterLevel:
                        var curChapterControl = SingletonBehaviour<ChapterManager>.inst.GetCurChapterControl;
                        if (curChapterControl == null)
                        {
                            break;
                        }

                        level = curChapterControl.GetLevel;
                        break;
                    case CommonEnum.GuideTriggerType.CanChapterLevel:
                        return SingletonBehaviour<ChapterManager>.inst.GetCurChapterControl
                            ?.IsCanLevelUp == true;
                    case CommonEnum.GuideTriggerType.ShowAdsBtn:
                        AdsItemBase adsItemBase;
                        if (!SingletonBehaviour<AdsManager>.inst.GetAdsControlItem(AdsType.SpeedUp, out adsItemBase))
                        {
                            return false;
                        }

                        return adsItemBase.IsCanActive;
                }

                return level >= Number.Parse(config.triggerValue); 
            }
        }

        private string description;

        /// <summary>
        /// Fetched from the language table on first use and cached. An empty result is fetched
        /// again on the next read.
        /// </summary>
        public string GetDescription
        {
            get
            {
                if (String.IsNullOrEmpty(description))
                {
                    description = SingletonTemplate<ConfigManager>.inst.GetLanguage(config.cofigLanguageKey);
                }

                return description;
            }
        }

        /// <summary>
        /// Does nothing unless the trigger holds. The tracking call runs once per instance because
        /// of the active flag, but the UI steps run on every qualifying call.
        /// </summary>
        public void OnActive()
        {
            if (!this.IsTrigger)
            {
                return;
            }

            if (!active)
            {
                active = true;

                AuHelper.MtTack("newGuide", SingletonBehaviour<GuideManager>.inst.GetCurGuideIndex, 0);
            }


            var closeUITypes = SingletonBehaviour<UIManager>.inst.GetUIType_AfterUIGame;
            for (int i = 0; i < closeUITypes.Count; i++)
            {
                SingletonBehaviour<UIManager>.inst.OnClose(closeUITypes[i]);
            }

            var showMask = true;
            // ClickSpeedUp opens the guide without its mask. Every other method shows it.
            switch (guideMethodType)
            {
                case CommonEnum.GuideMethodType.ClickSpeedUp:
                    showMask = false;
                    break;
                default:
                    break;
            }
            
            SingletonBehaviour<UIManager>.inst.OnOpen(UIType.UIGuide, UILayer.Guide,
                new UIGuideInfo()
                {
                    description = this.GetDescription,
                    callBack = new Handler(CallBack),
                    showMask =
                        showMask
                });

            
            
            guideComponent?.OnActive();
        }

        /// <summary>
        /// Adapts OnMethod to the Handler signature used by UIGuideInfo.
        /// </summary>
        public void CallBack(object _null)
        {
            OnMethod();
        }

        /// <summary>
        /// guideComponent is null when the target was missing or no target was configured.
        /// </summary>
        public void OnKill()
        {
            guideComponent?.OnKill();
        }
    }
}
