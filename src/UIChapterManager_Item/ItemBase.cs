/*
 * Base for the chapter manager's list cards, where each card wraps a UI transform and an Info
 * record describing what it shows. The five-argument constructor takes a soleID from a Consumer or
 * Tutor control and caches the RectTransforms of every child layout group, which SetLayout later
 * rebuilds. The four-argument constructor sets nothing, so subclasses fill transform and info
 * themselves. Subclasses override SetActive and FlushUI to show their card on the right tab and
 * redraw it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;

namespace UIChapterManager_Item
{
    public class ItemBase
    {
        /// <summary>
        /// Colour channels are given as bytes over 255 so Color receives values in the 0–1 range;
        /// subclasses use them as the default hint-text tint.
        /// </summary>
        public const float blueColorR = 60.0f / 255;
        public const float blueColorG = 75.0f / 255;
        public const float blueColorB = 127.0f / 255;
        public const float blueColorA = 1.0f;

        public enum ItemType
        {
            Default,
            Consumer,
            Tutor,
            Common,
        }

        public Transform transform;
        public List<RectTransform> layoutGroups;

        public bool isUnlock;
        public string message_OnClick;
        public ModelToIcon modelToIcon;
        public Info info;

        /// <summary>
        /// Sets no fields, so transform, info and layoutGroups stay null unless the caller assigns
        /// them.
        /// </summary>
        public ItemBase(string contentType, int index, Transform transform, ItemType type)
        {

        }

        public ItemBase(string contentType, int index, Transform transform, object control, ItemType type)
        {
            this.transform = transform;

            string soleID = null;
            // Common and Default leave soleID null; for Consumer and Tutor, control must be the
            // matching type or the member access fails.
            switch (type)
            {
                case ItemType.Consumer:
                    soleID = (control as ConsumerAttribute).soleID;
                    break;
                case ItemType.Tutor:
                    soleID = (control as TutorControl).soleID;
                    break;
                case ItemType.Default:
                    break;
            }

            info = new Info()
            {
                index = index,
                contentType = contentType,
                soleID = soleID,
                type = type,
            };

            // Collected once at construction; SetLayout rebuilds exactly these RectTransforms.
            LayoutGroup[] layouts = transform.GetComponentsInChildren<LayoutGroup>();

            if (layouts != null)
            {
                layoutGroups = new List<RectTransform>();

                for (int i = 0; i < layouts.Length; i++)
                {
                    layoutGroups.Add(layouts[i].gameObject.GetComponent<RectTransform>());
                }
            }
        }

        public void SetLayout()
        {
            if (layoutGroups != null)
            {
                for (int i = 0; i < layoutGroups.Count; i++)
                {
                    AuHelper.ForceRebuildLayoutImmediate(layoutGroups[i]);
                }
            }
        }

        public virtual bool SetActive(string contentType)
        {
            // A card is shown only on the tab whose key equals its contentType; the activeSelf
            // check avoids redundant SetActive calls.
            bool isActive = info.contentType == contentType;
            
            if (transform.gameObject.activeSelf != isActive)
                transform.gameObject.SetActive(isActive);

            return isActive;
        }

        public virtual void FlushUI()
        {

        }

        public class Info
        {
            public int index;
            public string contentType;
            public string soleID;
            public ItemType type;

            public int uid;
            public string name;
            public ChapterControl control;
            public Transform transform;
            public ChapterAttribute attribute;
            public string icon;
            public string content;
            public int unlockNeedLevel;

            public bool unlock;
            public bool canUnlcok;
            public bool canUpgrade;

            public Info()
            {

            }

            public Info(int uid, Transform transform)
            {
                this.uid = uid;
                this.transform = transform;

                // Display name and description come from language keys offset from uid: uid 3
                // reads keys "15" and "25".
                this.name = ConfigManager.inst.GetLanguage((uid + 12).ToString());

                this.control = ChapterManager.inst.GetCurChapterControl;
                // Requires the current chapter to have an attribute keyed by the uid string.
                this.attribute = control.GetAttributeInfoDic[uid.ToString()];
                this.icon = attribute.iconName;

                this.unlockNeedLevel = attribute.unlockNeedLevel;
                this.content = ConfigManager.inst.GetLanguage((uid + 22).ToString());
            }
        }
    }
}
