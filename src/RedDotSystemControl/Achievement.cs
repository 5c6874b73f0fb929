/*
 * Red dot lit while some achievement has a reward ready but is not yet complete, found by scanning
 * all achievements on each read.
 */
namespace RedDotSystemControl
{
    public class Achievement : RedDotSystemBase
    {
        public override bool IsActive
        {
            get
            {
                foreach (var k_v in AchievementManager.inst.GetAchievementControlDic)
                {
                    if (k_v.Value.IsCanGetReward && !k_v.Value.IsComplete)
                    {
                        return true;
                    }
                }

                return false;
            }
        }
    }
}
