/*
 * A singleton that owns one achievement object per achievement type. It builds them lazily into a
 * dictionary keyed by type, on first access from any getter, and keeps them for the manager's
 * lifetime. Callers look an achievement up by type or walk all of them through a list built from
 * the same objects.
 */
using System.Collections.Generic;
using UnityEngine;

public class AchievementManager : SingletonBehaviour<AchievementManager>
{
    Dictionary<CommonEnum.AchievementType, AchievementBase> achievementControlDic;
    public Dictionary<CommonEnum.AchievementType, AchievementBase> GetAchievementControlDic
    {
        get
        {
            // There are six entries, each built with its own type, so the persistence keys and
            // config lookups of each achievement match its key in the dictionary.
            if (achievementControlDic == null)
            {
                achievementControlDic = new Dictionary<CommonEnum.AchievementType, AchievementBase>()
                {
                    {CommonEnum.AchievementType.TurntableNumber , new AchievementControl_TurntableNumber(CommonEnum.AchievementType.TurntableNumber) },
                    {CommonEnum.AchievementType.WatchAdsNumber , new AchievementControl_WatchAdsNumber(CommonEnum.AchievementType.WatchAdsNumber ) },
                    {CommonEnum.AchievementType.UnlockTutor , new AchievementControl_UnlockTutor(CommonEnum.AchievementType.UnlockTutor  ) },
                    {CommonEnum.AchievementType.UnlockConsumer , new AchievementControl_UnlockConsumer(CommonEnum.AchievementType.UnlockConsumer   ) },
                    {CommonEnum.AchievementType.UpgradeTutor , new AchievementControl_UpgradeTutor(CommonEnum.AchievementType.UpgradeTutor    ) },
                    {CommonEnum.AchievementType.UpgradeConsumer , new AchievementControl_UpgradeConsumer(CommonEnum.AchievementType.UpgradeConsumer     ) },
                };
            }
            return achievementControlDic;
        }
    }
    List<AchievementBase> achievementControlList;
    public List<AchievementBase> GetAchievementControlList
    {
        get
        {
            // Built once from the dictionary's values, so the list and the dictionary share the
            // same instances and their saved state.
            if (achievementControlList == null)
            {
                achievementControlList = new List<AchievementBase>();
                var dictEnumerator = GetAchievementControlDic.GetEnumerator();

                while (dictEnumerator.MoveNext())
                {
                    achievementControlList.Add(dictEnumerator.Current.Value);
                }
            }
            return achievementControlList;
        }
    }

    public AchievementBase GetAchievementControlItem(CommonEnum.AchievementType type)
    {
        AchievementBase value = null;
        // An unregistered type logs an error and yields null, so callers must handle null.
        if (!GetAchievementControlDic.TryGetValue(type, out value))
        {
            Debug.LogError(string.Format("没有找到 <{0}> 相关的 AchievementBase ！", type));
            return null;
        }
        return value;
    }

    public void Init()
    {

    }
}
