/*
 * Tracks a linear sequence of tasks for each chapter. The current position is an index into the
 * ConfigTask rows; it is saved in DataManager under a key that holds the current chapter ID and
 * starts at 1. Each query property looks up the row for that index and reads its type, reward,
 * value or language text, and the task logic goes to one shared TaskBase per TaskType. GetReward
 * pays out through that TaskBase, moves the index on, saves it and raises Refresh_Task_UI;
 * reaching the last index also saves a global completion flag.
 */
using CommonEnum;
using System;
using System.Collections.Generic;
using TaskControl;
using UnityEngine;

public class TaskManager : SingletonBehaviour<TaskManager>
{

    /// <summary>
    /// Zero means not yet read; it is filled from the ConfigTask row count on first access.
    /// </summary>
    int taskMaxIndex;

    public int curTaskProgressIndex;

    private Dictionary<TaskType, TaskBase> taskControlDic;


    /// <summary>
    /// Cached string form of the completion flag, "True" or "False".
    /// </summary>
    private string isComplete;
    public void Init()
    {

    }

    public int GetTaskMaxIndex
    {
        get
        {
            if (taskMaxIndex == 0)
            {
                taskMaxIndex = ConfigTask.Dic().Count;
            }

            return taskMaxIndex;
        }
    }

    /// <summary>
    /// Each chapter saves its own progress; for example, chapter 3 uses CurTaskProgressIndex3.
    /// </summary>
    private string GetDataKey
    {
        get
        {
            return $"CurTaskProgressIndex{SingletonBehaviour<ChapterManager>.inst.GetCurChapterID}";
        }
    }

    /// <summary>
    /// Forces a reload of the saved index into curTaskProgressIndex; returns false when nothing is
    /// saved or the value is not an integer.
    /// </summary>
    public bool SetCurTaskProgressIndex()
    {
        if (!SingletonTemplate<DataManager>.inst.GetData(GetDataKey, out string curTaskProgressIndexValue))
        {
            return false;
        }

        if (!int.TryParse(curTaskProgressIndexValue, out curTaskProgressIndex))
        {
            Debug.LogError($"int<{curTaskProgressIndexValue}> 转化失败！");
            return false;
        }

        return true;
    }

    public int GetCurTaskProgressIndex
    {
        get
        {
            // A chapter with no saved entry starts at task 1; an unparsable saved value logs an
            // error and returns 1, and the field stays 0, so the next read tries again.
            if (curTaskProgressIndex == 0)
            {
                if (SingletonTemplate<DataManager>.inst.GetData(GetDataKey, out string curTaskProgressIndexValue))
                {
                    if (!int.TryParse(curTaskProgressIndexValue, out curTaskProgressIndex))
                    {
                        Debug.LogError($"int<{curTaskProgressIndexValue}> 转化失败！");
                        return 1;
                    }
                }
                else
                {
                    curTaskProgressIndex = 1;
                }
            }

            return curTaskProgressIndex;
        }
    }

    private Dictionary<TaskType, TaskBase> GetTaskControlDic
    {
        get
        {
            // One TaskBase per TaskType except Default, built once and shared by every task of
            // that type.
            if (taskControlDic == null)
            {
                taskControlDic = new Dictionary<TaskType, TaskBase>();
                var taskTypes = typeof(TaskType).GetEnumValues();
                foreach (TaskType key in taskTypes)
                {
                    // if is defaule
                    if (key == TaskType.Default)
                    {
                        continue;
                    }

                    TaskBase taskControl = new TaskBase(key);
                    taskControlDic.Add(key, taskControl);
                }
            }
            return taskControlDic;
        }
    }
    /// <summary>
    /// choose task  get current task type
    /// </summary>
    public TaskType GetCurTaskType
    {
        get
        {
            if (!TryTaskConfig(GetCurTaskProgressIndex.ToString(), out ConfigTask task))
            {
                return TaskType.Default;
            }

            if (!Enum.TryParse(task.type, out TaskType taskType))
            {
                Debug.LogError($"<{task.type}> 转化失败！");
                return TaskType.Default;
            }

            return taskType;
        }
    }

    /// <summary>
    /// choose task  get current task reward type
    /// </summary>
    public MoneyType GetCurRewardType
    {
        get
        {
            if (!TryTaskConfig(GetCurTaskProgressIndex.ToString(), out ConfigTask task))
            {
                return MoneyType.Default;
            }

            if (!Enum.TryParse(task.rewardType, out MoneyType rewardType))
            {
                Debug.LogError($"<{task.rewardType}> 转化失败！");
                return MoneyType.Default;
            }

            return rewardType;
        }
    }

    /// <summary>
    /// choose task  get current task judgment
    /// </summary>
    public TaskBase GetCurTaskControl
    {
        get
        {
            TaskBase curTaskBase = null;
            // Default has no entry in the control map, so when the current task's type cannot be
            // resolved this returns null.
            if (!TryTaskControl(GetCurTaskType, out curTaskBase))
            {
                return null;
            }

            return curTaskBase;
        }
    }

    /// <summary>
    /// choose task  get current task reward value
    /// </summary>
    public string GetCurRewardValue
    {
        get
        {
            if (!TryTaskConfig(GetCurTaskProgressIndex.ToString(), out ConfigTask task))
            {
                return "0";
            }

            return task.rewardValue;
        }
    }

    /// <summary>
    /// choose task  get current task describe
    /// </summary>
    public string GetCurDescribe
    {
        get
        {
            if (!TryTaskConfig(GetCurTaskProgressIndex.ToString(), out ConfigTask task))
            {
                return null;
            }

            // The localized text is a format string: {0} gets the control's current level for the
            // row's targetValue and {1} the row's value, so "Reach level {0}/{1}" with 3 and 5
            // becomes "Reach level 3/5".
            var language = SingletonTemplate<ConfigManager>.inst.GetLanguage(task.languageKey);

            string level = GetCurTaskControl.GetCurLevel(task.targetValue).ToString();
            return string.Format(language, level, task.value);
        }
    }

    /// <summary>
    /// choose task  get current task is can get reward
    /// </summary>
    public bool IsCanGet
    {
        get
        {
            if (!TryTaskConfig(GetCurTaskProgressIndex.ToString(), out ConfigTask task))
            {
                return false;
            }

            return GetCurTaskControl.GetIsCanGet(task.targetValue);
        }
    }

    public bool IsComplete
    {
        get
        {
            // The saved flag is read once and cached; when nothing is saved it defaults to false.
            if (string.IsNullOrEmpty(isComplete) && !SingletonTemplate<DataManager>.inst
                .GetData("TaskManagerIsComplete", out isComplete))
            {
                isComplete = false.ToString();
            }
            return bool.Parse(isComplete);
        }
        set
        {
            // Any assignment stores true, in the cache and under TaskManagerIsComplete; the
            // assigned value is not read.
            isComplete = true.ToString();
            SingletonTemplate<DataManager>.inst.SaveData("TaskManagerIsComplete", isComplete);
        }
    }

    public bool TryTaskControl(TaskType key, out TaskBase taskBase)
    {
        // On a missing key the out value is a new TaskBase, not null, while the method returns
        // false.
        taskBase = new TaskBase();

        if (!GetTaskControlDic.ContainsKey(key))
        {
            Debug.LogError(string.Format(" 当前没有这个 task control <{0}>", key));
            return false;
        }

        taskBase = GetTaskControlDic[key];

        return true;
    }

    public bool TryTaskConfig(string taskProgressIndex, out ConfigTask config)
    {
        config = null;
        var configValue = ConfigTask.Tem(taskProgressIndex);
        if (configValue == null)
        {
            Debug.LogFormat($" ConfigTask  < configKey :{taskProgressIndex}> is null !");
            return false;
        }

        config = configValue;
        return true;
    }

    /// <summary>
    /// Order matters: the current control pays the reward before the index moves, and tracking uses
    /// the finished task's row; task_completed is sent only when the first task is claimed.
    /// </summary>
    public bool GetReward()
    {
        if (!TryTaskConfig(GetCurTaskProgressIndex.ToString(), out ConfigTask task))
        {
            return false;
        }

        if (!GetCurTaskControl.GetReward(GetCurRewardType, GetCurRewardValue))
        {
            return false;
        }

        if (GetCurTaskProgressIndex == 1)
        {
            AppsFlyerEventHelper.TrackEvent("task_completed");
        }

        AuHelper.MtTack("task", AuHelper.GetCurAccumulativeTime, task.soleID, SingletonBehaviour<ChapterManager>.inst.GetCurChapterControl.soleID);

        // Changes the field directly; GetCurTaskProgressIndex then returns it as it is, because it
        // is no longer zero.
        curTaskProgressIndex++;

        // With 10 config rows, claiming task 10 moves the index to 11 and sets IsComplete; the
        // index is still saved afterwards.
        if (GetCurTaskProgressIndex > GetTaskMaxIndex)
        {
            IsComplete = true;
        }

        // Saving after the increment makes a restart resume at the next unclaimed task.
        SingletonTemplate<DataManager>.inst.SaveData(GetDataKey, GetCurTaskProgressIndex.ToString());

        SingletonTemplate<EventManager>.inst.Dispatch("Refresh_Task_UI");


        return true;

    }
}
