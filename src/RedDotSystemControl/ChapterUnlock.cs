/*
 * Red dot lit when any chapter reports it can be unlocked; recomputed on every read, and false
 * when there are no chapters.
 */
namespace RedDotSystemControl
{
    public class ChapterUnlock : RedDotSystemBase
    {
        public override bool IsActive
        {
            get
            {
                foreach (var item in ChapterManager.inst.GetChapterControlDic)
                {
                    if (item.Value.IsCanUnlock)
                        return true;
                }

                return false;
            }
        }
    }
}
