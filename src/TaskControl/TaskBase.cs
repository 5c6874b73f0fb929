/*
 * Task checks against the current chapter: reads a level, compares it with the config of the
 * current task step, and grants rewards. The stored TaskType decides whether the level is the
 * chapter's own or that of one named attribute.
 */
using UnityEngine;

namespace TaskControl
{
    public class TaskBase
    {
        CommonEnum.TaskType type;

        public TaskBase()
        {

        }

        public TaskBase(CommonEnum.TaskType type)
        {
            this.type = type;
        }

        /// <summary>
        /// Returns 0 when the attribute key is missing (after logging) or when a ChapterLevel task
        /// finds no current chapter.
        /// </summary>
        public int GetCurLevel(string chapterAttributeKey)
        {
            int level = 0;

            if (type != CommonEnum.TaskType.ChapterLevel)
            {
                var attributeInfoDic = ChapterManager.inst.GetCurChapterControl.GetAttributeInfoDic;

                ChapterAttribute attribute;

                if(!attributeInfoDic.TryGetValue(chapterAttributeKey, out attribute))
                {
                    Debug.LogError("<" + chapterAttributeKey + "> 查找 <ChapterAttribute > 失败");
                    return 0;
                }

                level = attribute.level;
            }
            else
            {
                var curChapterControl = ChapterManager.inst.GetCurChapterControl;
                if (curChapterControl != null)
                    level = curChapterControl.GetLevel;
            }

            return level;
        }

        public virtual bool GetIsCanGet(string chapterAttributeKey)
        {
            // Once all tasks are complete nothing can be claimed.
            if (TaskManager.inst.IsComplete)
                return false;

            int level = GetCurLevel(chapterAttributeKey);

            var curProgressIndex = TaskManager.inst.GetCurTaskProgressIndex.ToString();

            if (!TaskManager.inst.TryTaskConfig(curProgressIndex, out var taskConfig))
            {
                return false;
            }

            // E.g. a step configured with value 5 is claimable at level 5 or higher; a missing
            // config for the step returns false.
            return level >= taskConfig.value ? true : false;
        }

        public bool GetReward(CommonEnum.MoneyType curRewardType, string targetValue)
        {
            if(string.IsNullOrEmpty(targetValue))
            {
                Debug.LogError("<" + "Type: " + curRewardType.ToString() + ">    " + $"<targetValue: {targetValue}>" + "任务奖励领取失败");
                return false;
            }

            // Coin adds targetValue to the current chapter's coins and Token returns true; any
            // other type logs and returns false.
            switch (curRewardType)
            {
                case CommonEnum.MoneyType.Coin:
                    ChapterManager.inst.GetCurChapterControl.AddCoin = targetValue;
                    return true;
                case CommonEnum.MoneyType.Token:
                    return true;
            }

            Debug.LogError("<" + "Type: " + curRewardType.ToString() + ">    " + $"<targetValue: {targetValue}>"  + "任务奖励领取失败");
            return false;
        }
    }
}
