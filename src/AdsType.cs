/// <summary>
/// The timed ads. The values 1-4 name their ConfigAds rows ("ads:1" .. "ads:4").
/// </summary>
public enum AdsType
{
    GiftBag = 1,                    // 礼包（双倍产出）
    DirectGetCoinOrToken = 2,       // 直接获得金币或钻石
    SpeedUp = 3,                    // 加速
    ExpUp = 4,                      // 双倍经验
    LeftFree,                       // 免费
    DirectGetDiamond                // 直接获得钻石
}
