/*
 * Wraps PlayerPrefs. The unlocked chapter IDs live in one string under
 * DataName.currentChapterType, separated by DataName.intervalChars, and other values are read and
 * written by key. Every write calls PlayerPrefs.Save at once.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// 数据管理
/// </summary>
public class DataManager : SingletonTemplate<DataManager>
{
    const string commonDebugCharacter = "<color=red> (数据管理类) -->> </color>";


    /// <summary>
    /// 通过玩家当前投入章节方式保存解锁章节ID
    /// </summary>
    public bool SaveUnlockChapterID( string chapterID)
    {
        List<string> unlockData = this.GetUnlockChapterID();

        // A chapter already in the list is refused with false, and nothing is written.
        foreach (string item in unlockData)
        {
            if (item == chapterID)
            {
                Debug.LogError(chapterID + " 这个id已经记录进入存档中！！！");
               
                return false;
            }
        }





        // Appends the ID plus separator to the stored string; with nothing saved yet the default
        // "chapter:1;" is used, so saving "chapter:2" stores "chapter:1;chapter:2;".
        string saveData = PlayerPrefs.GetString(DataName.currentChapterType, "chapter:1;") + chapterID + DataName.intervalChars;

        PlayerPrefs.SetString(DataName.currentChapterType, saveData);
        PlayerPrefs.Save();
        return true;
    }



    /// <summary>
    /// 通过玩家当前投入章节ID方式获取解锁的章节ID
    /// </summary>
    public List<string> GetUnlockChapterID()
    {
        List<string> unlockData = new List<string>();

        string data = PlayerPrefs.GetString(DataName.currentChapterType, "chapter:1;");

        // RemoveEmptyEntries drops the empty piece after the trailing separator, so
        // "chapter:1;chapter:2;" yields exactly two IDs.
        foreach (string item in data.Split(new string[] { DataName.intervalChars }, StringSplitOptions.RemoveEmptyEntries))
        {
            unlockData.Add(item);
        }

        return unlockData;
    }










    /// <summary>
    /// 通过本地key拿数据
    /// </summary>
    public bool GetData(string playerPrefsKey, out string value)
    {
        value = null;
        if (string.IsNullOrEmpty(playerPrefsKey))
        {
            Debug.LogError(commonDebugCharacter + "<color=yellow><" + playerPrefsKey + "></color> is null !!!");
            return false;
        }

        // A missing key is reported as false with a null value rather than as an empty string.
        if (PlayerPrefs.HasKey(playerPrefsKey))
        {
            value = PlayerPrefs.GetString(playerPrefsKey);
            return true;
        }
        else
        {
            Debug.Log(commonDebugCharacter + "<color=yellow><" + playerPrefsKey + "></color> not playerprefs !!!!");
            return false;
        }
    }





    /// <summary>
    /// 通过本地key保存数据
    /// </summary>
    public void SaveData(string playerPrefsKey, string value)
    {
        PlayerPrefs.SetString(playerPrefsKey, value);
        PlayerPrefs.Save();
    }




    /// <summary>
    /// 清除本地数据
    /// </summary>
    public bool RemoveLocalData(Handler callBack)
    {
        // Erases every PlayerPrefs key, not only those named in DataName; the callback then
        // receives null.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();

        if(callBack != null)
        {
            callBack.Invoke(null);
        }

        return true;
    }






}
