/*
 * Loads level configuration rows from a tab-separated text resource into a static dictionary of
 * ConfigLevel objects, then serves lookups from that dictionary. Dic does the one-time load. Lis
 * and Tem call it first, so whichever of the three methods runs first triggers the load. Every row
 * becomes one object, and every field holds the raw cell text as a string. Tem joins its arguments
 * with ":" to find one exact key. Lis returns every row whose key starts with the given
 * ":"-separated parts.
 */
using System.Collections.Generic;

public partial class ConfigLevel
{
	/// <summary>
	/// Used as the dictionary key in Dic, so each row's value must be unique and present. A
	/// duplicate or missing key makes the Add call throw.
	/// </summary>
	public string key;

	/// <summary>
	/// This and all following string fields are filled by reflection from the column whose header
	/// matches the field name exactly. Renaming a field silently stops its column from loading.
	/// </summary>
	public string consumer_Output_Item1;

	public string consumer_Output_Item2;

	public string consumer_Output_Item3;

	public string consumer_Output_Item4;

	public string consumer_Output_Item5;

	public string consumer_Output_Item6;

	public string consumer_Output_Item7;

	public string consumer_Output_Item8;

	public string consumer_Output_Item9;

	public string consumer_Output_Item10;

	public string consumer_effectItem_Item1;

	public string consumer_effectItem_Item2;

	public string consumer_effectItem_Item3;

	public string consumer_effectItem_Item4;

	public string consumer_effectItem_Item5;

	public string consumer_effectItem_Item6;

	public string consumer_effectItem_Item7;

	public string consumer_effectItem_Item8;

	public string consumer_effectItem_Item9;

	public string consumer_effectItem_Item10;

	public string consumer_UpgradeNeed_Item1;

	public string consumer_UpgradeNeed_Item2;

	public string consumer_UpgradeNeed_Item3;

	public string consumer_UpgradeNeed_Item4;

	public string consumer_UpgradeNeed_Item5;

	public string consumer_UpgradeNeed_Item6;

	public string consumer_UpgradeNeed_Item7;

	public string consumer_UpgradeNeed_Item8;

	public string consumer_UpgradeNeed_Item9;

	public string consumer_UpgradeNeed_Item10;

	public string tutor_effectItem1_Item1;

	public string tutor_effectItem1_Item2;

	public string tutor_effectItem1_Item3;

	public string tutor_effectItem1_Item4;

	public string tutor_effectItem1_Item5;

	public string tutor_effectItem1_Item6;

	public string tutor_effectItem2_Item1;

	public string tutor_effectItem2_Item2;

	public string tutor_effectItem2_Item3;

	public string tutor_effectItem2_Item4;

	public string tutor_effectItem2_Item5;

	public string tutor_effectItem2_Item6;

	public string chapter_UpgradeNeed_Item1;

	public string chapter_UpgradeNeed_Item2;

	public string chapter_UpgradeNeed_Item3;

	public string chapter_Item1_otherValue_Ati_1;

	public string chapter_Item1_otherValue_Ati_2;

	public string chapter_Item1_otherValue_Ati_3;

	public string chapter_Item1_otherValue_Ati_4;

	public string chapter_Item1_otherValue_Ati_5;

	public string chapter_Item1_otherValue_Ati_101;

	public string chapter_Item1_otherValue_Ati_102;

	public string chapter_Item1_otherValue_Ati_103;

	public string chapter_Item2_otherValue_Ati_1;

	public string chapter_Item2_otherValue_Ati_2;

	public string chapter_Item2_otherValue_Ati_3;

	public string chapter_Item2_otherValue_Ati_4;

	public string chapter_Item2_otherValue_Ati_5;

	public string chapter_Item2_otherValue_Ati_101;

	public string chapter_Item2_otherValue_Ati_102;

	public string chapter_Item2_otherValue_Ati_103;

	public string chapter_Item3_otherValue_Ati_1;

	public string chapter_Item3_otherValue_Ati_2;

	public string chapter_Item3_otherValue_Ati_3;

	public string chapter_Item3_otherValue_Ati_4;

	public string chapter_Item3_otherValue_Ati_5;

	public string chapter_Item3_otherValue_Ati_101;

	public string chapter_Item3_otherValue_Ati_102;

	public string chapter_Item3_otherValue_Ati_103;

	public string chapter_Item1_upgradeNeed_Ati_1;

	public string chapter_Item1_upgradeNeed_Ati_2;

	public string chapter_Item1_upgradeNeed_Ati_3;

	public string chapter_Item1_upgradeNeed_Ati_4;

	public string chapter_Item1_upgradeNeed_Ati_5;

	public string chapter_Item1_upgradeNeed_Ati_101;

	public string chapter_Item1_upgradeNeed_Ati_102;

	public string chapter_Item1_upgradeNeed_Ati_103;

	public string chapter_Item2_upgradeNeed_Ati_1;

	public string chapter_Item2_upgradeNeed_Ati_2;

	public string chapter_Item2_upgradeNeed_Ati_3;

	public string chapter_Item2_upgradeNeed_Ati_4;

	public string chapter_Item2_upgradeNeed_Ati_5;

	public string chapter_Item2_upgradeNeed_Ati_101;

	public string chapter_Item2_upgradeNeed_Ati_102;

	public string chapter_Item2_upgradeNeed_Ati_103;

	public string chapter_Item3_upgradeNeed_Ati_1;

	public string chapter_Item3_upgradeNeed_Ati_2;

	public string chapter_Item3_upgradeNeed_Ati_3;

	public string chapter_Item3_upgradeNeed_Ati_4;

	public string chapter_Item3_upgradeNeed_Ati_5;

	public string chapter_Item3_upgradeNeed_Ati_101;

	public string chapter_Item3_upgradeNeed_Ati_102;

	public string chapter_Item3_upgradeNeed_Ati_103;

	public string tutor_upgradeNeed_Item1;

	public string tutor_upgradeNeed_Item2;

	public string tutor_upgradeNeed_Item3;

	public string tutor_upgradeNeed_Item4;

	public string tutor_upgradeNeed_Item5;

	public string tutor_upgradeNeed_Item6;

	public string consumer_effectItem1_Item1;

	public string consumer_effectItem1_Item2;

	public string consumer_effectItem1_Item3;

	public string consumer_effectItem1_Item4;

	public string consumer_effectItem1_Item5;

	public string consumer_effectItem1_Item6;

	public string consumer_effectItem1_Item7;

	public string consumer_effectItem1_Item8;

	public string consumer_effectItem1_Item9;

	public string consumer_effectItem1_Item10;

	public string consumer_effectItem2_Item1;

	public string consumer_effectItem2_Item2;

	public string consumer_effectItem2_Item3;

	public string consumer_effectItem2_Item4;

	public string consumer_effectItem2_Item5;

	public string consumer_effectItem2_Item6;

	public string consumer_effectItem2_Item7;

	public string consumer_effectItem2_Item8;

	public string consumer_effectItem2_Item9;

	public string consumer_effectItem2_Item10;

	public string deviceModelNameItem1_1;

	public string deviceModelNameItem1_2;

	public string deviceModelNameItem1_3;

	public string deviceModelNameItem1_4;

	public string deviceModelNameItem2_1;

	public string deviceModelNameItem2_2;

	public string deviceModelNameItem2_3;

	public string deviceModelNameItem2_4;

	public string deviceModelNameItem3_1;

	public string deviceModelNameItem3_2;

	public string deviceModelNameItem3_3;

	public string deviceModelNameItem3_4;

	public string deviceintensifyOtherValueItem1_1;

	public string deviceintensifyOtherValueItem1_2;

	public string deviceintensifyOtherValueItem1_3;

	public string deviceintensifyOtherValueItem1_4;

	public string deviceintensifyOtherValueItem2_1;

	public string deviceintensifyOtherValueItem2_2;

	public string deviceintensifyOtherValueItem2_3;

	public string deviceintensifyOtherValueItem2_4;

	public string deviceintensifyOtherValueItem3_1;

	public string deviceintensifyOtherValueItem3_2;

	public string deviceintensifyOtherValueItem3_3;

	public string deviceintensifyOtherValueItem3_4;

	public string UpgradeRewardValue_ChapterItem1;

	public string UpgradeRewardValue_ChapterItem2;

	public string UpgradeRewardValue_ChapterItem3;

	public string OfflineEarningValue_ChapterItem1;

	public string OfflineEarningValue_ChapterItem2;

	public string OfflineEarningValue_ChapterItem3;

	/// <summary>
	/// Cache shared by Lis, Tem and Dic. It is filled once and never cleared.
	/// </summary>
	protected static Dictionary<string, ConfigLevel> msData = new Dictionary<string, ConfigLevel>();

	/// <summary>
	/// Set to true before the resource is read. If the load fails, it is not retried, and later
	/// calls get whatever msData holds at that point.
	/// </summary>
	protected static bool msIsInit = false;

	/// <summary>
	/// Returns every entry whose key begins with the given parts. With no arguments, the prefix is
	/// "" and every entry is returned. Results follow the dictionary's enumeration order.
	/// </summary>
	public static List<ConfigLevel> Lis(params object[] keys)
	{
		Dic();
		string prefix = "";
		foreach (object key in keys)
		{
			// Each part gets a trailing ":", so Lis(3) builds the prefix "3:".
			prefix = prefix + key.ToString() + ":";
		}
		List<ConfigLevel> result = new List<ConfigLevel>();
		foreach (KeyValuePair<string, ConfigLevel> pair in msData)
		{
			// Appending ":" to the key makes whole segments match. For prefix "3:", key "3" gives
			// "3:" and matches, "3:2" gives "3:2:" and matches, but "30" gives "30:" and does not.
			if ((pair.Key + ":").StartsWith(prefix))
			{
				result.Add(pair.Value);
			}
		}
		return result;
	}

	/// <summary>
	/// Builds the exact key by joining the arguments with ":", so Tem(2, 5) looks up "2:5". Returns
	/// null when no such key exists. At least one argument is required, because keys[0] is read
	/// unconditionally.
	/// </summary>
	public static ConfigLevel Tem(params object[] keys)
	{
		Dic();
		System.Text.StringBuilder tTmpKey = new System.Text.StringBuilder(keys[0].ToString());
		if (keys.Length > 1)
		{
			for (int i = 1; i < keys.Length; i++)
			{
				tTmpKey.Append(":").Append(keys[i].ToString());
			}
		}

		if (msData.TryGetValue(tTmpKey.ToString(), out var tRet))
		{
			return tRet;
		}

		return null;
	}

	/// <summary>
	/// 读取数据文件 Config/ConfigLevel：首行为字段名，其后每行一个等级，以Tab分隔
	/// </summary>
	public static Dictionary<string, ConfigLevel> Dic()
	{
		// Later calls return the cached dictionary without touching the resource again.
		if (msIsInit)
		{
			return msData;
		}
		msIsInit = true;
		// The path is relative to a Resources folder and is loaded as a TextAsset.
		UnityEngine.TextAsset textAsset = UnityEngine.Resources.Load<UnityEngine.TextAsset>("Config/ConfigLevel");
		if (textAsset == null)
		{
			// An error is logged and the empty dictionary is returned; this state stays for the
			// rest of the run.
			UnityEngine.Debug.LogError("配置表<ConfigLevel>的数据文件为空！");
			return msData;
		}
		// Removing "\r" keeps Windows line endings from leaving a carriage return on the last cell
		// of each row.
		string[] lines = textAsset.text.Replace("\r", "").Split('\n');
		// The first line is the header. Its tab-separated names set both the column order and
		// which field each column feeds.
		string[] names = lines[0].Split('\t');
		System.Reflection.FieldInfo[] fields = new System.Reflection.FieldInfo[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			// GetField returns null for a header with no matching public field, and that column is
			// later skipped.
			fields[i] = typeof(ConfigLevel).GetField(names[i]);
		}
		for (int j = 1; j < lines.Length; j++)
		{
			// Blank lines are skipped, such as the empty element a trailing newline leaves after
			// Split.
			if (string.IsNullOrEmpty(lines[j]))
			{
				continue;
			}
			string[] values = lines[j].Split('\t');
			ConfigLevel configLevel = new ConfigLevel();
			// The loop stops at the shorter of header and row. A row with fewer cells leaves the
			// remaining fields null, and extra cells beyond the header are ignored.
			for (int k = 0; k < names.Length && k < values.Length; k++)
			{
				if (fields[k] != null)
				{
					// The cell text is stored as is, with no trimming or type conversion.
					fields[k].SetValue(configLevel, values[k]);
				}
			}
			// The row is keyed by its key column value. Rows are added in file order, so a
			// repeated key throws on its second occurrence and ends the load with only the earlier
			// rows cached.
			msData.Add(configLevel.key, configLevel);
		}
		return msData;
	}
}
