/*
 * Holds a fixed table of guide steps keyed "Guide:1" to "Guide:6", each with a guide type, an
 * optional scene path for its target, a trigger type and value, a method type and value, and a
 * language key. Entries are built into a static dictionary the first time Dic runs. Lis and Tem
 * call Dic themselves and then read that dictionary, by segment prefix and by exact key
 * respectively.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using ET;
public class ConfigGuide

    {
	/// <summary>
	/// Filled only inside Dic, and keyed by each entry's key string.
	/// </summary>
	static protected Dictionary<string, ConfigGuide> msData = new  Dictionary<string, ConfigGuide>();
	static protected bool msIsInit =false;
	
		public string key ; 
		public string guideType ; 
		public string targetValue ; 
		public string triggerType ; 
		public string triggerValue ; 
		public string methodType ; 
		public string methodValue ; 
		public string cofigLanguageKey ; 

		/// <summary>
		/// Lis("Guide") turns into prefix "Guide:" and matches all six entries, because each stored
		/// key gets ":" appended before the StartsWith test.
		/// </summary>
		static public List<ConfigGuide>  Lis(params object[] keys)
		{
			Dic();
			string colon ="";
			foreach(var itemkey in keys)
            {
				colon = colon+itemkey.ToString()+":";
			}
			var result = new List<ConfigGuide>();
			foreach (var itemKeyValue in msData)
            {
				if ((itemKeyValue.Key.ToString()+":").StartsWith(colon))
                {
					result.Add(itemKeyValue.Value);
				}
			}			
			return result;
		}
		/// <summary>
		/// Every field is a string, so values such as "null" in methodValue are literal text rather
		/// than null references, and numbers like triggerValue must be parsed by the caller.
		/// </summary>
		static public Dictionary<string, ConfigGuide> Dic()
		{
			// Later calls skip the block below, so the six entries are created only once.
			if (msIsInit) return msData;
			msIsInit = true;	

			var config = new ConfigGuide();
			config.key="Guide:1";
			config.guideType="Narrate";
			config.targetValue="";
			config.triggerType="ChapterLevel";
			config.triggerValue="1";
			config.methodType="AddCoin";
			config.methodValue="500";
			config.cofigLanguageKey="GuideIndex1";
			
			msData.Add (config.key, config);
			
			config = new ConfigGuide();
			config.key="Guide:2";
			config.guideType="Narrate";
			config.targetValue="";
			config.triggerType="GuideIndex";
			config.triggerValue="2";
			config.methodType="Default";
			config.methodValue="null";
			config.cofigLanguageKey="GuideIndex2";
			
			msData.Add (config.key, config);
			
			config = new ConfigGuide();
			config.key="Guide:3";
			config.guideType="Force";
			config.targetValue="Down/_UIGame/_Tsfm_Down/_Tsfm_DownBtns/EquipLevelUp";
			config.triggerType="GuideIndex";
			config.triggerValue="3";
			config.methodType="InheritedOnClick";
			config.methodValue="null";
			config.cofigLanguageKey="GuideIndex3";
			
			msData.Add (config.key, config);
			
			config = new ConfigGuide();
			config.key="Guide:4";
			config.guideType="Force";
			config.targetValue="";
			config.triggerType="GuideIndex";
			config.triggerValue="4";
			config.methodType="ClickSpeedUp";
			config.methodValue="null";
			config.cofigLanguageKey="GuideIndex4";
			
			msData.Add (config.key, config);
			
			config = new ConfigGuide();
			config.key="Guide:5";
			config.guideType="Force";
			config.targetValue="Down/_UIGame/_Tsfm_Top/Container/Right/_Btn_LevelUp";
			config.triggerType="CanChapterLevel";
			config.triggerValue="2";
			config.methodType="InheritedOnClick";
			config.methodValue="null";
			config.cofigLanguageKey="GuideIndex5";
			
			msData.Add (config.key, config);
			
			config = new ConfigGuide();
			config.key="Guide:6";
			config.guideType="Force";
			config.targetValue="Down/_UIGame/_Tsfm_Top/_Tsfm_TopRightADs/AdsItem_SpeedUp";
			config.triggerType="ChapterLevel";
			config.triggerValue="2";
			config.methodType="InheritedOnClick";
			config.methodValue="null";
			config.cofigLanguageKey="GuideIndex6";
			
			msData.Add (config.key, config);
						
			return msData;			
		}	
	
 		/// <summary>
 		/// Each argument is converted with ToString and joined by ":", so Tem("Guide", 5) looks up
 		/// "Guide:5"; a missing key yields null, and a call with no arguments throws at keys[0].
 		/// </summary>
 		static public ConfigGuide Tem(params object[] keys)
		{
			Dic();
			StringBuilder key = new StringBuilder(keys[0].ToString());
			if (keys.Length > 1)
            {
				for (int i = 1; i < keys.Length; i++)
				{
					key.Append(":").Append(keys[i].ToString());
				}
			}
			ConfigGuide tem;
			if (msData.TryGetValue(key.ToString(), out tem))
            {
				return tem;
			}
			return null;
		}				
	
}
