/*
 * A SpeedUp ad item that only sets its maximum active time to 60.
 */
using System;
using UnityEngine;
using DG.Tweening;

[Serializable]
public class AdsItem_SpeedUp : AdsItemBase
{
    public AdsItem_SpeedUp(AdsType type = AdsType.SpeedUp) : base(type)
    {
        maxActiveTime = 60;
    }
}
