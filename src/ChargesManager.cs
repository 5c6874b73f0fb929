/*
 * Keeps one list of device controls per chapter ID and shows, hides, finds and upgrades them. A
 * chapter's slots come from its current model layout in ConfigManager: the assetDates entries
 * after the first that have a model bound, sorted by index. ShowDevice, reached from SwitchScene
 * and OnUnlockDevice, creates controls for those slots in order up to a count and sets which are
 * active. GetIdleControl, UseChargesControl and OnUpgradeDevice then work on the lists it built.
 * Because this code only ever appends, a control's list position matches its slot order.
 * ChapterManager supplies the current chapter and must already hold the chapter being asked for.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 设备管理
/// </summary>
public class ChargesManager : SingletonTemplate<ChargesManager>
{
    /// <summary>
    /// 所有设备的总父物体
    /// </summary>
    Transform gameObjectParent;

    /// <summary>
    /// 各章节已生成的设备 按槽位顺序  <chapterID, 设备>
    /// </summary>
    Dictionary<string, List<ChargesControl>> chargesControlDic;

    Dictionary<string, List<ChargesControl>> GetChargesControlDic
    {
        get
        {
            // The dictionary is created on first use, so it exists whichever method runs first.
            if (chargesControlDic == null)
            {
                chargesControlDic = new Dictionary<string, List<ChargesControl>>();
            }

            return chargesControlDic;
        }
    }

    /// <summary>
    /// 章节的设备列表
    /// </summary>
    List<ChargesControl> GetChapterControls(string chapterID)
    {
        // An unknown chapter gets an empty list stored under its ID. Later creation then appends
        // to the same list object that is returned here.
        if (!GetChargesControlDic.TryGetValue(chapterID, out List<ChargesControl> controls))
        {
            controls = new List<ChargesControl>();
            GetChargesControlDic.Add(chapterID, controls);
        }

        return controls;
    }

    /// <summary>
    /// 全部设备的总父物体
    /// </summary>
    public Transform GetGameObjectParent
    {
        get
        {
            // Unity's bool test on objects also treats a destroyed container as missing, so a new
            // one is made in that case as well.
            if (!gameObjectParent)
            {
                gameObjectParent = new GameObject("Container_Charges").transform;

                gameObjectParent.position = Vector3.zero;
                gameObjectParent.localScale = Vector3.one;
                gameObjectParent.rotation = Quaternion.identity;
            }

            return gameObjectParent;
        }
    }

    /// <summary>
    /// 初始化！
    /// </summary>
    public void Init()
    {

    }

    /// <summary>
    /// 切换章节：显示本章节前 deviceCount 个设备，隐藏其他章节的设备
    /// </summary>
    public void SwitchScene(string chapterID, int deviceCount)
    {
        // Only other chapters' controls are hidden here. The chosen chapter's own controls are
        // shown or hidden by ShowDevice.
        foreach (KeyValuePair<string, List<ChargesControl>> item in GetChargesControlDic)
        {
            if (item.Key == chapterID)
            {
                continue;
            }

            foreach (ChargesControl control in item.Value)
            {
                control.SetActive(false);
            }
        }

        ShowDevice(chapterID, deviceCount);
    }

    /// <summary>
    /// 生成并显示前 deviceCount 个设备（每个槽位只生成一次），其余隐藏
    /// </summary>
    void ShowDevice(string chapterID, int deviceCount)
    {
        List<ChargesControl> controls = GetChapterControls(chapterID);

        // Slots are read only when more devices are wanted than exist. Lowering the count just
        // hides the surplus controls.
        if (controls.Count < deviceCount)
        {
            if (!GetDeviceSlots(chapterID, out List<ChapterDate.ObjectData> slots))
            {
                return;
            }

            // Creation also stops at the slot count. For example, with 2 controls, deviceCount 5
            // and 4 slots, only slots[2] and slots[3] get controls.
            for (int i = controls.Count; i < deviceCount && i < slots.Count; i++)
            {
                controls.Add(new ChargesControl(slots[i]));
            }
        }

        // Each control whose position is below deviceCount is shown and the rest are hidden. For
        // example, deviceCount 3 shows controls 0 to 2.
        for (int i = 0; i < controls.Count; i++)
        {
            controls[i].SetActive(i < deviceCount);
        }
    }

    /// <summary>
    /// 章节当前场景模型的设备槽位 按 index 排序（assetDates[0] 是场景模型）
    /// </summary>
    bool GetDeviceSlots(string chapterID, out List<ChapterDate.ObjectData> slots)
    {
        slots = new List<ChapterDate.ObjectData>();

        if (!SingletonBehaviour<ChapterManager>.inst.GetChapterControlDic.TryGetValue(chapterID, out ChapterControl chapterControl))
        {
            Debug.LogError($"<{chapterID}> 没有这个章节！");
            return false;
        }

        // Slots follow the chapter's current model ID. After a model change, positions are updated
        // through RefreshDevicePosition.
        return GetDeviceSlotsByModel(chapterControl.CurChapterModelID, out slots);
    }

    bool GetDeviceSlotsByModel(string chapterModelID, out List<ChapterDate.ObjectData> slots)
    {
        slots = new List<ChapterDate.ObjectData>();

        if (!SingletonTemplate<ConfigManager>.inst.GetChapterDateItem(chapterModelID, out ChapterDate.ChapterInfo chapterInfo) || chapterInfo.assetDates == null)
        {
            Debug.LogError($"<{chapterModelID}> 获取场景配置表失败！");
            return false;
        }

        // Starting at 1 skips entry 0, which holds the scene model.
        for (int i = 1; i < chapterInfo.assetDates.Count; i++)
        {
            ChapterDate.ObjectData objectData = chapterInfo.assetDates[i];

            //资源加载错误 没有绑定预制体
            if (objectData.assetDates == null || objectData.assetDates.Count == 0 || !objectData.assetDates[0].rootObj)
            {
                Debug.LogError($"<{chapterModelID}> -->> itemDate.id: {objectData.id} -->> index: {objectData.index} is null !!!");
                continue;
            }

            slots.Add(objectData);
        }

        // Sorting by index makes creation order, and so OnUpgradeDevice's deviceIndex, follow slot
        // index rather than the order entries appear in the layout.
        slots.Sort((a, b) => a.index.CompareTo(b.index));

        return true;
    }

    /// <summary>
    /// 当前章节中 已解锁、显示中、未被使用的设备，没有返回 null
    /// </summary>
    public ChargesControl GetIdleControl
    {
        get
        {
            string chapterID = SingletonBehaviour<ChapterManager>.inst.GetCurChapterID;

            foreach (ChargesControl control in GetChapterControls(chapterID))
            {
                // The first match in slot order wins. A hidden device never counts as idle.
                if (control.isUnlock && !control.inUse && control.GetTransform.gameObject.activeSelf)
                {
                    return control;
                }
            }

            return null;
        }
    }

    /// <summary>
    /// 使用当前章节的设备
    /// </summary>
    public void UseChargesControl(string deviceSoleID)
    {
        if (!GetChargesControl(SingletonBehaviour<ChapterManager>.inst.GetCurChapterID, deviceSoleID, out ChargesControl control))
        {
            return;
        }

        control.UseDevice();
    }

    public bool GetChargesControl(string chapterID, string deviceSoleID, out ChargesControl control)
    {
        control = null;

        foreach (ChargesControl item in GetChapterControls(chapterID))
        {
            if (item.soleID == deviceSoleID)
            {
                control = item;
                return true;
            }
        }

        Debug.LogError($"<{chapterID} - {deviceSoleID}> 没有找到这个设备！");
        return false;
    }

    /// <summary>
    /// 场景模型改变后 按新模型的槽位刷新设备位置
    /// </summary>
    public void RefreshDevicePosition(string chapterID, string chapterModelID)
    {
        if (!GetDeviceSlotsByModel(chapterModelID, out List<ChapterDate.ObjectData> slots))
        {
            return;
        }

        foreach (ChargesControl control in GetChapterControls(chapterID))
        {
            foreach (ChapterDate.ObjectData slot in slots)
            {
                // A control is matched to the slot whose index, as text, equals its soleID. A
                // control with no such slot in the new model keeps its old position.
                if (slot.index.ToString() == control.soleID)
                {
                    control.RefreshPosition(slot);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// 解锁设备：显示到 deviceCount 个
    /// </summary>
    public void OnUnlockDevice(string chapterID, int deviceCount)
    {
        // 其他章节的设备在切换到该章节时生成
        if (chapterID != SingletonBehaviour<ChapterManager>.inst.GetCurChapterID)
        {
            return;
        }

        ShowDevice(chapterID, deviceCount);
    }

    /// <summary>
    /// 强化设备：deviceIndex 从 1 开始，按槽位顺序
    /// </summary>
    public bool OnUpgradeDevice(string chapterID, int deviceIndex)
    {
        List<ChargesControl> controls = GetChapterControls(chapterID);

        // deviceIndex counts from 1, so 1 upgrades controls[0]. An out-of-range value logs an
        // error and returns false.
        if (deviceIndex < 1 || deviceIndex > controls.Count)
        {
            Debug.LogError($"<{chapterID} - {deviceIndex}> 没有这个设备！");
            return false;
        }

        return controls[deviceIndex - 1].OnUpgrade();
    }
}
