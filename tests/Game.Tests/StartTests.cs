/*
 * Runs a fresh GameHost once and reads the first frame's tree: zero coins, level 1, the task and
 * guide panels, chapter 1.1 with its first device, music playing and no speed-up ad yet.
 */
using Xunit;

public class StartTests
{
    [Fact]
    public void StartShowsTheMainScreenTutorialAndFirstDevice()
    {
        var host = new GameHost();
        var o = host.Run("tree");
        Assert.Equal("0", o.Text(1, "_Text_TopMiddleNumber"));
        Assert.Equal("Lv.1", o.Text(1, "_Text_TopRight_LevelNumber"));
        Assert.NotNull(o.Line(1, "_UITask"));
        Assert.NotNull(o.Line(1, "_UIGuide"));
        Assert.NotNull(o.Line(1, "chapter:1.1"));
        Assert.NotNull(o.Line(1, "device_1.1a1"));
        Assert.Contains("bg playing", o.Line(1, "Voice"));
        Assert.Null(o.Line(1, "AdsItem_SpeedUp"));
    }
}
