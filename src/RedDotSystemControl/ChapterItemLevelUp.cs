/*
 * Red dot lit when an item of the current chapter can be upgraded with the current coins or
 * unlocked at the current chapter level.
 */
using RedDotSystemControl;
using UnityEngine;

namespace RedDotSystemControl
{
    public class ChapterItemLevelUp : RedDotSystemBase
    {
        public override bool IsActive
        {
            get 
            {
                var curChapterControl = ChapterManager.inst.GetCurChapterControl;
                // Coins are read once and reused for every check in the loop.
                string curCoin = curChapterControl.GetCoin;

                foreach (var item in curChapterControl.GetAttributeInfoDic)
                {
                    // The scan ends at the first attribute with uid 101, 102 or 103, so attributes
                    // enumerated after it are never checked.
                    if (item.Value.uid == 101 || item.Value.uid == 102 || item.Value.uid == 103)
                        break;

                    if (item.Value.GetIsUnlock)
                    {
                        if (!item.Value.GetCanUpgrade(curCoin))
                            continue;

                        return true;
                    }
                    else
                    {
                        if (item.Value.GetCanUnlock(curChapterControl.GetLevel))
                        {
                            return true;
                        }
                    }
                }

                return false; 
            }
        }
    }
}
