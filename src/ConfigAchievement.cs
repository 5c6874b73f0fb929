/*
 * Holds two fixed lookup tables, achievement rows and ad rows, that are built in code and kept in
 * static dictionaries shared by the whole program. Both classes work the same way. Dic fills its
 * dictionary on the first call and returns it. Tem joins its arguments with ':' into one key for
 * an exact lookup, and Lis joins them into a prefix and returns every row whose key starts with
 * it. Tem and Lis both call Dic first, so callers need no set-up step, and every call hands out
 * the same row objects.
 */
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Achievement 成就表
/// </summary>
public class ConfigAchievement
{
/// <summary>
/// Dictionary key in the form "type:number", e.g. "UpgradeTutor:28"; in every row the part before
/// ':' equals the type field, so Lis(type) collects all rows of one kind.
/// </summary>
public string key;
/// <summary>
/// Numbered "Achievement:n"; for keys 1 to 40 n matches the key's number, but the consumer rows
/// diverge, e.g. key "UnlockConsumer:57" has soleID "Achievement:45", so Tem needs the key's
/// number, not this one.
/// </summary>
public string soleID;
public string type;
/// <summary>
/// Integer that rises within each group of rows, e.g. the TurntableNumber rows go 1, 5, 10, 20, 40
/// and on up to 200.
/// </summary>
public int value;
/// <summary>
/// Empty for the TurntableNumber and WatchAdsNumber rows; tutor rows carry "tutor:1" to "tutor:3"
/// and consumer rows "actor:3" or "actor:4", in the same "name:number" form the tables use for
/// keys.
/// </summary>
public string targetValue;
/// <summary>
/// In every row this is "AchievementType" followed by the type field, so all rows of one type share
/// a text key.
/// </summary>
public string languageKey;
/// <summary>
/// Reward amount stored as text, e.g. "50", so callers must parse it; rewardType is "Token" in
/// every row.
/// </summary>
public string rewardValue;
public string rewardType;
/// <summary>
/// Shared by every caller and filled only by Dic; 8 is just the starting capacity and the
/// dictionary grows to hold all rows. Keys must be unique, because Add throws ArgumentException on
/// a repeated key.
/// </summary>
protected static Dictionary<string,ConfigAchievement> msData = new Dictionary<string, ConfigAchievement>(8);
/// <summary>
/// Set to true before any row is added, so Dic builds the table at most once; if an Add threw
/// part-way, later calls would get only the rows added before it.
/// </summary>
protected static bool msIsInit=false;
/// <summary>
/// Each argument is turned into text and followed by ':', so Lis("UpgradeTutor") builds the prefix
/// "UpgradeTutor:" and Lis("UpgradeTutor", 28) builds "UpgradeTutor:28:". With no arguments the
/// prefix is empty and every row is returned.
/// </summary>
public static List<ConfigAchievement> Lis(params object[] keys)
{
// Makes sure the table exists before it is scanned.
Dic();            
string tKey="";
foreach(object key in keys)
{
tKey=tKey+key.ToString()+":";
}                           
List<ConfigAchievement> tList=new List<ConfigAchievement>();
foreach(KeyValuePair<string,ConfigAchievement> pair in msData)
{            
// Adding ':' to the stored key lets a full key match itself and stops partial numbers from
// matching: "UpgradeTutor:28:" does not start with the prefix "UpgradeTutor:2:". Results keep the
// dictionary's enumeration order and are not sorted; a prefix with no match gives an empty list,
// never null.
if((pair.Key.ToString()+":").StartsWith(tKey))
{
tList.Add(pair.Value);        
}
}             
return tList;
}

/// <summary>
/// Fills msData on the first call and afterwards returns the same dictionary; callers get the live
/// shared instance, so adding or removing entries changes what Tem and Lis see.
/// </summary>
public static Dictionary<string,ConfigAchievement> Dic()
{
if(!msIsInit)
{
msIsInit=true;
ConfigAchievement temp=new ConfigAchievement();
// The first thirteen rows are TurntableNumber with keys 1 to 13; value rises from 1 to 200 and
// rewardValue from "10" to "50", staying at "50" from key 5 on.
temp.key="TurntableNumber:1";
temp.soleID="Achievement:1";
temp.type="TurntableNumber";
temp.value=1;
temp.targetValue="";
temp.languageKey="AchievementTypeTurntableNumber";
temp.rewardValue="10";
temp.rewardType="Token";
msData.Add(temp.key,temp);
temp=new ConfigAchievement();
temp.key="TurntableNumber:2";
temp.soleID="Achievement:2";
temp.type="TurntableNumber";
temp.value=5;
temp.targetValue="";
temp.languageKey="AchievementTypeTurntableNumber";
temp.rewardValue="20";
temp.rewardType="Token";
msData.Add(temp.key,temp);
temp=new ConfigAchievement();
temp.key="TurntableNumber:3";
temp.soleID="Achievement:3";
temp.type="TurntableNumber";
temp.value=10;
temp.targetValue="";
temp.languageKey="AchievementTypeTurntableNumber";
temp.rewardValue="30";
temp.rewardType="Token";
msData.Add(temp.key,temp);
temp=new ConfigAchievement();
temp.key="TurntableNumber:4";
temp.soleID="Achievement:4";
temp.type="TurntableNumber";
temp.value=20;
temp.targetValue="";
temp.languageKey="AchievementTypeTurntableNumber";
temp.rewardValue="40";
temp.rewardType="Token";
msData.Add(temp.key,temp);
temp=new ConfigAchievement();
temp.key="TurntableNumber:5";
temp.soleID="Achievement:5";
temp.type="TurntableNumber";
temp.value=40;
temp.targetValue="";
temp.languageKey="AchievementTypeTurntableNumber";
temp.rewardValue="50";
temp.rewardType="Token";
msData.Add(temp.key,temp);
temp=new ConfigAchievement();
temp.key="TurntableNumber:6";
temp.soleID="Achievement:6";
temp.type="TurntableNumber";
temp.value=60;
temp.targetValue="";
temp.languageKey="AchievementTypeTurntableNumber";
temp.rewardValue="50";
temp.rewardType="Token";
msData.Add(temp.key,temp);
temp=new ConfigAchievement();
temp.key="TurntableNumber:7";
temp.soleID="Achievement:7";
temp.type="TurntableNumber";
temp.value=80;
temp.targetValue="";
temp.languageKey="AchievementTypeTurntableNumber";
temp.rewardValue="50";
temp.rewardType="Token";
msData.Add(temp.key,temp);
temp=new ConfigAchievement();
temp.key="TurntableNumber:8";
temp.soleID="Achievement:8";
temp.type="TurntableNumber";
temp.value=100;
temp.targetValue="";
temp.languageKey="AchievementTypeTurntableNumber";
temp.rewardValue="50";
temp.rewardType="Token";
msData.Add(temp.key,temp);
temp=new ConfigAchievement();
temp.key="TurntableNumber:9";
temp.soleID="Achievement:9";
temp.type="TurntableNumber";
temp.value=120;
temp.targetValue="";
temp.languageKey="AchievementTypeTurntableNumber";
temp.rewardValue="50";
temp.rewardType="Token";
msData.Add(temp.key,temp);
temp=new ConfigAchievement();
temp.key="TurntableNumber:10";
temp.soleID="Achievement:10";
temp.type="TurntableNumber";
temp.value=140;
temp.targetValue="";
temp.languageKey="AchievementTypeTurntableNumber";
temp.rewardValue="50";
temp.rewardType="Token";
msData.Add(temp.key,temp);
temp=new ConfigAchievement();
temp.key="TurntableNumber:11";
temp.soleID="Achievement:11";
temp.type="TurntableNumber";
temp.value=160;
temp.targetValue="";
temp.languageKey="AchievementTypeTurntableNumber";
temp.rewardValue="50";
temp.rewardType="Token";
msData.Add(temp.key,temp);
temp=new ConfigAchievement();
temp.key="TurntableNumber:12";
temp.soleID="Achievement:12";
temp.type="TurntableNumber";
temp.value=180;
temp.targetValue="";
temp.languageKey="AchievementTypeTurntableNumber";
temp.rewardValue="50";
temp.rewardType="Token";
msData.Add(temp.key,temp);
temp=new ConfigAchievement();
temp.key="TurntableNumber:13";
temp.soleID="Achievement:13";
temp.type="TurntableNumber";
temp.value=200;
temp.targetValue="";
temp.languageKey="AchievementTypeTurntableNumber";
temp.rewardValue="50";
temp.rewardType="Token";
msData.Add(temp.key,temp);
temp=new ConfigAchievement();
// WatchAdsNumber rows use keys 14 to 26; value goes 10, 30, 50 and then climbs in steps of 25 up
// to 300, and rewardValue goes from "10" to "50", staying there from key 18 on.
temp.key="WatchAdsNumber:14";
temp.soleID="Achievement:14";
temp.type="WatchAdsNumber";
temp.value=10;
temp.targetValue="";
temp.languageKey="AchievementTypeWatchAdsNumber";
temp.rewardValue="10";
temp.rewardType="Token";
msData.Add(temp.key,temp);
temp=new ConfigAchievement();
temp.key="WatchAdsNumber:15";
temp.soleID="Achievement:15";
temp.type="WatchAdsNumber";
temp.value=30;
temp.targetValue="";
temp.languageKey="AchievementTypeWatchAdsNumber";
temp.rewardValue="20";
temp.rewardType="Token";
msData.Add(temp.key,temp);
temp=new ConfigAchievement();
temp.key="WatchAdsNumber:16";
temp.soleID="Achievement:16";
temp.type="WatchAdsNumber";
temp.value=50;
temp.targetValue="";
temp.languageKey="AchievementTypeWatchAdsNumber";
temp.rewardValue="30";
temp.rewardType="Token";
msData.Add(temp.key,temp);
temp=new ConfigAchievement();
temp.key="WatchAdsNumber:17";
temp.soleID="Achievement:17";
temp.type="WatchAdsNumber";
temp.value=75;
temp.targetValue="";
temp.languageKey="AchievementTypeWatchAdsNumber";
temp.rewardValue="40";
temp.rewardType="Token";
msData.Add(temp.key,temp);
temp=new ConfigAchievement();
temp.key="WatchAdsNumber:18";
temp.soleID="Achievement:18";
temp.type="WatchAdsNumber";
temp.value=100;
temp.targetValue="";
temp.languageKey="AchievementTypeWatchAdsNumber";
temp.rewardValue="50";
temp.rewardType="Token";
msData.Add(temp.key,temp);
temp=new ConfigAchievement();
temp.key="WatchAdsNumber:19";
temp.soleID="Achievement:19";
temp.type="WatchAdsNumber";
temp.value=125;
temp.targetValue="";
temp.languageKey="AchievementTypeWatchAdsNumber";
temp.rewardValue="50";
temp.rewardType="Token";
msData.Add(temp.key,temp);
temp=new ConfigAchievement();
temp.key="WatchAdsNumber:20";
temp.soleID="Achievement:20";
temp.type="WatchAdsNumber";
temp.value=150;
temp.targetValue="";
temp.languageKey="AchievementTypeWatchAdsNumber";
temp.rewardValue="50";
temp.rewardType="Token";
msData.Add(temp.key,temp);
temp=new ConfigAchievement();
temp.key="WatchAdsNumber:21";
temp.soleID="Achievement:21";
temp.type="WatchAdsNumber";
temp.value=175;
temp.targetValue="";
temp.languageKey="AchievementTypeWatchAdsNumber";
temp.rewardValue="50";
temp.rewardType="Token";
msData.Add(temp.key,temp);
temp=new ConfigAchievement();
temp.key="WatchAdsNumber:22";
temp.soleID="Achievement:22";
temp.type="WatchAdsNumber";
temp.value=200;
temp.targetValue="";
temp.languageKey="AchievementTypeWatchAdsNumber";
temp.rewardValue="50";
temp.rewardType="Token";
msData.Add(temp.key,temp);
temp=new ConfigAchievement();
temp.key="WatchAdsNumber:23";
temp.soleID="Achievement:23";
temp.type="WatchAdsNumber";
temp.value=225;
temp.targetValue="";
temp.languageKey="AchievementTypeWatchAdsNumber";
temp.rewardValue="50";
temp.rewardType="Token";
msData.Add(temp.key,temp);
temp=new ConfigAchievement();
temp.key="WatchAdsNumber:24";
temp.soleID="Achievement:24";
temp.type="WatchAdsNumber";
temp.value=250;
temp.targetValue="";
temp.languageKey="AchievementTypeWatchAdsNumber";
temp.rewardValue="50";
temp.rewardType="Token";
msData.Add(temp.key,temp);
temp=new ConfigAchievement();
temp.key="WatchAdsNumber:25";
temp.soleID="Achievement:25";
temp.type="WatchAdsNumber";
temp.value=275;
temp.targetValue="";
temp.languageKey="AchievementTypeWatchAdsNumber";
temp.rewardValue="50";
temp.rewardType="Token";
msData.Add(temp.key,temp);
temp=new ConfigAchievement();
temp.key="WatchAdsNumber:26";
temp.soleID="Achievement:26";
temp.type="WatchAdsNumber";
temp.value=300;
temp.targetValue="";
temp.languageKey="AchievementTypeWatchAdsNumber";
temp.rewardValue="50";
temp.rewardType="Token";
msData.Add(temp.key,temp);
temp=new ConfigAchievement();
// Tutor rows come in one block per tutor: an UnlockTutor row with value 1, then UpgradeTutor rows
// with values 3, 5, 10 and higher, all sharing one targetValue. tutor:1 uses keys 27 to 32,
// tutor:2 keys 33 to 36 and tutor:3 keys 37 to 40.
temp.key="UnlockTutor:27";
temp.soleID="Achievement:27";
temp.type="UnlockTutor";
temp.value=1;
temp.targetValue="tutor:1";
temp.languageKey="AchievementTypeUnlockTutor";
temp.rewardValue="25";
temp.rewardType="Token";
msData.Add(temp.key,temp);
temp=new ConfigAchievement();
temp.key="UpgradeTutor:28";
temp.soleID="Achievement:28";
temp.type="UpgradeTutor";
temp.value=3;
temp.targetValue="tutor:1";
temp.languageKey="AchievementTypeUpgradeTutor";
temp.rewardValue="50";
temp.rewardType="Token";
msData.Add(temp.key,temp);
temp=new ConfigAchievement();
temp.key="UpgradeTutor:29";
temp.soleID="Achievement:29";
temp.type="UpgradeTutor";
temp.value=5;
temp.targetValue="tutor:1";
temp.languageKey="AchievementTypeUpgradeTutor";
temp.rewardValue="75";
temp.rewardType="Token";
msData.Add(temp.key,temp);
temp=new ConfigAchievement();
temp.key="UpgradeTutor:30";
temp.soleID="Achievement:30";
temp.type="UpgradeTutor";
temp.value=10;
temp.targetValue="tutor:1";
temp.languageKey="AchievementTypeUpgradeTutor";
temp.rewardValue="100";
temp.rewardType="Token";
msData.Add(temp.key,temp);
temp=new ConfigAchievement();
temp.key="UpgradeTutor:31";
temp.soleID="Achievement:31";
temp.type="UpgradeTutor";
temp.value=20;
temp.targetValue="tutor:1";
temp.languageKey="AchievementTypeUpgradeTutor";
temp.rewardValue="125";
temp.rewardType="Token";
msData.Add(temp.key,temp);
temp=new ConfigAchievement();
temp.key="UpgradeTutor:32";
temp.soleID="Achievement:32";
temp.type="UpgradeTutor";
temp.value=30;
temp.targetValue="tutor:1";
temp.languageKey="AchievementTypeUpgradeTutor";
temp.rewardValue="200";
temp.rewardType="Token";
msData.Add(temp.key,temp);
temp=new ConfigAchievement();
temp.key="UnlockTutor:33";
temp.soleID="Achievement:33";
temp.type="UnlockTutor";
temp.value=1;
temp.targetValue="tutor:2";
temp.languageKey="AchievementTypeUnlockTutor";
temp.rewardValue="25";
temp.rewardType="Token";
msData.Add(temp.key,temp);
temp=new ConfigAchievement();
temp.key="UpgradeTutor:34";
temp.soleID="Achievement:34";
temp.type="UpgradeTutor";
temp.value=3;
temp.targetValue="tutor:2";
temp.languageKey="AchievementTypeUpgradeTutor";
temp.rewardValue="50";
temp.rewardType="Token";
msData.Add(temp.key,temp);
temp=new ConfigAchievement();
temp.key="UpgradeTutor:35";
temp.soleID="Achievement:35";
temp.type="UpgradeTutor";
temp.value=5;
temp.targetValue="tutor:2";
temp.languageKey="AchievementTypeUpgradeTutor";
temp.rewardValue="75";
temp.rewardType="Token";
msData.Add(temp.key,temp);
temp=new ConfigAchievement();
temp.key="UpgradeTutor:36";
temp.soleID="Achievement:36";
temp.type="UpgradeTutor";
temp.value=10;
temp.targetValue="tutor:2";
temp.languageKey="AchievementTypeUpgradeTutor";
temp.rewardValue="100";
temp.rewardType="Token";
msData.Add(temp.key,temp);
temp=new ConfigAchievement();
temp.key="UnlockTutor:37";
temp.soleID="Achievement:37";
temp.type="UnlockTutor";
temp.value=1;
temp.targetValue="tutor:3";
temp.languageKey="AchievementTypeUnlockTutor";
temp.rewardValue="50";
temp.rewardType="Token";
msData.Add(temp.key,temp);
temp=new ConfigAchievement();
temp.key="UpgradeTutor:38";
temp.soleID="Achievement:38";
temp.type="UpgradeTutor";
temp.value=3;
temp.targetValue="tutor:3";
temp.languageKey="AchievementTypeUpgradeTutor";
temp.rewardValue="100";
temp.rewardType="Token";
msData.Add(temp.key,temp);
temp=new ConfigAchievement();
temp.key="UpgradeTutor:39";
temp.soleID="Achievement:39";
temp.type="UpgradeTutor";
temp.value=5;
temp.targetValue="tutor:3";
temp.languageKey="AchievementTypeUpgradeTutor";
temp.rewardValue="150";
temp.rewardType="Token";
msData.Add(temp.key,temp);
temp=new ConfigAchievement();
temp.key="UpgradeTutor:40";
temp.soleID="Achievement:40";
temp.type="UpgradeTutor";
temp.value=10;
temp.targetValue="tutor:3";
temp.languageKey="AchievementTypeUpgradeTutor";
temp.rewardValue="200";
temp.rewardType="Token";
msData.Add(temp.key,temp);
temp=new ConfigAchievement();
// Consumer rows follow the same unlock-then-upgrade pattern for actor:3 (keys 57 to 62) and
// actor:4 (keys 63 to 68), with upgrade values 3, 5, 10, 15 and 20. From here on the soleID
// numbers (45 to 56) no longer match the key numbers.
temp.key="UnlockConsumer:57";
temp.soleID="Achievement:45";
temp.type="UnlockConsumer";
temp.value=1;
temp.targetValue="actor:3";
temp.languageKey="AchievementTypeUnlockConsumer";
temp.rewardValue="10";
temp.rewardType="Token";
msData.Add(temp.key,temp);
temp=new ConfigAchievement();
temp.key="UpgradeConsumer:58";
temp.soleID="Achievement:46";
temp.type="UpgradeConsumer";
temp.value=3;
temp.targetValue="actor:3";
temp.languageKey="AchievementTypeUpgradeConsumer";
temp.rewardValue="20";
temp.rewardType="Token";
msData.Add(temp.key,temp);
temp=new ConfigAchievement();
temp.key="UpgradeConsumer:59";
temp.soleID="Achievement:47";
temp.type="UpgradeConsumer";
temp.value=5;
temp.targetValue="actor:3";
temp.languageKey="AchievementTypeUpgradeConsumer";
temp.rewardValue="30";
temp.rewardType="Token";
msData.Add(temp.key,temp);
temp=new ConfigAchievement();
temp.key="UpgradeConsumer:60";
temp.soleID="Achievement:48";
temp.type="UpgradeConsumer";
temp.value=10;
temp.targetValue="actor:3";
temp.languageKey="AchievementTypeUpgradeConsumer";
temp.rewardValue="50";
temp.rewardType="Token";
msData.Add(temp.key,temp);
temp=new ConfigAchievement();
temp.key="UpgradeConsumer:61";
temp.soleID="Achievement:49";
temp.type="UpgradeConsumer";
temp.value=15;
temp.targetValue="actor:3";
temp.languageKey="AchievementTypeUpgradeConsumer";
temp.rewardValue="100";
temp.rewardType="Token";
msData.Add(temp.key,temp);
temp=new ConfigAchievement();
temp.key="UpgradeConsumer:62";
temp.soleID="Achievement:50";
temp.type="UpgradeConsumer";
temp.value=20;
temp.targetValue="actor:3";
temp.languageKey="AchievementTypeUpgradeConsumer";
temp.rewardValue="100";
temp.rewardType="Token";
msData.Add(temp.key,temp);
temp=new ConfigAchievement();
temp.key="UnlockConsumer:63";
temp.soleID="Achievement:51";
temp.type="UnlockConsumer";
temp.value=1;
temp.targetValue="actor:4";
temp.languageKey="AchievementTypeUnlockConsumer";
temp.rewardValue="10";
temp.rewardType="Token";
msData.Add(temp.key,temp);
temp=new ConfigAchievement();
temp.key="UpgradeConsumer:64";
temp.soleID="Achievement:52";
temp.type="UpgradeConsumer";
temp.value=3;
temp.targetValue="actor:4";
temp.languageKey="AchievementTypeUpgradeConsumer";
temp.rewardValue="20";
temp.rewardType="Token";
msData.Add(temp.key,temp);
temp=new ConfigAchievement();
temp.key="UpgradeConsumer:65";
temp.soleID="Achievement:53";
temp.type="UpgradeConsumer";
temp.value=5;
temp.targetValue="actor:4";
temp.languageKey="AchievementTypeUpgradeConsumer";
temp.rewardValue="30";
temp.rewardType="Token";
msData.Add(temp.key,temp);
temp=new ConfigAchievement();
temp.key="UpgradeConsumer:66";
temp.soleID="Achievement:54";
temp.type="UpgradeConsumer";
temp.value=10;
temp.targetValue="actor:4";
temp.languageKey="AchievementTypeUpgradeConsumer";
temp.rewardValue="50";
temp.rewardType="Token";
msData.Add(temp.key,temp);
temp=new ConfigAchievement();
temp.key="UpgradeConsumer:67";
temp.soleID="Achievement:55";
temp.type="UpgradeConsumer";
temp.value=15;
temp.targetValue="actor:4";
temp.languageKey="AchievementTypeUpgradeConsumer";
temp.rewardValue="100";
temp.rewardType="Token";
msData.Add(temp.key,temp);
temp=new ConfigAchievement();
temp.key="UpgradeConsumer:68";
temp.soleID="Achievement:56";
temp.type="UpgradeConsumer";
temp.value=20;
temp.targetValue="actor:4";
temp.languageKey="AchievementTypeUpgradeConsumer";
temp.rewardValue="100";
temp.rewardType="Token";
msData.Add(temp.key,temp);
}             
return msData;
}
            
/// <summary>
/// Joins its arguments with ':' into one exact key, so Tem("UpgradeTutor", 28) looks up
/// "UpgradeTutor:28"; it returns that row, or null when no row has the key.
/// </summary>
public static ConfigAchievement Tem(params object[] keys)
{
Dic();            
// At least one argument is required: with none, keys[0] throws IndexOutOfRangeException, and a
// null argument throws NullReferenceException on ToString.
StringBuilder tStr=new StringBuilder(keys[0].ToString());
if(keys.Length>1)
{
for(int i=1;i<keys.Length;i++)
{
tStr.Append(":").Append(keys[i].ToString());
}
}                        
ConfigAchievement temp;
// Unlike Lis, this is an exact match, so Tem("UpgradeTutor") finds nothing, because every key
// includes a number.
if(msData.TryGetValue(tStr.ToString(),out temp))
{
return temp;
}                  
return null;
}
}
/// <summary>
/// Ads     
/// </summary>
public class ConfigAds
{
/// <summary>
/// Key "ads:n", equal to soleID in every row; Tem("ads", 3) and Tem("ads:3") find the same row.
/// </summary>
public string key;
public string soleID;
/// <summary>
/// Different in each of the four rows, but lookups go by key, so finding a row by this name means
/// scanning the values of Dic().
/// </summary>
public string adsType;
/// <summary>
/// The time fields are plain floats with no units given here; ads:1 has 0 in every time field
/// except cdTime, and ads:4 has 86400 in every time field except activeTime.
/// </summary>
public float startTime;
public float showTime;
public float activeTime;
public float cdTime;
public float waitingTime;
/// <summary>
/// Non-zero only for ads:1, which sets 50.
/// </summary>
public float targetValue;
/// <summary>
/// Separate from ConfigAchievement's table and flag, so building one table never builds the other.
/// </summary>
protected static Dictionary<string,ConfigAds> msData = new Dictionary<string, ConfigAds>(8);
protected static bool msIsInit=false;
/// <summary>
/// Same prefix rule as ConfigAchievement.Lis: Lis("ads") returns all four rows and Lis("ads", 1)
/// returns only "ads:1".
/// </summary>
public static List<ConfigAds> Lis(params object[] keys)
{
Dic();            
string tKey="";
foreach(object key in keys)
{
tKey=tKey+key.ToString()+":";
}                           
List<ConfigAds> tList=new List<ConfigAds>();
foreach(KeyValuePair<string,ConfigAds> pair in msData)
{            
if((pair.Key.ToString()+":").StartsWith(tKey))
{
tList.Add(pair.Value);        
}
}             
return tList;
}

/// <summary>
/// Adds the four rows, ads:1 to ads:4, on the first call and returns the shared dictionary on every
/// call.
/// </summary>
public static Dictionary<string,ConfigAds> Dic()
{
if(!msIsInit)
{
msIsInit=true;
ConfigAds temp=new ConfigAds();
temp.key="ads:1";
temp.soleID="ads:1";
temp.adsType="GiftBag";
temp.startTime=0f;
temp.showTime=0f;
temp.activeTime=0f;
temp.cdTime=86400f;
temp.waitingTime=0.0f;
temp.targetValue=50f;
msData.Add(temp.key,temp);
temp=new ConfigAds();
temp.key="ads:2";
temp.soleID="ads:2";
temp.adsType="DirectGetCoinOrToken";
temp.startTime=30f;
temp.showTime=86400f;
temp.activeTime=0f;
temp.cdTime=60f;
temp.waitingTime=60.0f;
temp.targetValue=0f;
msData.Add(temp.key,temp);
temp=new ConfigAds();
temp.key="ads:3";
temp.soleID="ads:3";
temp.adsType="SpeedUp";
temp.startTime=60f;
temp.showTime=86400f;
temp.activeTime=90.0f;
temp.cdTime=90.0f;
temp.waitingTime=120f;
temp.targetValue=0f;
msData.Add(temp.key,temp);
temp=new ConfigAds();
temp.key="ads:4";
temp.soleID="ads:4";
temp.adsType="ExpUp";
temp.startTime=86400.0f;
temp.showTime=86400f;
temp.activeTime=90.0f;
temp.cdTime=86400f;
temp.waitingTime=86400f;
temp.targetValue=0f;
msData.Add(temp.key,temp);
}             
return msData;
}
            
/// <summary>
/// Exact-key lookup like ConfigAchievement.Tem, with the same need for a non-empty, non-null
/// argument list; an unknown key returns null.
/// </summary>
public static ConfigAds Tem(params object[] keys)
{
Dic();            
StringBuilder tStr=new StringBuilder(keys[0].ToString());
if(keys.Length>1)
{
for(int i=1;i<keys.Length;i++)
{
tStr.Append(":").Append(keys[i].ToString());
}
}                        
ConfigAds temp;
if(msData.TryGetValue(tStr.ToString(),out temp))
{
return temp;
}                  
return null;
}
}
