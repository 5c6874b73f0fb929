/*
 * Drives the game through GameHost command scripts to check settings, debug tools, offline
 * earnings, the exit popup and the tutorial. Run takes commands such as click, type, wait, key,
 * focus and tree, and its output is indexed by command position from one, so o.Text(4, name) reads
 * the tree printed by the fourth command. A second Run on the same host starts from the prefs the
 * first left behind, which is how each restart is tested.
 */
using System;
using System.Globalization;
using Xunit;
using static Ui;

public class SystemTests
{
    /// <summary>
    /// The debug items sit in a scroll view inside the settings content, which a host without
    /// DebugBuild does not show, as the first test's null check on _GO_ScrollView_Debug confirms.
    /// </summary>
    const string Debug = Settings + "_GO_ScrollView_Debug/Viewport/Content/";
    const string Pop = "UICanvas/Top/_UICommonPopWindow/_Tsfm_Bg/";
    const string Offline = "UICanvas/Centre/_UIOfflineEarningsPopWindow/_Tsfm_Window/";
    const string Exit = "UICanvas/System/_UIExitPopWindow/_Tsfm_Window/";
    /// <summary>
    /// Stamp is the pref key for the time play last stopped, stored as an invariant-culture date;
    /// GameHost.Ago builds such a value that many seconds back, so 20 * 60 is twenty minutes.
    /// </summary>
    const string Stamp = "OfflinEarningTimechapter:1";

    [Fact]
    public void SettingsTogglesTakeEffectAtOnceAndSurviveARestart()
    {
        var host = GameHost.PastTutorial();
        var o = host.Run(
            "click " + SettingsButton,
            "click " + Settings + "_Tsfm_Item1/_Btn_Item1",
            "click " + Settings + "_Tsfm_Item2/_Btn_Item2",
            "tree " + Settings,
            "wait 30",
            "tree Voice");
        Assert.Equal("Off", o.Text(4, "_Text_Item1OffBtnName"));
        Assert.Equal("Off", o.Text(4, "_Text_Item2OffBtnName"));
        Assert.Null(o.Line(4, "_Tsfm_Itme1On"));
        Assert.Null(o.Line(4, "_Tsfm_Item3"));
        Assert.Null(o.Line(4, "_GO_ScrollView_Debug"));
        Assert.DoesNotContain("getCoin", o[6]);
        Assert.DoesNotContain("playing", o[6]);

        // Output 2 is read before any click in this Run and is still silent, so both Off states
        // were saved; after switching them back, output 8 has both sounds again and the saved
        // sound pref is True.
        o = host.Run(
            "wait 30",
            "tree",
            "click " + SettingsButton,
            "tree " + Settings,
            "click " + Settings + "_Tsfm_Item1/_Btn_Item1",
            "click " + Settings + "_Tsfm_Item2/_Btn_Item2",
            "wait 30",
            "tree Voice");
        Assert.DoesNotContain("getCoin", o[2]);
        Assert.DoesNotContain("playing", o[2]);
        Assert.NotNull(o.Line(4, "_Tsfm_Itme1Off"));
        Assert.NotNull(o.Line(4, "_Tsfm_Itme2Off"));
        Assert.Null(o.Line(4, "_Tsfm_Itme2On"));
        Assert.Contains("audio=getCoin", o[8]);
        Assert.Contains("bg playing", o[8]);
        Assert.Equal("True", host.Prefs["CurSettingSound"]);
    }

    [Fact]
    public void DebugBuildSettingsItemsWork()
    {
        var host = GameHost.PastTutorial();
        host.DebugBuild = true;
        var o = host.Run(
            "click " + SettingsButton,
            "click " + Debug + "_Tsfm_Item_AddCoin/_Btn_Item_AddCoin",
            "type " + Pop + "_GO_Input/_InputField_Content 1000",
            "click " + Pop + "_Btn_Ok",
            "click " + Debug + "_Tsfm_Item_AddToken/_Btn_Item_AddToken",
            "type " + Pop + "_GO_Input/_InputField_Content 70",
            "click " + Pop + "_Btn_Ok",
            "click " + Debug + "_Tsfm_Item_UpgradeLevel/_Btn_Item_UpgradeLevel",
            "wait 2",
            "click " + Debug + "_Tsfm_Item_UnlockNextChapter/_Btn_Item_UnlockNextChapter",
            "click " + Debug + "_Tsfm_Item_OpenLogError/_Btn_Item_OpenLogError",
            "tree",
            "click " + Debug + "_Tsfm_Item_OpenLogError/_Btn_Item_OpenLogError",
            "tree",
            "click " + Debug + "_Tsfm_Item_SwitchLanguage/_Btn_Item_SwitchLanguage",
            "click " + Pop + "_Btn_Ok");
        Assert.Equal(1000m, host.Coins);
        Assert.Equal("70", o.Text(12, "_Text_TopLeftNumber"));
        Assert.Equal("Lv.2", o.Text(12, "_Text_TopRight_LevelNumber"));
        Assert.Equal("Tip", o.Text(12, "_Text_Message"));
        // Outputs 12 and 14 sit on either side of the second OpenLogError click, so the Reporter
        // node toggles; confirming the language switch quits in output 16.
        Assert.NotNull(o.Line(12, "Reporter"));
        Assert.Null(o.Line(14, "Reporter"));
        Assert.Contains("quit", o[16]);

        // Output 2 comes after that quit, so the language choice stuck; deleting local data also
        // quits and empties Prefs, and the next Run is back at the tutorial with 0 coins.
        o = host.Run(
            "click " + SettingsButton,
            "tree " + Settings,
            "click " + Debug + "_Tsfm_Item_DeleteLocalData/_Btn_Item_DeleteLocalData",
            "click " + Pop + "_Btn_Ok");
        Assert.Equal("音效", o.Text(2, "_Text_Item1Name"));
        Assert.Contains("quit", o[4]);
        Assert.Empty(host.Prefs);
        o = host.Run("tree");
        Assert.NotNull(o.Line(1, "_UIGuide"));
        Assert.Equal("0", o.Text(1, "_Text_TopMiddleNumber"));
    }

    [Fact]
    public void OfflineEarningsOfferCoinsForTheTimeAway()
    {
        var host = GameHost.PastTutorial();
        // Losing focus writes Stamp with the current time; the check allows a minute of slack.
        host.Run("focus off");
        Assert.True(DateTime.Parse(host.Prefs[Stamp], CultureInfo.InvariantCulture) > DateTime.Now.AddMinutes(-1));
        // Backdating Stamp by 20 minutes makes the next Run open the offline popup, whose offer
        // reads "+ " and an amount that the coin counter matches once claimed.
        host.SetPrefs((Stamp, GameHost.Ago(20 * 60)));
        var o = host.Run("tree UICanvas/Centre", "click " + Offline + "_Btn_CommonGetCoin", "wait 1", "tree");
        var offer = o.Text(1, "_Text_CommonGetCoin");
        Assert.StartsWith("+ ", offer);
        Assert.Equal(offer.Substring(2), o.Text(4, "_Text_TopMiddleNumber"));
        Assert.Null(o.Line(4, "_UIOfflineEarningsPopWindow"));
    }

    [Fact]
    public void OfflineEarningsNeedFiveMinutesAwayAndAreCapped()
    {
        var soon = GameHost.PastTutorial((Stamp, GameHost.Ago(4 * 60)));
        // Four minutes away is too short, both at start and after focus is lost and regained.
        var o = soon.Run("tree UICanvas/Centre", "focus off", "focus on", "tree UICanvas/Centre");
        Assert.Null(o.Line(1, "_UIOfflineEarningsPopWindow"));
        Assert.Null(o.Line(4, "_UIOfflineEarningsPopWindow"));

        // The loop claims after 20, 600 and 1200 minutes, using the video button only at 600.
        // claimed[2] > claimed[0] shows the amount grows with time, and claimed[1] == 3 ×
        // claimed[2] ties the 600-minute video claim to three times the 1200-minute plain one,
        // which needs both times to hit the same cap.
        var claimed = new decimal[3];
        var ago = new[] { 20.0, 600, 1200 };
        for (int i = 0; i < 3; i++)
        {
            var host = GameHost.PastTutorial((Stamp, GameHost.Ago(ago[i] * 60)));
            host.Run("click " + Offline + (i == 1 ? "_Btn_ADsGetCoin" : "_Btn_CommonGetCoin"), "wait 1");
            claimed[i] = host.Coins;
        }
        Assert.True(claimed[0] > 0);
        Assert.True(claimed[2] > claimed[0]);
        Assert.Equal(claimed[2] * 3, claimed[1]);
    }

    [Fact]
    public void ExitSavesTheOfflineStartAndQuits()
    {
        var host = GameHost.PastTutorial();
        // Escape opens the exit popup under UICanvas/System; Exit writes Stamp before quitting,
        // checked with the same one-minute window as the focus test.
        var o = host.Run("key Escape", "tree UICanvas/System", "click " + Exit + "_Btn_Exit", "tree");
        Assert.Equal("Exit Game", o.Text(2, "_Text_Title"));
        Assert.Contains("quit", o[3]);
        Assert.Equal(4, o.Sections.Count);
        Assert.True(DateTime.Parse(host.Prefs[Stamp], CultureInfo.InvariantCulture) > DateTime.Now.AddMinutes(-1));
    }

    [Fact]
    public void ExitCancelClosesThePopupAndPlayGoesOn()
    {
        var host = GameHost.PastTutorial();
        // Cancel must leave Stamp unwritten; a nonzero coin count after 30 seconds shows play went
        // on.
        var o = host.Run("key Escape", "click " + Exit + "_Btn_Cancel", "wait 30", "tree");
        Assert.Null(o.Line(4, "_UIExitPopWindow"));
        Assert.NotEqual("0", o.Text(4, "_Text_TopMiddleNumber"));
        Assert.False(host.Prefs.ContainsKey(Stamp));
    }

    [Fact]
    public void TutorialRunsItsSixStepsThenAdsStart()
    {
        var host = new GameHost();
        // Output map: 1 the welcome text, 3 the 500 coins after the first guide tap, 5 the
        // add-device prompt, 8 no guide once a device is bought, 10 the level-up prompt after 90
        // seconds, 14 the video prompt after the level-up reward, 17 the finished state with ads.
        var o = host.Run(
            "tree UICanvas/Guide",
            "click " + Guide,
            "tree " + Top,
            "click " + Guide,
            "tree UICanvas/Guide",
            "click " + Btns + "EquipLevelUp/Btn",
            "click " + Guide,
            "tree UICanvas/Guide",
            "wait 90",
            "tree UICanvas/Guide",
            "click " + LevelUp,
            "click " + LevelUpPop + "_Btn_CommonGetCoin",
            "wait 1",
            "tree UICanvas/Guide",
            "click " + Ads + "AdsItem_SpeedUp",
            "wait 35",
            "tree");
        Assert.StartsWith("Welcome to your gym!", o.Text(1, "_Text_NarrateContetn"));
        Assert.Equal("500", o.Text(3, "_Text_TopMiddleNumber"));
        Assert.Equal("Tap here to add a new device.", o.Text(5, "_Text_NarrateContetn"));
        Assert.Null(o.Line(8, "_UIGuide"));
        Assert.Contains("level up", o.Text(10, "_Text_NarrateContetn"));
        Assert.Contains("video", o.Text(14, "_Text_NarrateContetn"));
        Assert.Null(o.Line(17, "_UIGuide"));
        Assert.NotNull(o.Line(17, "AdsItem_DirectGetCoinOrToken"));
        Assert.Equal("True", host.Prefs["IsCompleteAllGuide"]);
        Assert.Equal("2", host.Prefs["ChapterCurLevelchapter:1"]);
    }

    [Fact]
    public void TutorialKeepsItsOrderAndItsProgressAcrossARestart()
    {
        var host = new GameHost();
        // Two guide taps store CurGuideIndex 3; the next Run resumes on the add-device prompt, and
        // a LevelUp tap out of turn changes neither the prompt, the 500 coins nor the index.
        host.Run("click " + Guide, "click " + Guide);
        Assert.Equal("3", host.Prefs["CurGuideIndex"]);
        var o = host.Run(
            "tree UICanvas/Guide",
            "click " + LevelUp,
            "wait 2",
            "tree UICanvas/Guide",
            "tree " + Top);
        Assert.Equal("Tap here to add a new device.", o.Text(1, "_Text_NarrateContetn"));
        Assert.Equal("Tap here to add a new device.", o.Text(4, "_Text_NarrateContetn"));
        Assert.Equal("500", o.Text(5, "_Text_TopMiddleNumber"));
        Assert.Equal("3", host.Prefs["CurGuideIndex"]);

        host.SetPrefs(("CurGuideIndex", "5"));
        o = host.Run("tree UICanvas/Guide");
        Assert.Null(o.Line(1, "_UIGuide"));
    }
}
