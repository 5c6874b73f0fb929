// The paths of the screens and buttons that more than one test class drives.
public static class Ui
{
    /// <summary>
    /// Paths ending in "/" are prefixes that tests join directly to child names; the rest name one
    /// node. Top, LevelUp, Btns, Ads, SettingsButton, AchievementButton and TurntableButton all
    /// build on Game, so moving _UIGame shifts every one of them, while Settings builds on
    /// SettingsWindow.
    /// </summary>
    public const string Game = "UICanvas/Down/_UIGame/";
    public const string Top = Game + "_Tsfm_Top/";
    public const string LevelUp = Top + "Container/Right/_Btn_LevelUp";
    public const string LevelUpPop = "UICanvas/Centre/_UILevelUpPopWindow/_Tsfm_Window/";
    public const string Btns = Game + "_Tsfm_Down/_Tsfm_DownBtns/";
    public const string Ads = Top + "_Tsfm_TopRightADs/";
    public const string SettingsButton = Top + "_Tsfm_TopLeft/_Btn_Setting";
    public const string SettingsWindow = "UICanvas/Centre/_UISettings/_Tsfm_Window/_Img_Bg/";
    public const string Settings = SettingsWindow + "_Tsfm_Content/";
    public const string AchievementButton = Top + "_Tsfm_TopLeft/_Btn_Achievement";
    public const string FirstAchievement = "UICanvas/Centre/_UIAchievement/_Tsfm_Window/Content/_ScrollRect_Content/Viewport/_Tsfm_Items/_ItemUIAchievementItem(Clone)";
    public const string TurntableButton = Game + "_Tsfm_Down/DownRight/_Tsfm_ADs2Mulriple/_Btn_ADs2Mulriple";
    public const string Turntable = "UICanvas/Centre/_UITurntable/_Tsfm_Window/";
    public const string Guide = "UICanvas/Guide/_UIGuide/_Btn_OnClick";
}
