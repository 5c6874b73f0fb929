/*
 * An ExpUp ad item that only sets its maximum active time to 60.
 */
using System;
using UnityEngine;
using DG.Tweening;

[Serializable]
public class AdsItem_ExpUp : AdsItemBase
{
    public AdsItem_ExpUp(AdsType type = AdsType.ExpUp) : base(type)
    {
        maxActiveTime = 60;
    }

}
