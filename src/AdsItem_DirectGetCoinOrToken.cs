/*
 * An ad reward that pays either coins or tokens. It rolls a weighted random entry from the "ads"
 * config list, whose money type chooses between coin and token. For coins, the amount is the
 * current chapter's output times that entry's multiplier. For tokens, it is the target value of a
 * second weighted roll from the "diamond" list. Both rolls are cached so that the icon, name and
 * amount shown match what OnActive pays, and they are cleared after payment so the next offer
 * rolls again.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

[Serializable]
public class AdsItem_DirectGetCoinOrToken : AdsItemBase
{
    int GetRandomIndexMax(List<ConfigDirectGetCoinOrToken> configList)
    {
        // Weights are truncated to int before summing, so fractional parts of probabilityValue are
        // dropped.
        int max = 0;
        foreach (var item in configList)
        {
            max += (int)item.probabilityValue;
        }
        return max;
    }

    int RandomIndex(List<ConfigDirectGetCoinOrToken> configList)
    {
        int RandomIndex_Min = 0;
        int RandomIndex_Max = GetRandomIndexMax(configList);

        // Uses the integer overload of Random.Range, whose upper bound is exclusive, so the roll
        // falls in [0, total weight).
        int randomIndex = UnityEngine.Random.Range(RandomIndex_Min, RandomIndex_Max);
        int curRandomValue = 0;
        // Walks the running total of weights. With weights 10, 30, 60 and a roll of 25, the total
        // goes 10 then 40, so index 1 is chosen.
        for (int i = 0; i < configList.Count; i++)
        {
            ConfigDirectGetCoinOrToken config = configList[i];
            curRandomValue += (int)config.probabilityValue;
            if (randomIndex < curRandomValue)
            {
                return i;
            }
        }
        // When no running total exceeds the roll, the first entry is used.
        return 0;
    }

    List<ConfigDirectGetCoinOrToken> configList_Money;
    public List<ConfigDirectGetCoinOrToken> GetConfigList_Money
    {
        get
        {
            if (configList_Money == null)
            {
                configList_Money = new List<ConfigDirectGetCoinOrToken>();
                configList_Money = ConfigDirectGetCoinOrToken.Lis("ads");
            }
            return configList_Money;
        }
    }

    ConfigDirectGetCoinOrToken config_Money;
    public ConfigDirectGetCoinOrToken GetCurMoneyInfo
    {
        get
        {
            // The roll stays fixed until OnActive clears it, so repeated reads show the same
            // reward.
            if (config_Money == null)
            {
                config_Money = GetConfigList_Money[RandomIndex(GetConfigList_Money)];
            }
            return config_Money;
        }
    }

    ConfigDirectGetCoinOrToken config_Diamond;
    public ConfigDirectGetCoinOrToken GetCurDiamondInfo
    {
        get
        {
            // The token amount gets its own roll from the diamond list, independent of the money
            // roll.
            if (config_Diamond == null)
            {
                config_Diamond = GetConfigList_Diamond[RandomIndex(GetConfigList_Diamond)];
            }
            return config_Diamond;
        }
    }


    List<ConfigDirectGetCoinOrToken> configList_Diamond;

    List<ConfigDirectGetCoinOrToken> GetConfigList_Diamond
    {
        get
        {
            if (configList_Diamond == null)
            {
                configList_Diamond = new List<ConfigDirectGetCoinOrToken>();
                configList_Diamond = ConfigDirectGetCoinOrToken.Lis("diamond");
            }
            return configList_Diamond;
        }
    }


    /// <summary>
    /// 获取当前奖励的icon名字
    /// </summary>
    public override string GetCurRewardIconName
    {
        get
        {
            string result = null;
            // Returns null for the Default type.
            switch (GetCurMoneyType)
            {
                case CommonEnum.MoneyType.Coin:
                    result = "icon_jinbi";
                    break;
                case CommonEnum.MoneyType.Token:
                    result = "icon_zuanshi2";
                    break;
                case CommonEnum.MoneyType.Default:
                    break;
            }
            return result;
        }
    }

    /// <summary>
    /// 奖励的数量
    /// </summary>
    public override string GetRewardValue
    {
        get
        {
            string result = null;
            CommonEnum.MoneyType type = GetCurMoneyType;
            switch (type)
            {
                case CommonEnum.MoneyType.Coin:
                    // The chapter output is text. It is parsed as decimal so that large amounts
                    // keep precision: output 1200 with multiplier 2.5 yields 3000.
                    result = ChapterManager.inst.GetCurChapterControl.GetOutput;
                    if (!decimal.TryParse(result, out decimal resultDecimal))
                    {
                        Debug.LogError("<" + result + "> 转化失败！！！");
                        // Returns "0" when the output cannot be parsed.
                        return "0";
                    }
                    result = (resultDecimal * (decimal)GetCurMoneyInfo.outputTimeValue).ToString();
                    break;
                case CommonEnum.MoneyType.Token:
                    // For tokens the amount comes from the diamond roll, not the money roll.
                    result = GetCurDiamondInfo.targetValue.ToString();
                    break;
                case CommonEnum.MoneyType.Default:
                    break;
            }
            return result;
        }
    }

    /// <summary>
    /// 获取当前奖励的名字
    /// </summary>
    public override string GetCurMoneyName
    {
        get
        {
            string key = GetCurMoneyInfo.languageKey;
            return ConfigManager.inst.GetLanguage(key);
        }
    }

    /// <summary>
    /// 获取当前货币的类型
    /// </summary>
    public CommonEnum.MoneyType GetCurMoneyType
    {
        get
        {
            CommonEnum.MoneyType type = CommonEnum.MoneyType.Default;
            // The type text comes from the money roll; unparseable text logs an error.
            if (!Enum.TryParse(GetCurMoneyInfo.moneyType, out type))
            {
                Debug.LogError("<" + GetCurMoneyInfo.moneyType + "> 转化enum 失败！");
            }
            return type;
        }
    }


    public AdsItem_DirectGetCoinOrToken(AdsType type = AdsType.DirectGetCoinOrToken) : base(type)
    {
        this.maxActiveTime = 60;
    }

    /// <summary>
    /// Pays according to the rolled type, runs the base activation, and only then clears both rolls
    /// so the next offer is rolled fresh.
    /// </summary>
    public override void OnActive(double activeTime, Handler callBack)
    {
        switch (GetCurMoneyType)
        {
            case CommonEnum.MoneyType.Coin:
                // Coins are added by assigning the amount text to the chapter's AddCoin property.
                ChapterManager.inst.GetCurChapterControl.AddCoin = GetRewardValue;
                EventManager.inst.Dispatch("ShowRewardCoinEffect", null);
                break;
            case CommonEnum.MoneyType.Token:
                ChapterManager.inst.AddToken(GetRewardValue, CommonEnum.MT_source_GetDiamond.Ads, null);
                rewardValue = null;
                break;
            case CommonEnum.MoneyType.Default:
                break;
        }
        base.OnActive(activeTime, callBack);
        config_Money = null;
        config_Diamond = null;
    }
}
