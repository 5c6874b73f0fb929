/*
 * End-to-end and in-process tests of the main game loop. Most tests start the host through
 * GameHost, drive it with text commands and read back the printed object tree through Output. In
 * that output, section n holds what the n-th command printed and section 0 holds the start-up.
 * Saves are arranged beforehand with PastTutorial or SetPrefs and checked afterwards through
 * Prefs. The last three tests instead call game classes inside the test process, and one of them
 * first points GAME_SAVE_DIR at a temporary folder.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Xunit;
using static Ui;

/// <summary>
/// Puts the class in the xUnit collection named InProcess, whose tests run one at a time rather
/// than in parallel. DoubleExpDoublesTheGainNotTheBalance sets the process-wide GAME_SAVE_DIR
/// variable, and the language test swaps the current UI culture.
/// </summary>
[Collection("InProcess")]
public class CoreLoopTests
{
    [Fact]
    public void CustomersUseTheDevicePayAndLeaveWhileTheQueueMovesUp()
    {
        // Sections 2 and 4 are whole trees taken after 12 seconds and after 23 seconds of play in
        // all.
        var o = new GameHost().Run("wait 12", "tree", "wait 11", "tree");
        Assert.Equal("3", o.Text(2, "_Text_TopMiddleNumber"));
        Assert.Equal("0.17", Output.Attr(o.Line(2, "_Img_TopRight_Bar"), "fill"));
        Assert.Contains("TextMeshPro text=\"3\"", o[2]);
        Assert.Contains("audio=getCoin", o.Line(2, "Voice"));

        Assert.Null(o.Line(4, "consumer_1"));
        Assert.NotNull(o.Line(4, "consumer_6"));
        var device = Output.Pos(o.Line(4, "device_1.1a1"));
        // At least one consumer must stand within 0.3 of the device on both x and z. The y axis is
        // left out, so a difference in height does not count.
        Assert.Contains(o[4].Split('\n').Where(l => l.TrimStart().StartsWith("consumer_")),
            l => Math.Abs(Output.Pos(l)[0] - device[0]) < 0.3 && Math.Abs(Output.Pos(l)[2] - device[2]) < 0.3);
    }

    [Fact]
    public void LevelUpLightsWhenExpReachesTheNeedAndPaysTripleAfterAVideo()
    {
        // From a saved 50 exp, 13 seconds of play reach the level-1 need. The top-right label
        // switches from Lv.1 in section 1 to Level up! in section 3.
        var host = GameHost.PastTutorial(("ChapterCurExpValuechapter:1", "50"));
        var o = host.Run("tree " + LevelUp, "wait 13", "tree " + Top, "click " + LevelUp, "tree " + LevelUpPop,
            "click " + LevelUpPop + "_Btn_ADsGetCoin", "wait 1", "tree UICanvas");
        Assert.Equal("Lv.1", o.Text(1, "_Text_TopRight_LevelNumber"));
        Assert.Equal("Level up!", o.Text(3, "_Text_TopRight_LevelNumber"));
        Assert.NotNull(o.Line(3, "_GO_BtnLevelUp_ImgBtnBg_mask"));
        Assert.Equal("Lv.2", o.Text(5, "_Text_NextLevel"));
        // The video choice (300) pays three times the plain choice (100).
        Assert.Equal("300", o.Text(5, "_Text_ADsGetCoin"));
        Assert.Equal("100", o.Text(5, "_Text_CommonGetCoin"));

        Assert.Null(o.Line(8, "_UILevelUpPopWindow"));
        // Section 8 follows the video claim and a second of play. The 303 coins are the 300 from
        // the video plus 3, and the save holds level 2 with exp back at 0.
        Assert.Equal("303", o.Text(8, "_Text_TopMiddleNumber"));
        Assert.Equal("Lv.2", o.Text(8, "_Text_TopRight_LevelNumber"));
        Assert.Equal("2", host.Prefs["ChapterCurLevelchapter:1"]);
        Assert.Equal("0", host.Prefs["ChapterCurExpValuechapter:1"]);
        Assert.Equal("303", host.Prefs["ChapterCurCoinValuechapter:1"]);
    }

    [Fact]
    public void EveryToastShowsItsTextAndClosesAfterOneAndAHalfSeconds()
    {
        // The first toast is gone at 1.6 s. The second is still shown at 1.4 s and gone at 1.6 s,
        // so the closing time lies between those two.
        var o = new GameHost().Run("click " + LevelUp, "tree UICanvas/Top", "wait 1.6", "tree UICanvas/Top",
            "click " + LevelUp, "wait 1.4", "tree UICanvas/Top", "wait 0.2", "tree UICanvas/Top");
        Assert.Equal("Not enough experience to level up yet!", o.Text(2, "_Text_Message"));
        Assert.Null(o.Line(4, "_UITip"));
        Assert.NotNull(o.Line(7, "_UITip"));
        Assert.Null(o.Line(9, "_UITip"));
    }

    [Fact]
    public void TextsFollowAChineseSystemLanguage()
    {
        // The language reaches the host only through the LANG and LC_ALL variables that Run sets
        // from this field.
        var host = new GameHost { Language = "zh_CN.UTF-8" };
        var o = host.Run("tree", "click " + LevelUp, "tree UICanvas/Top");
        Assert.Equal("收入", o.Text(1, "Text_Name"));
        Assert.Equal("领取", o.Text(1, "_Text_BtnGetReward"));
        Assert.Equal("欢迎来到你的健身房！先送你500金币。", o.Text(1, "_Text_NarrateContetn"));
        Assert.Equal("经验不足，还不能升级！", o.Text(3, "_Text_Message"));
    }

    [Fact]
    public void ProgressIsAsItWasAfterARestart()
    {
        var host = new GameHost();
        // The first session clears the guide, upgrades two items once each and changes one
        // setting, and all of this is left in the save.
        host.Run("click " + Guide, "click " + Guide, "click " + Btns + "EquipLevelUp/Btn", "click " + Btns + "OutputLevelUp/Btn",
            "click " + SettingsButton, "click " + Settings + "_Tsfm_Item2/_Btn_Item2");
        var coins = host.Prefs["ChapterCurCoinValuechapter:1"];
        // These saved values are overwritten as an earlier session could have left them. The
        // second run must show every one of them, plus the coin balance the first run saved.
        host.SetPrefs(("TokenData", "77"), ("ChapterCurLevelchapter:1", "3"), ("TutorLeveltutor:1", "2"),
            ("ConsumerLevelactor:3", "1"), ("CurTaskProgressIndexchapter:1", "3"), ("tokenPoolValue", "50"), ("TurntableTotalNumber", "4"),
            ("AchievementGetRewardProgress TurntableNumber", "1"));
        var o = host.Run("wait 1", "tree", "click " + TurntableButton, "tree UICanvas/Centre", "click " + Turntable + "_Btn_Back", "wait 1",
            "click " + AchievementButton, "tree UICanvas/Centre");
        Assert.Equal(coins, o.Text(2, "_Text_TopMiddleNumber"));
        Assert.Equal("77", o.Text(2, "_Text_TopLeftNumber"));
        Assert.Equal("Lv.3", o.Text(2, "_Text_TopRight_LevelNumber"));
        var levels = o[2].Split('\n').Where(l => l.TrimStart().StartsWith("Text_Level ")).Select(l => Output.Attr(l, "text")).ToArray();
        // The three level labels appear in printed order, and the two items upgraded in the first
        // session show Lv.2.
        Assert.Equal(new[] { "Lv.2", "Lv.1", "Lv.2" }, levels);
        Assert.NotNull(o.Line(2, "device_1.2a2"));
        Assert.NotNull(o.Line(2, "tutor_1(Clone)"));
        Assert.Equal("Upgrade Devices to Lv.5 (2/5)", o.Text(2, "_Text_Describe"));
        Assert.Equal("Tap the floor quickly to make everyone hurry!", o.Text(2, "_Text_NarrateContetn"));
        // The setting changed in the first session still holds after the restart, so the Voice
        // line reports no background music playing.
        Assert.DoesNotContain("bg playing", o.Line(2, "Voice"));
        Assert.Equal("50", o.Text(4, "_Text_JackpotValue"));
        var progress = o[8].Split('\n').Where(l => l.TrimStart().StartsWith("_Text_ProgressValue ")).Select(l => Output.Attr(l, "text")).ToArray();
        // With 4 spins saved and the turntable achievement's claimed progress at 1, its card
        // already counts toward the next goal and shows 4 / 5.
        Assert.Equal(new[] { "4 / 5", "0 / 10", "1 / 1", "1 / 1", "2 / 3", "1 / 3" }, progress);
    }

    [Fact]
    public void LevelUpPaysOnceTheLevelsRewardWithoutAVideoAndTipsAtTheTop()
    {
        // Level 3 with 75 exp can level up at once. Taking the plain claim, with no video, leaves
        // no WatchAdsTotalNumber in the save.
        var host = GameHost.PastTutorial(("ChapterCurLevelchapter:1", "3"), ("ChapterCurExpValuechapter:1", "75"));
        var o = host.Run("click " + LevelUp, "click " + LevelUpPop + "_Btn_CommonGetCoin", "wait 1", "tree " + Top);
        Assert.Equal("169", o.Text(4, "_Text_TopMiddleNumber"));
        Assert.Equal("Lv.4", o.Text(4, "_Text_TopRight_LevelNumber"));
        Assert.Null(host.Prefs.GetValueOrDefault("WatchAdsTotalNumber"));

        // Level 48 already counts as the top level: the label shows Lv.Max, the click only raises
        // a toast and no popup opens.
        host.SetPrefs(("ChapterCurLevelchapter:1", "48"), ("ChapterCurExpValuechapter:1", "0"));
        o = host.Run("tree " + LevelUp, "click " + LevelUp, "tree UICanvas/Top", "tree UICanvas/Centre");
        Assert.Equal("Lv.Max", o.Text(1, "_Text_TopRight_LevelNumber"));
        Assert.Equal("Already at the highest level!", o.Text(3, "_Text_Message"));
        Assert.Null(o.Line(4, "_UILevelUpPopWindow"));
    }

    [Fact]
    public void DoubleExpDoublesTheGainNotTheBalance()
    {
        GameHost.InProcessSave();
        var chapter = new ChapterControl("chapter:1", "chapter:1", true);
        // ChapterControl reads and writes exp as strings, so the values are parsed to decimals
        // before comparing.
        var start = decimal.Parse(chapter.GetExp);
        chapter.AddExp = "10";
        Assert.Equal(start + 10, decimal.Parse(chapter.GetExp));
        // With double exp on, adding 10 gives 20 and adding 0 gives 0, so start+10 becomes
        // start+30. Doubling the balance instead would have changed it on the 0.
        chapter.OnActiveAds_DoubleExp(true);
        chapter.AddExp = "10";
        chapter.AddExp = "0";
        Assert.Equal(start + 30, decimal.Parse(chapter.GetExp));
        // With double exp off again, adding 10 adds only 10, which gives start+40.
        chapter.OnActiveAds_DoubleExp(false);
        chapter.AddExp = "10";
        Assert.Equal(start + 40, decimal.Parse(chapter.GetExp));
    }

    [Fact]
    public void EveryLevelRowIsFilled()
    {
        var rows = ConfigLevel.Dic();
        // Every public string field of a row, found by reflection, must be non-empty for each
        // level from 0 to 99. The failure message names the level and the field.
        var fields = typeof(ConfigLevel).GetFields().Where(f => f.FieldType == typeof(string)).ToArray();
        for (int level = 0; level <= 99; level++)
        {
            var row = ConfigLevel.Tem("level", level);
            Assert.NotNull(row);
            Assert.All(fields, f => Assert.False(string.IsNullOrEmpty((string)f.GetValue(row)), $"level:{level} {f.Name}"));
        }
        // The needs are stored as strings, so they are parsed as decimals before the comparison.
        Assert.True(decimal.Parse(rows["level:99"].chapter_UpgradeNeed_Item1) > decimal.Parse(rows["level:2"].chapter_UpgradeNeed_Item1));
    }

    [Fact]
    public void LanguageFallsBackToTheKeyAndFollowsTheSystem()
    {
        var culture = CultureInfo.CurrentUICulture;
        try
        {
            // An unknown key comes back unchanged.
            Assert.Equal("no such key", ConfigManager.inst.GetLanguage("no such key"));
            // In process, GetLanguage follows CurrentUICulture: zh-TW gets the Chinese text for
            // key 6, while fr-FR gets the English one.
            CultureInfo.CurrentUICulture = new CultureInfo("zh-TW");
            Assert.Equal("可升级", ConfigManager.inst.GetLanguage("6"));
            CultureInfo.CurrentUICulture = new CultureInfo("fr-FR");
            Assert.Equal("Level up!", ConfigManager.inst.GetLanguage("6"));
        }
        finally
        {
            // Restores the culture even when an assert fails, so later tests on this thread see
            // the original culture.
            CultureInfo.CurrentUICulture = culture;
        }
    }
}
