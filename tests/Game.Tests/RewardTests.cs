/*
 * End-to-end tests of the reward systems: the turntable and its jackpot, achievements, tasks, ad
 * offers and the daily gift bag. Each test drives the host through GameHost with text commands and
 * reads section n of the output, which holds what the n-th command printed. Saves are arranged
 * with PastTutorial or SetPrefs, sometimes using dates from GameHost.Ago. They are checked
 * afterwards through Prefs and Coins. Several tests run a second or third session on the same save
 * to check what carries across a restart.
 */
using System.Globalization;
using Xunit;
using static Ui;

public class RewardTests
{
    const string Tips = "UICanvas/Centre/_UIAdsTips/_Tsfm_Window/";
    const string OpenTurntable = "click " + TurntableButton;
    const string Spin = "click " + Turntable + "Down/_Btn_WatchAds";
    const string Gift = Turntable + "Down/DownBg";
    const string OpenAchievements = "click " + AchievementButton;
    const string Task = "UICanvas/Down/_UITask";

    [Fact]
    public void TurntableSpinPaysTheJackpotAndLightsAStar()
    {
        var host = GameHost.PastTutorial(("tokenPoolValue", "200"));
        // Section 6 is the top bar right after a second Spin, pressed one second into the first
        // spin. Section 8 is the whole tree once the wheel has stopped.
        var o = host.Run("wait 1", OpenTurntable, Spin, "wait 1", Spin, "tree UICanvas/Top", "wait 3", "tree");
        Assert.Equal("The wheel is spinning!", o.Text(6, "_Text_Message"));
        // The saved pool of 200 is paid out as tokens and the pool shows 10 afterwards. The second
        // press adds no spin, so TurntableTotalNumber is saved as 1.
        Assert.Equal("200", o.Text(8, "_Text_TopLeftNumber"));
        Assert.Equal("10", o.Text(8, "_Text_JackpotValue"));
        // Star1 has changed sprite and Star2 has not, so one spin lights exactly one star.
        Assert.Equal("yuandian02", Output.Attr(o.Line(8, "Star1"), "sprite"));
        Assert.Equal("yuandian01", Output.Attr(o.Line(8, "Star2"), "sprite"));
        Assert.Equal("1", host.Prefs["TurntableTotalNumber"]);
    }

    [Fact]
    public void AchievementClaimPaysTokensAndShowsTheNextGoal()
    {
        var host = GameHost.PastTutorial(("TurntableTotalNumber", "1"));
        // With one spin saved, the first achievement is done: it shows 1 / 1 with the btn_chengse
        // sprite. Claiming it pays 10 tokens and moves the card to the 5-spin goal, which already
        // stands at 1 / 5 from the same spin.
        var o = host.Run("wait 1", OpenAchievements, "tree " + FirstAchievement, "click " + FirstAchievement + "/_Btn_GetRewrd", "wait 0.5", "tree");
        Assert.Equal("1 / 1", o.Text(3, "_Text_ProgressValue"));
        Assert.Equal("btn_chengse", Output.Attr(o.Line(3, "_Img_BtnBg"), "sprite"));
        Assert.Equal("10", o.Text(6, "_Text_TopLeftNumber"));
        Assert.Equal("You got 10 tokens!", o.Text(6, "_Text_Message"));
        Assert.Equal("Spin the wheel 5 times", o.Text(6, "_Text_Describe"));
        Assert.Equal("1 / 5", o.Text(6, "_Text_ProgressValue"));
        Assert.Equal("1", host.Prefs["AchievementGetRewardProgress TurntableNumber"]);
    }

    [Fact]
    public void TaskClaimPaysCoinsAndShowsTheNextTask()
    {
        var host = GameHost.PastTutorial(("ChapterCurCoinValuechapter:1", "10000"));
        var upgrade = "click " + Btns + "OutputLevelUp/Btn";
        // Four Income upgrades take task 1 from 1/5 to 5/5 and switch its button sprite to
        // btn_get. The claim then moves to task 2, Speed, whose button shows btn_get2.
        var o = host.Run("wait 1", "tree " + Task, upgrade, upgrade, upgrade, upgrade, "tree " + Task,
            "click " + Task + "/Down/_Btn_GetReward", "tree " + Task);
        Assert.Equal("Upgrade Income to Lv.5 (1/5)", o.Text(2, "_Text_Describe"));
        Assert.Equal("Upgrade Income to Lv.5 (5/5)", o.Text(7, "_Text_Describe"));
        Assert.Equal("btn_get", Output.Attr(o.Line(7, "_Img_BtnGetRewardBg"), "sprite"));
        Assert.Equal("Upgrade Speed to Lv.5 (1/5)", o.Text(9, "_Text_Describe"));
        Assert.Equal("btn_get2", Output.Attr(o.Line(9, "_Img_BtnGetRewardBg"), "sprite"));
        Assert.Equal("2", host.Prefs["CurTaskProgressIndexchapter:1"]);
        // The reward of 869 is paid on top of 10000, less whatever the four upgrades cost beyond
        // the coins earned meanwhile. The test allows that net cost to be at most 1000.
        Assert.InRange(host.Coins, 10000m - 1000m + 869m, 10000m + 869m);
    }

    [Fact]
    public void SecondToLastTaskLeadsToTheLastAndOnlyTheLastEndsTheList()
    {
        // Starts at task index 60 with chapter attribute 103 saved as 45. The claim must lead on
        // to the level-45 goal without ending the list.
        var host = GameHost.PastTutorial(("CurTaskProgressIndexchapter:1", "60"), ("ChapterAttribute:chapter:1:103", "45"));
        var o = host.Run("click " + Task + "/Down/_Btn_GetReward", "wait 1", "tree " + Task);
        Assert.Equal("Reach gym level 45 (1/45)", o.Text(3, "_Text_Describe"));
        Assert.False(host.Prefs.ContainsKey("TaskManagerIsComplete"));
        // Level 45 completes the last task, and claiming it hides the description and saves
        // TaskManagerIsComplete as True.
        host.SetPrefs(("ChapterCurLevelchapter:1", "45"));
        o = host.Run("click " + Task + "/Down/_Btn_GetReward", "wait 1", "tree " + Task);
        Assert.Null(o.Line(3, "_Text_Describe"));
        Assert.Equal("True", host.Prefs["TaskManagerIsComplete"]);
    }

    [Fact]
    public void AdOfferAppearsAfterItsStartTimeAndWatchingPaysCoins()
    {
        var host = GameHost.PastTutorial();
        // The offer is absent at 29 s and present at 31 s, so its start time lies between the two.
        // SpeedUp has not appeared by 31 s.
        var o = host.Run("wait 29", "tree " + Ads, "wait 2", "tree " + Ads, "click " + Ads + "AdsItem_DirectGetCoinOrToken",
            "tree " + Tips, "click " + Tips + "_Btn_BtnWatch", "wait 1", "tree " + Game);
        Assert.Null(o.Line(2, "AdsItem_DirectGetCoinOrToken"));
        Assert.NotNull(o.Line(4, "AdsItem_DirectGetCoinOrToken"));
        Assert.Null(o.Line(4, "AdsItem_SpeedUp"));
        Assert.Equal("Watch video", o.Text(6, "_Text_BtnWatch"));
        Assert.Null(o.Line(9, "AdsItem_DirectGetCoinOrToken"));
        // After watching, the top counter equals the value the tips window offered, and the saved
        // coins exceed 1000.
        Assert.Equal(o.Text(6, "_Text_GetValue_AdsItem1"), o.Text(9, "_Text_TopMiddleNumber"));
        Assert.True(host.Coins > 1000m);
    }

    [Fact]
    public void AdStateCycleRunsStartShowActiveCdAndCancelComesBack()
    {
        var host = GameHost.PastTutorial();
        // Timeline in all: the first offer is cancelled at 31 s. At 61 s it is hidden and SpeedUp
        // is up. Watching SpeedUp starts its effect, seen at 62 s. The cancelled offer is back by
        // 92 s. At 152 s the effect has ended and SpeedUp is still away.
        var o = host.Run("wait 31", "click " + Ads + "AdsItem_DirectGetCoinOrToken", "click " + Tips + "_Btn_Cancel",
            "wait 30", "tree " + Game,
            "click " + Ads + "AdsItem_SpeedUp", "click " + Tips + "_Btn_BtnWatch", "wait 1", "tree " + Game,
            "wait 30", "tree " + Ads, "wait 60", "tree " + Game);
        Assert.Null(o.Line(5, "AdsItem_DirectGetCoinOrToken"));
        Assert.NotNull(o.Line(5, "AdsItem_SpeedUp"));
        Assert.Null(o.Line(5, "_GO_Effect_SpeedUp_UseDevice"));
        Assert.Null(o.Line(9, "AdsItem_SpeedUp"));
        Assert.NotNull(o.Line(9, "_GO_Effect_SpeedUp_UseDevice"));
        Assert.NotNull(o.Line(11, "AdsItem_DirectGetCoinOrToken"));
        Assert.Null(o.Line(13, "_GO_Effect_SpeedUp_UseDevice"));
        Assert.Null(o.Line(13, "AdsItem_SpeedUp"));
    }

    [Fact]
    public void WatchedAdComesBackAfterItsCooldownOnTheClock()
    {
        var host = GameHost.PastTutorial();
        // RealTime makes Run pass GAME_REALTIME=1 to the host for this session.
        host.RealTime = true;
        var o = host.Run("wait 31", "click " + Ads + "AdsItem_DirectGetCoinOrToken", "click " + Tips + "_Btn_BtnWatch",
            "wait 2", "tree " + Ads, "wait 60", "tree " + Ads);
        // The offer is hidden 2 s after the watch and back 62 s after it.
        Assert.Null(o.Line(5, "AdsItem_DirectGetCoinOrToken"));
        Assert.NotNull(o.Line(7, "AdsItem_DirectGetCoinOrToken"));
    }

    [Fact]
    public void DoubleExpDoublesEachGainForItsTime()
    {
        // Saves a double-exp activation date a day and 150 seconds in the past, with exp at 105. A
        // new watch then runs for 40 seconds.
        var host = GameHost.PastTutorial(("AdsItemActiveDateExpUp", GameHost.Ago(90 + 86400 + 60)), ("ChapterCurExpValuechapter:1", "105"));
        var o = host.Run("wait 1", "click " + Ads + "AdsItem_ExpUp", "click " + Tips + "_Btn_BtnWatch", "wait 40", "tree " + Game);
        Assert.NotNull(o.Line(5, "_GO_DoubleExp"));
        var gain = decimal.Parse(host.Prefs["ChapterCurExpValuechapter:1"], CultureInfo.InvariantCulture) - 105m;
        Assert.True(gain > 0m);
        // Each gain is doubled from a base the test takes as a multiple of 10, so the total gain
        // over 105 must be a positive multiple of 20.
        Assert.Equal(0m, gain % 20m);

        // A restart inside the active time runs what is left of it.
        host = GameHost.PastTutorial(("AdsItemActiveDateExpUp", GameHost.Ago(30)));
        // The activation is saved 30 s before this run. At about 35 s the effect is still on, and
        // at about 95 s it has run out.
        o = host.Run("wait 5", "tree " + Game, "wait 60", "tree " + Game);
        Assert.NotNull(o.Line(2, "_GO_DoubleExp"));
        Assert.Null(o.Line(4, "_GO_DoubleExp"));
    }

    [Fact]
    public void EachSpinAddsTenToThePoolAndPaysItsArea()
    {
        var host = GameHost.PastTutorial();
        var o = host.Run("wait 1", OpenTurntable, Spin, "wait 4", "tree " + Turntable, "tree " + Game);
        var pool = o.Text(5, "_Text_JackpotValue");
        var tokens = o.Text(6, "_Text_TopLeftNumber");
        // When the pool still shows 10, the payout must be exactly 10 tokens. Otherwise the pool
        // has grown to 20 and the tokens are one of 0, 20, 50 or 100.
        if (pool == "10")
        {
            Assert.Equal("10", tokens);
        }
        else
        {
            Assert.Equal("20", pool);
            Assert.Contains(tokens, new[] { "0", "20", "50", "100" });
            // A payout of 0 goes with a countdown other than 0h 0m, and any other payout goes with
            // 0h 0m.
            Assert.Equal(tokens == "0", o.Text(5, "_Text_Time") != "0h 0m");
        }
        // Whichever area was hit, the pool shown on screen is the one saved.
        Assert.Equal(pool, host.Prefs["tokenPoolValue"]);
    }

    [Fact]
    public void FifthStarOffersTheGiftOnceADay()
    {
        // With four gift-bag watches saved, the fourth star is lit and the gift button stays
        // hidden until a spin lights the fifth.
        var host = GameHost.PastTutorial(("tokenPoolValue", "200"), ("AdsItemActiveDateGiftBagWatchNumber", "4"));
        var o = host.Run("wait 1", OpenTurntable, "tree " + Gift, Spin, "wait 4", "tree " + Gift,
            "click " + Gift + "/_Tsfm_DownType_Get/_Btn_GetGiftBag", "tree " + Gift, "tree " + Game);
        Assert.Null(o.Line(3, "_Btn_GetGiftBag"));
        Assert.Equal("yuandian02", Output.Attr(o.Line(3, "Star4"), "sprite"));
        Assert.NotNull(o.Line(6, "_Btn_GetGiftBag"));
        Assert.Null(o.Line(8, "_Btn_GetGiftBag"));
        // Claiming the gift hides the button, starts a 23h 59m cooldown and brings tokens to 250.
        Assert.Equal("23h 59m", o.Text(8, "_Text_WatchAdsNumberCdDate"));
        Assert.Equal("250", o.Text(9, "_Text_TopLeftNumber"));

        // A new session on the same save still shows the cooldown part instead of the button.
        o = host.Run("wait 1", OpenTurntable, "tree " + Gift);
        Assert.Null(o.Line(3, "_Btn_GetGiftBag"));
        Assert.NotNull(o.Line(3, "_Tsfm_DownType_CD"));

        // Moving the saved date of the daily limit back a day and a minute brings the button back.
        host.SetPrefs(("AdsItemActiveDateGiftBagGetLocalDataKey_WatchMaxNumber_Date", GameHost.Ago(86400 + 60)));
        o = host.Run("wait 1", OpenTurntable, "tree " + Gift);
        Assert.NotNull(o.Line(3, "_Btn_GetGiftBag"));
    }

    [Fact]
    public void UnreachedAchievementPaysNothingAndTheLastGoalHidesItsCard()
    {
        var host = GameHost.PastTutorial();
        // Claiming with no spins gives the not-completed toast, a grey button sprite, no tokens
        // and no saved progress.
        var o = host.Run("wait 1", OpenAchievements, "click " + FirstAchievement + "/_Btn_GetRewrd", "tree");
        Assert.Equal("Not completed yet!", o.Text(4, "_Text_Message"));
        Assert.Equal("0 / 1", o.Text(4, "_Text_ProgressValue"));
        Assert.Equal("btn_huise", Output.Attr(o.Line(4, "_Img_BtnBg"), "sprite"));
        Assert.Equal("0", o.Text(4, "_Text_TopLeftNumber"));
        Assert.False(host.Prefs.ContainsKey("AchievementGetRewardProgress TurntableNumber"));

        // With 200 spins saved and progress at 12, the first card shows its last goal met at 200 /
        // 200.
        host.SetPrefs(("TurntableTotalNumber", "200"), ("AchievementGetRewardProgress TurntableNumber", "12"));
        o = host.Run("wait 1", OpenAchievements, "tree " + FirstAchievement, "click " + FirstAchievement + "/_Btn_GetRewrd",
            "wait 0.5", "tree UICanvas/Centre", "wait 1", "tree UICanvas/Centre");
        Assert.Equal("200 / 200", o.Text(3, "_Text_ProgressValue"));
        // Splitting gives one piece more than there are cards. So 7 pieces mean 6 cards before the
        // claim and 6 pieces mean 5 after it, as the finished goal drops its card.
        Assert.Equal(7, o[6].Split("_ItemUIAchievementItem(Clone)").Length);
        Assert.Equal(6, o[8].Split("_ItemUIAchievementItem(Clone)").Length);
        // The claim pays 50 tokens, and nothing had been paid in the first session.
        Assert.Equal("50", host.Prefs["TokenData"]);

        // After a restart the finished achievement stays hidden: there are still 5 cards and no
        // spin goal text.
        o = host.Run("wait 1", OpenAchievements, "tree UICanvas/Centre");
        Assert.Equal(6, o[3].Split("_ItemUIAchievementItem(Clone)").Length);
        Assert.DoesNotContain("Spin the wheel", o[3]);
    }

    [Fact]
    public void TaskProgressIsSavedPerChapterAndAnUndoneTaskPaysNothing()
    {
        // Task indexes are saved for two chapters. The run plays chapter 1 and keeps that
        // chapter's own index at 2.
        var host = GameHost.PastTutorial(("CurTaskProgressIndexchapter:1", "2"), ("CurTaskProgressIndexchapter:2", "5"));
        var o = host.Run("wait 1", "click " + Task + "/Down/_Btn_GetReward", "tree " + Task);
        Assert.Equal("Upgrade Speed to Lv.5 (1/5)", o.Text(3, "_Text_Describe"));
        Assert.Equal("2", host.Prefs["CurTaskProgressIndexchapter:1"]);
        // Claiming the unfinished Speed task pays nothing, so the coins stay below 869.
        Assert.True(host.Coins < 869m);
    }
}
