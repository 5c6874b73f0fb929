/*
 * Plays the 3D scene through GameHost: the vending machine's timed bubble, floor taps that briefly
 * speed customers, camera drag and pinch limits, and focus reminders. The last two tests skip
 * command scripts and drive IapManager in the test process, with store files under the save
 * directory from GameHost.InProcessSave. Z and CoinCount pull a customer's depth coordinate and
 * the coin total out of a given output.
 */
using System.IO;
using UnityEngine;
using Xunit;
using static Ui;

/// <summary>
/// xUnit runs no two tests of the InProcess collection at the same time, which matters because
/// IapManager's instance and delegate and Unity's PlayerPrefs are static state shared by the
/// process.
/// </summary>
[Collection("InProcess")]
public class WorldTests
{
    const string Coins = Top + "Container/_GO_TopContainerMiddle";
    const string Vending = "chapter:1/chapter:1.1/Parent/Street_02_soda";
    const string Floor = "click chapter:1/chapter:1.1/Parent/BlackFloor";
    const string Customers = "tree Container_Consumer";
    const string CameraTree = "tree GameCamera(Clone)";

    static float Z(Output o, int n) => Output.Pos(o.Line(n, "consumer_1"))[2];

    static int CoinCount(Output o, int n) => int.Parse(o.Text(n, "_Text_TopMiddleNumber"));

    [Fact]
    public void VendingMachineShowsItsBubbleEvery60sAndPaysWhenTapped()
    {
        // Trace: no bubble at 58 s, a 300 bubble at 61 s; tapping it clears it, pays at least 300
        // and plays an effect at (11, 1.9, -11). Another 58 s later there is none yet, a tap then
        // does not stop one showing 3 s later, and tapping that pays again.
        var o = GameHost.PastTutorial().Run("wait 58", "tree " + Vending, "wait 3", "tree " + Vending, "tree " + Coins,
            "click " + Vending, "tree " + Vending, "tree " + Coins, "tree EffectManager",
            "wait 58", "tree " + Vending, "click " + Vending, "wait 3", "tree " + Vending, "tree " + Coins, "click " + Vending, "tree " + Coins);
        Assert.Null(o.Line(2, "TextMeshPro"));
        Assert.Equal("300", o.Text(4, "TextMeshPro"));
        Assert.Null(o.Line(7, "TextMeshPro"));
        Assert.True(CoinCount(o, 8) - CoinCount(o, 5) >= 300);
        Assert.Contains("pos=(11, 1.9, -11)", o[9]);
        Assert.Null(o.Line(11, "TextMeshPro"));
        Assert.Equal("300", o.Text(14, "TextMeshPro"));
        Assert.True(CoinCount(o, 17) - CoinCount(o, 15) >= 300);
    }

    [Fact]
    public void ThreeQuickTapsOnTheFloorSpeedCustomersUpForAMoment()
    {
        var host = new GameHost();
        host.SetPrefs(("ChapterAttribute:chapter:1:102", "24"));
        // Output map: 1 to 3 is 0.3 s of normal walking, 7 to 9 the 0.3 s right after three taps,
        // and 11 to 13 the stretch 0.6 to 0.9 s after them; the boosted gap of 1.4 to 1.7 against
        // 0.9 to 1.15 is about half again as fast.
        var o = host.Run(Customers, "wait 0.3", Customers, Floor, Floor, Floor, Customers, "wait 0.3", Customers,
            "wait 0.3", Customers, "wait 0.3", Customers);
        Assert.InRange(Z(o, 3) - Z(o, 1), 0.9f, 1.15f);
        Assert.InRange(Z(o, 9) - Z(o, 7), 1.4f, 1.7f);
        Assert.InRange(Z(o, 13) - Z(o, 11), 0.9f, 1.15f);
    }

    [Fact]
    public void TapsFurtherApartThanTheWindowDoNotSpeedUp()
    {
        var host = new GameHost();
        host.SetPrefs(("ChapterAttribute:chapter:1:102", "24"));
        // Three taps 0.4 s apart leave the same 0.3 s gap as untapped walking, so that spacing
        // falls outside the window.
        var o = host.Run(Floor, "wait 0.4", Floor, "wait 0.4", Floor, Customers, "wait 0.3", Customers);
        Assert.InRange(Z(o, 8) - Z(o, 6), 0.9f, 1.15f);
    }

    [Fact]
    public void DragAndPinchMoveTheMapOnlyWhileTheMainScreenIsCurrent()
    {
        // While settings is open, drag and pinch leave the camera where output 3 had it; after
        // Back and a second's wait they move it again, pinch -1 taking the size from 6 to 7.
        var o = GameHost.PastTutorial().Run("drag 10 0", "pinch 1", CameraTree, "click " + SettingsButton, "drag 10 0", "pinch 1", CameraTree,
            "click " + SettingsWindow + "Top/_Btn_Back", "wait 1", "drag 0 4", "pinch -1", CameraTree);
        Assert.Contains("pos=(-18.54, 15, -11.46) size=6", o.Line(3, "Main Camera"));
        Assert.Contains("pos=(-18.54, 15, -11.46) size=6", o.Line(7, "Main Camera"));
        Assert.Contains("pos=(-19.35, 15, -12.28) size=7", o.Line(12, "Main Camera"));
    }

    [Fact]
    public void MapStaysWithinItsBoundsAndZoomLimits()
    {
        // Far-out drags and pinches stop at fixed limits: (-23, 15, -7) with size 6 one way and
        // (-7, 15, -23) with size 8 the other.
        var o = GameHost.PastTutorial().Run("drag 1000 0", "pinch 100", CameraTree, "drag -3000 20", "pinch -100", CameraTree);
        Assert.Contains("pos=(-23, 15, -7) size=6", o.Line(3, "Main Camera"));
        Assert.Contains("pos=(-7, 15, -23) size=8", o.Line(6, "Main Camera"));
    }

    [Fact]
    public void LosingFocusSchedulesTheThreeRemindersAndRegainingItClearsThem()
    {
        // Focus off lists the three reminder texts joined by " | " in one reminders node; focus on
        // removes the node.
        var o = new GameHost().Run("focus off", "tree", "focus on", "tree");
        Assert.Equal(string.Join(" | ", MessageTemplate.Tem("notify:nextday").Text, MessageTemplate.Tem("notify:thirdday").Text,
            MessageTemplate.Tem("notify:fourthday").Text), o.Text(2, "reminders"));
        Assert.Null(o.Line(4, "reminders"));
    }

    static string StartIap()
    {
        var save = GameHost.InProcessSave();
        IapManager.Init();
        IapManager.instance.Awake();
        return save;
    }

    [Fact]
    public void ProductsAreReadFromTheStorePlistAtStart()
    {
        StartIap();
        var weekly = IapManager.GetSkuInfo("com.example.idlegame.weekly");
        Assert.Equal(("com.example.idlegame.weekly", IapManager.SkuType.Subscription, "1.99", "USD"),
            (weekly.identifier, weekly.skuType, weekly.numericPrice, weekly.currency));
        Assert.Equal(IapManager.SkuType.Consumable, IapManager.GetSkuInfo("com.example.idlegame.tokens1").skuType);
        Assert.Equal(IapManager.SkuType.NonConsumable, IapManager.GetSkuInfo("com.example.idlegame.noads").skuType);
        Assert.Equal("4.99", IapManager.GetSkuInfo("com.example.idlegame.tokens2").numericPrice);
        Assert.Null(IapManager.GetSkuInfo("com.example.idlegame.unknown"));
        Assert.False(IapManager.IsSkuPuchased("com.example.idlegame.noads"));
    }

    [Fact]
    public void SyncMessageUpdatesPricesAndPurchaseMessagesReachTheCaller()
    {
        var save = StartIap();
        Directory.CreateDirectory(Path.Combine(save, "caches", "store"));
        // The written plist prices tokens1 at 6 CNY, adds a product extra at 2.5 EUR and leaves
        // noads out; after the callback tokens1 takes those values and is valid, extra exists and
        // noads is no longer valid.
        File.WriteAllText(Path.Combine(save, "caches", "store", "productInfo.plist"),
            "<?xml version=\"1.0\" encoding=\"UTF-8\"?><plist version=\"1.0\"><array>" +
            "<dict><key>productID</key><string>com.example.idlegame.tokens1</string><key>productPriceNumber</key><real>6</real>" +
            "<key>productCurrencyCode</key><string>CNY</string><key>productPrice</key><string>￥6</string></dict>" +
            "<dict><key>productID</key><string>com.example.idlegame.extra</string><key>productPriceNumber</key><real>2.5</real>" +
            "<key>productCurrencyCode</key><string>EUR</string><key>productPrice</key><string>€2.50</string></dict>" +
            "</array></plist>");
        IapManager.instance.Iap_Native_Callback("12100##@##1");
        var tokens1 = IapManager.GetSkuInfo("com.example.idlegame.tokens1");
        Assert.Equal(("6", "CNY", "￥6", true), (tokens1.numericPrice, tokens1.currency, tokens1.fullPrice, tokens1.valid));
        Assert.False(IapManager.GetSkuInfo("com.example.idlegame.noads").valid);
        Assert.Equal("EUR", IapManager.GetSkuInfo("com.example.idlegame.extra").currency);

        IapManager.IapResult? result = null;
        IapManager.purchaseFinishDelegate = (sku, r) => result = r;
        // The two purchase messages differ only in their second field: 100 reports UserCancelled
        // and leaves noads unbought, 0 reports Success and marks it bought.
        IapManager.instance.Iap_Native_Callback("12110##@##100##@##com.example.idlegame.noads");
        Assert.Equal(IapManager.IapResult.UserCancelled, result);
        Assert.False(IapManager.IsSkuPuchased("com.example.idlegame.noads"));
        IapManager.purchaseFinishDelegate = (sku, r) => result = r;
        IapManager.instance.Iap_Native_Callback("12110##@##0##@##com.example.idlegame.noads");
        Assert.Equal(IapManager.IapResult.Success, result);
        Assert.True(IapManager.IsSkuPuchased("com.example.idlegame.noads"));
        // Removes the iap_ key for noads so ProductsAreReadFromTheStorePlistAtStart, which expects
        // noads unbought, is not affected by this purchase.
        PlayerPrefs.DeleteKey("iap_com.example.idlegame.noads");
    }
}
