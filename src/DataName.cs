/*
 * Holds the PlayerPrefs key names and the list separator shared by the save code. DataManager
 * stores the unlocked chapter list under currentChapterType and splits it on intervalChars.
 */
using UnityEngine;

/// <summary>
/// 存储上数据名称
/// </summary>
public class DataName
{
    public const string CurrentChapterID = "CurrentChapterID";//当前选择章节ID
    public const string currentChapterType = "CurrentChapterType";//当前选择章节模式
    public const string ChapterUnlock = "ChapterUnlock";//当前已经解锁的章节ID

    /// <summary>
    /// Separator between chapter IDs in the saved list; with a different separator, a list saved
    /// with ";" would parse as a single entry.
    /// </summary>
    public const string intervalChars = ";";//当前章节之间拼接符
    public const string ChapterCurExpValue = "ChapterCurExpValue";//当前章节的EXP值
    public const string ChapterCurCoinValue = "ChapterCurCoinValue";//当前章节的Coin值
    public const string ChapterCurLevel = "ChapterCurLevel";//当前章节的等级！

    public const string ChapterAttributeLevel = "ChapterAttribute";//章节属性！



    public const string TokenData = "TokenData";//通用Token

    public const string TokenPoolValue = "tokenPoolValue";//当前刷币池中的值



    public const string TurntableTotalNumber = "TurntableTotalNumber"; // 转盘次数

    public const string AdsItemActiveDate = "AdsItemActiveDate";//广告穿手表使用过的日期！
    public const string AdsItemActiveTime = "AdsItemActiveTime"; //广告穿手表使用过的时间！

    public const string TutorLevel = "TutorLevel";//导师等级！
    public const string ConsumerLevel = "ConsumerLevel";//物块解锁等级！
    public const string OfflinEarningTime = "OfflinEarningTime";//离线时长！

    public const string CurTaskProgressIndex = "CurTaskProgressIndex";//当前的任务的索引序列
    /// <summary>
    /// The key text ends with a space, so it must be referenced through this constant to match
    /// saved data.
    /// </summary>
    public const string AchievementGetRewardProgress = "AchievementGetRewardProgress ";//成就奖励领取的序列


    public const string WatchAdsTotalNumber = "WatchAdsTotalNumber";


    public const string CurSettingHaptic = "CurSettingHaptic";	
    public const string CurSettingSound = "CurSettingSound";
    public const string CurSettingBgSound = "CurSettingBgSound";
    public const string CurSystemLanguage = "CurSystemLanguage";



    public const string CurGuideIndex = "CurGuideIndex";//当前引导步骤

	public const string IsCompleteAllGuide = "IsCompleteAllGuide";//是否完成了所有的指引！





#region //2019.05.23


public const string LocalData_AccumulativeTime = "LocalData_AccumulativeTime";


#endregion



}
