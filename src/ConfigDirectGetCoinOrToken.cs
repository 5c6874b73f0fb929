/*
 * Holds a fixed table of entries, each keyed by a colon-separated string such as "ads:1" or
 * "diamond:3" and carrying target, probability, money type, language key and time values. Dic
 * fills a static dictionary on its first call, and Lis and Tem both call Dic before reading it, so
 * callers need no setup step. Tem returns the entry whose key equals its arguments joined with
 * colons, while Lis returns every entry whose key starts with those arguments as whole segments.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using ET;
public class ConfigDirectGetCoinOrToken

    {
	/// <summary>
	/// Shared by every lookup and filled once by Dic; each key is the full colon-joined string.
	/// </summary>
	static protected Dictionary<string, ConfigDirectGetCoinOrToken> msData = new  Dictionary<string, ConfigDirectGetCoinOrToken>();
	static protected bool msIsInit =false;
	
		public string key ; 
		public float targetValue ; 
		public float probabilityValue ; 
		public string moneyType ; 
		public string languageKey ; 
		public float outputTimeValue ; 

		/// <summary>
		/// Entries come back in dictionary enumeration order; called with no arguments the prefix
		/// is empty, so every entry is returned.
		/// </summary>
		static public List<ConfigDirectGetCoinOrToken>  Lis(params object[] keys)
		{
			Dic();
			string colon ="";
			foreach(var itemkey in keys)
            {
				colon = colon+itemkey.ToString()+":";
			}
			var result = new List<ConfigDirectGetCoinOrToken>();
			foreach (var itemKeyValue in msData)
            {
				// Both sides end in a colon, which makes the match segment-exact: prefix
				// "diamond:1:" matches key "diamond:1" but would not match a key "diamond:10".
				if ((itemKeyValue.Key.ToString()+":").StartsWith(colon))
                {
					result.Add(itemKeyValue.Value);
				}
			}			
			return result;
		}
		/// <summary>
		/// Returns the shared msData instance itself, so changes made through it are seen by later
		/// Lis and Tem calls.
		/// </summary>
		static public Dictionary<string, ConfigDirectGetCoinOrToken> Dic()
		{
			if (msIsInit) return msData;
			// The flag is set before any entry is added, so the block below runs at most once; Add
			// throws if a key repeats.
			msIsInit = true;	
			
			//广告
			var config = new ConfigDirectGetCoinOrToken();
			config.key="ads:1";
			config.targetValue=0;
			config.probabilityValue=100;
			config.moneyType="Coin";
			config.languageKey="64";
			config.outputTimeValue=300;
			
			msData.Add (config.key, config);
			
			//广告
			config = new ConfigDirectGetCoinOrToken();
			config.key="ads:2";
			config.targetValue=0;
			config.probabilityValue=0;
			config.moneyType="Token";
			config.languageKey="63";
			config.outputTimeValue=0;
			
			msData.Add (config.key, config);
			
			//钻石
			config = new ConfigDirectGetCoinOrToken();
			config.key="diamond:1";
			config.targetValue=15;
			config.probabilityValue=10;
			config.moneyType="";
			config.languageKey="";
			config.outputTimeValue=0;
			
			msData.Add (config.key, config);
			
			//钻石
			config = new ConfigDirectGetCoinOrToken();
			config.key="diamond:2";
			config.targetValue=16;
			config.probabilityValue=10;
			config.moneyType="";
			config.languageKey="";
			config.outputTimeValue=0;
			
			msData.Add (config.key, config);
			
			//钻石
			config = new ConfigDirectGetCoinOrToken();
			config.key="diamond:3";
			config.targetValue=17;
			config.probabilityValue=10;
			config.moneyType="";
			config.languageKey="";
			config.outputTimeValue=0;
			
			msData.Add (config.key, config);
			
			//钻石
			config = new ConfigDirectGetCoinOrToken();
			config.key="diamond:4";
			config.targetValue=18;
			config.probabilityValue=10;
			config.moneyType="";
			config.languageKey="";
			config.outputTimeValue=0;
			
			msData.Add (config.key, config);
			
			//钻石
			config = new ConfigDirectGetCoinOrToken();
			config.key="diamond:5";
			config.targetValue=19;
			config.probabilityValue=10;
			config.moneyType="";
			config.languageKey="";
			config.outputTimeValue=0;
			
			msData.Add (config.key, config);
			
			//钻石
			config = new ConfigDirectGetCoinOrToken();
			config.key="diamond:6";
			config.targetValue=20;
			config.probabilityValue=10;
			config.moneyType="";
			config.languageKey="";
			config.outputTimeValue=0;
			
			msData.Add (config.key, config);
			
			//钻石
			config = new ConfigDirectGetCoinOrToken();
			config.key="diamond:7";
			config.targetValue=21;
			config.probabilityValue=10;
			config.moneyType="";
			config.languageKey="";
			config.outputTimeValue=0;
			
			msData.Add (config.key, config);
						
			return msData;			
		}	
	
 		/// <summary>
 		/// Tem("diamond", 3) builds "diamond:3" and returns that entry, or null when no key
 		/// matches.
 		/// </summary>
 		static public ConfigDirectGetCoinOrToken Tem(params object[] keys)
		{
			Dic();
			// At least one argument is required, since keys[0] throws on an empty call.
			StringBuilder key = new StringBuilder(keys[0].ToString());
			if (keys.Length > 1)
            {
				for (int i = 1; i < keys.Length; i++)
				{
					key.Append(":").Append(keys[i].ToString());
				}
			}
			ConfigDirectGetCoinOrToken tem;
			if (msData.TryGetValue(key.ToString(), out tem))
            {
				return tem;
			}
			return null;
		}				
	
}
