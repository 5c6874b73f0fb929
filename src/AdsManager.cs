using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
///  广告系统管理类
///  
///  ---1.推广  
///     ---1.1 类别：  a.礼盒
///                 b.单次金币 直接掉落给玩家
///                 c.无尽灯  单周目每分钟增长币值 vip可以无限叠加激活   功能：加速X倍
///                 d.邪恶猫鼬 7天增长币值 单次     功能：天赋点X倍
///
///  ---2.广告系统制作
///      a.激活     
///      b.激活状态广告锁定
///      c.资料存储 csv
///      
/// </summary>



[Serializable]
public class AdsManager : SingletonBehaviour<AdsManager>
{
	public List<AdsItemBase> adsShowObjs;  // show UI

	// key 创建一个gameObject  关联一个游戏内的功能模块
	// 可以激活buff
	private Dictionary<AdsType, AdsItemBase> adsControlDic;

	/// <summary>
	/// generic dic
	/// </summary>
	public Dictionary<AdsType, AdsItemBase> GetAdsControlDic
	{
		get
		{
			// 初始化buff
			if (adsControlDic == null)
			{
				adsControlDic = new Dictionary<AdsType, AdsItemBase>()
				{
					{AdsType.GiftBag, new AdsItem_GiftBag(AdsType.GiftBag)},
					{AdsType.DirectGetCoinOrToken, new AdsItem_DirectGetCoinOrToken(AdsType.DirectGetCoinOrToken)},
					{AdsType.SpeedUp, new AdsItem_SpeedUp(AdsType.SpeedUp)},
					{AdsType.ExpUp, new AdsItem_ExpUp(AdsType.ExpUp)},
				};

				adsShowObjs = new List<AdsItemBase>();
				foreach (var item in adsControlDic)
				{
					adsShowObjs.Add(item.Value);
				}
			}
			return adsControlDic;
		}
	}

	public void Init()
	{
		foreach (var item in this.GetAdsControlDic)
		{
			item.Value.Init();
		}
	}

	public bool GetAdsControlItem(AdsType key, out AdsItemBase adsItemBase)
	{
		if (!GetAdsControlDic.TryGetValue(key, out adsItemBase))
		{
			Debug.LogError($" 没有 <{key.ToString()}> 广告item类！");
			return false;
		}
		return true;
	}



}
