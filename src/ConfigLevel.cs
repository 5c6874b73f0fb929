using System.Collections.Generic;

public partial class ConfigLevel
{
	public string key;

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

	protected static Dictionary<string, ConfigLevel> msData;

	public static List<ConfigLevel> Lis(params object[] keys)
	{
		Dic();
		string text = "";
		foreach (object obj in keys)
		{
			text = text + obj.ToString() + ":";
		}
		List<ConfigLevel> list = new List<ConfigLevel>();
		foreach (KeyValuePair<string, ConfigLevel> msDatum in msData)
		{
			if ((msDatum.Key + ":").StartsWith(text))
			{
				list.Add(msDatum.Value);
			}
		}
		return list;
	}
}
