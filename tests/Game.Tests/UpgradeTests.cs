/*
 * Drives the upgrade buttons, the chapter manager, the world map and the red dots through
 * GameHost, seeding coins, tokens and attribute levels as prefs and then reading the printed trees
 * and the saved prefs. Each assertion's number picks the output of that command in the Run,
 * counted from one. Payments are checked both in the on-screen counters and in prefs such as
 * ChapterCurCoinValuechapter:1 and TokenData.
 */
using Xunit;
using static Ui;

public class UpgradeTests
{
    /// <summary>
    /// OpenManager is a whole command rather than a path, so Run takes it as it stands.
    /// </summary>
    const string OpenManager = "click " + Game + "_Tsfm_Down/DownRight/_Tsfm_OtherLevelUpPop/_Btn_OtherLevelUpPop";
    const string Manager = "UICanvas/Centre/_UIChapterManager/_Tsfm_Window/";
    const string Tabs = Manager + "Content/_Tsfm_TopBtns/";
    const string Items = Manager + "Content/_ScrollRect_Content/Viewport/_Tsfm_Items/";

    [Fact]
    public void AttributeButtonsUpgradeWithCoinsAndDevicesExtendTheScene()
    {
        // With a million coins and attribute 103 at 5, the device button reads Expand after one
        // click, and the second click swaps scene chapter:1.1 for chapter:1.2 and relabels the
        // button Devices at Lv.6.
        var host = GameHost.PastTutorial(("ChapterCurCoinValuechapter:1", "1000000"), ("ChapterAttribute:chapter:1:103", "5"));
        var o = host.Run(
            "click " + Btns + "OutputLevelUp/Btn",
            "click " + Btns + "EquipLevelUp/Btn",
            "tree " + Btns + "EquipLevelUp",
            "click " + Btns + "EquipLevelUp/Btn",
            "wait 1",
            "tree " + Btns + "EquipLevelUp",
            "tree");
        Assert.Equal("Expand", o.Text(3, "Text_Name"));
        Assert.Equal("btn_hongse", Output.Attr(o.Line(3, "ImgBtnBg"), "sprite"));
        Assert.Null(o.Line(3, "AdsButton"));
        Assert.Equal("Devices", o.Text(6, "Text_Name"));
        Assert.Equal("Lv.6", o.Text(6, "Text_Level"));
        Assert.Equal("Lv.2", o.Text(7, "Text_Level"));
        Assert.NotNull(o.Line(7, "chapter:1.2"));
        Assert.Null(o.Line(7, "chapter:1.1"));
        // Coins are shown in thousands with one decimal, so 1,000,000 reads 997.9k after the
        // clicks.
        Assert.Equal("997.9k", o.Text(7, "_Text_TopMiddleNumber"));
        Assert.Equal("chapter:1.2", host.Prefs["GetLocalData_CurChapterModelIDchapter:1"]);
        Assert.Equal("2", host.Prefs["ChapterAttribute:chapter:1:101"]);
    }

    [Fact]
    public void ExtensionAtAThresholdIsOfferedForAVideoWhenCoinsFallShort()
    {
        // Here the expansion costs more than the 100 coins held, so the button turns grey and
        // gains an AdsButton; the plain click does nothing and the video one moves chapter:1.2 to
        // chapter:1.3 with coins still at 100.
        var host = GameHost.PastTutorial(("ChapterCurCoinValuechapter:1", "100"), ("ChapterAttribute:chapter:1:103", "12"),
            ("GetLocalData_CurChapterModelIDchapter:1", "chapter:1.2"));
        var o = host.Run(
            "tree " + Btns + "EquipLevelUp",
            "click " + Btns + "EquipLevelUp/Btn",
            "click " + Btns + "EquipLevelUp/AdsButton",
            "wait 1",
            "tree");
        Assert.Equal("Expand", o.Text(1, "Text_Name"));
        Assert.Equal("btn_huise", Output.Attr(o.Line(1, "ImgBtnBg"), "sprite"));
        Assert.NotNull(o.Line(1, "AdsButton"));
        Assert.NotNull(o.Line(5, "chapter:1.3"));
        Assert.Equal("100", o.Text(5, "_Text_TopMiddleNumber"));
        Assert.Equal("chapter:1.3", host.Prefs["GetLocalData_CurChapterModelIDchapter:1"]);
    }

    [Fact]
    public void UnaffordableUpgradesAreGreyedAndPayNothing()
    {
        // Both balances are 10, too little for any of the three attempts, so the checks end on the
        // prefs still holding 10.
        var host = GameHost.PastTutorial(("ChapterCurCoinValuechapter:1", "10"), ("TokenData", "10"));
        var o = host.Run(
            "click " + Btns + "OutputLevelUp/Btn",
            "tree " + Btns + "OutputLevelUp",
            OpenManager,
            "click " + Items + "_ItemUIChapterManagerItem(Clone)/_Btn_OnClick",
            "tree UICanvas/Top/_UITip",
            "tree " + Items + "_ItemUIChapterManagerItem(Clone)",
            "click " + Tabs + "Btn_Consumer",
            "click " + Items + "_ItemUIChapterManagerItem_Consumer(Clone)/Right/_Btn_OnClick",
            "tree UICanvas/Top/_UITip",
            "tree " + Items + "_ItemUIChapterManagerItem_Consumer(Clone)");
        Assert.Equal("btn_huise", Output.Attr(o.Line(2, "ImgBtnBg"), "sprite"));
        Assert.Null(o.Line(2, "ImgBtnBg_mask"));
        Assert.Equal("Lv.1", o.Text(2, "Text_Level"));
        Assert.Equal("Not enough to upgrade!", o.Text(5, "_Text_Message"));
        Assert.Equal("btn_huise", Output.Attr(o.Line(6, "_Img_BtnBg"), "sprite"));
        Assert.Equal("Cannot unlock yet!", o.Text(9, "_Text_Message"));
        Assert.Equal("btn_huise2", Output.Attr(o.Line(10, "_Img_BtnBg"), "sprite"));
        Assert.Equal("Lv 0", o.Text(10, "_Text_Level"));
        Assert.Equal("10", host.Prefs["ChapterCurCoinValuechapter:1"]);
        Assert.Equal("10", host.Prefs["TokenData"]);
    }

    [Fact]
    public void ChapterManagerTabsUnlockCustomersAndTutorsWithTokens()
    {
        const string Consumer = Items + "_ItemUIChapterManagerItem_Consumer(Clone)";
        const string Tutor = Items + "_ItemUIChapterManagerItem_Tutor(Clone)";
        var host = GameHost.PastTutorial(("TokenData", "1000"), ("ChapterCurCoinValuechapter:1", "1000"));
        // Output map: 2 the tab bar, 4 the manager items after upgrading the second one, 7 and 11
        // the customer and tutor cards after unlocking, 15 the whole tree back on the Consumer
        // tab.
        var o = host.Run(
            OpenManager,
            "tree " + Tabs.TrimEnd('/'),
            "click " + Items + "_ItemUIChapterManagerItem(Clone)#2/_Btn_OnClick",
            "tree " + Items.TrimEnd('/'),
            "click " + Tabs + "Btn_Consumer",
            "click " + Consumer + "/Right/_Btn_OnClick",
            "tree " + Consumer,
            "click " + Consumer + "/Right/_Btn_OnClick",
            "click " + Tabs + "Btn_Tutor",
            "click " + Tutor + "/Right/_Btn_OnClick",
            "tree " + Tutor,
            "click " + Tutor + "/Right/_Btn_OnClick",
            "click " + Tabs + "Btn_Consumer",
            "wait 0.5",
            "tree");
        // Takes the text after Btn_Tutor in output 2: the part after the split, then the first
        // text="…" value, which is the tab's label.
        Assert.Equal("Tutors", o[2].Split("Btn_Tutor")[1].Split("text=\"")[1].Split('"')[0]);
        Assert.Contains("Btn_Dojo isOn=True", o[2]);
        Assert.Equal("38", o.Text(4, "_Text_BtnValue"));
        Assert.Contains("_Text_BtnValue text=\"50\"", o[4].Split("Flyers")[1]);
        Assert.Equal("1", host.Prefs["ChapterAttribute:chapter:1:2"]);
        // Each card shows the price that its next upgrade then takes.
        Assert.Equal("25", o.Text(7, "_Text_BtnContent"));
        Assert.Equal("30", o.Text(11, "_Text_BtnContent"));
        Assert.Contains("Btn_Consumer isOn=True", o[15]);
        Assert.Contains("Btn_Tutor isOn=False", o[15]);
        Assert.Contains("Runner", o[15]);
        Assert.Null(o.Line(15, "_ItemUIChapterManagerItem_Tutor(Clone)"));
        Assert.Contains("tutor_1(Clone) pos=(-8, 0, 9)", o[15]);
        // Of the 130 tokens spent (1000 to 870), 55 are the second customer and tutor taps at the
        // prices their cards showed, 25 plus 30.
        Assert.Equal("870", o.Text(15, "_Text_TopLeftNumber"));
        Assert.Equal("2", host.Prefs["ConsumerLevelactor:3"]);
        Assert.Equal("2", host.Prefs["TutorLeveltutor:1"]);
    }

    [Fact]
    public void WorldMapListsChaptersUpToTheFirstLockedOneAndItsRewardButtonAnswers()
    {
        var host = GameHost.PastTutorial();
        // Output 3 is the world map after 0.5 seconds; counting the split pieces minus one gives
        // two map items, the first chapter and the locked one after it.
        var o = host.Run(
            "click " + Top + "_Tsfm_TopLeft/_Btn_WitchScene",
            "wait 0.5",
            "tree UICanvas/Centre",
            "click UICanvas/Centre/_UIWorldMap/_Tsfm_Window/ScrollViewContent/Viewport/_Tsfm_Content/_ItemUIWorldMapItem(Clone)/_GO_Unlock_Mask/_Btn_Reward",
            "tree UICanvas/Top");
        Assert.Equal("Street Gym", o.Text(3, "_Text_Title"));
        Assert.Equal("0/244", o.Text(3, "_Text_ProgressValue"));
        Assert.Equal("5/s", o.Text(3, "_Text_OutputValue"));
        Assert.Equal("Not open yet", o.Text(3, "_Text_NotUnlock"));
        Assert.Equal(2, o[3].Split("_ItemUIWorldMapItem(Clone)").Length - 1);
        Assert.NotNull(o.Line(5, "_UITip"));
    }

    [Fact]
    public void RedDotsLightWhenSomethingCanBeDoneAndGoOutAfter()
    {
        // Seeded with 45 coins and TurntableTotalNumber 1, the game lights both dots in output 1;
        // after the manager upgrade and the first achievement claim, output 8 shows both out and 7
        // coins.
        var host = GameHost.PastTutorial(("ChapterCurCoinValuechapter:1", "45"), ("TurntableTotalNumber", "1"));
        var o = host.Run(
            "tree " + Game,
            OpenManager,
            "click " + Items + "_ItemUIChapterManagerItem(Clone)/_Btn_OnClick",
            "click " + Manager + "Top/_Btn_Back",
            "click " + AchievementButton,
            "click " + FirstAchievement + "/_Btn_GetRewrd",
            "wait 0.5",
            "tree " + Game);
        Assert.NotNull(o.Line(1, "_Img_Red_OtherLevelUpPop"));
        Assert.NotNull(o.Line(1, "_Img_Red_Achievement"));
        Assert.Equal("7", o.Text(8, "_Text_TopMiddleNumber"));
        Assert.Null(o.Line(8, "_Img_Red_OtherLevelUpPop"));
        Assert.Null(o.Line(8, "_Img_Red_Achievement"));
        Assert.Equal("10", host.Prefs["TokenData"]);
    }
}
