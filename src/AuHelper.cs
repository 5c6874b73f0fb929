/*
 * Static extension helpers shared across the game. They cover UI sprites and layout, date and
 * string conversion, duration text, unlimited-precision addition, and short number text with a
 * magnitude suffix. They also handle saved play time, small string formats split by ";", ":" and
 * ",", reflection reads of fields and a network check. The number-text path splits a string at its
 * last point, takes the leading digit group of the integer part and picks a suffix by digit count.
 * The play-time helpers share one static baseline that StartRecordTime and
 * SaveLocalData_AccumulativeTime set.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Numerics;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public static class AuHelper
{
	public const string animatorBlendName = "playBlend";

	public enum LevelUpType
	{
		Ads_Start,
		Ads_Complete,
		Coin_Complete
	}

	#region UI界面
  

	/// <summary>
	/// 设置Image 里面的Sprite，UI图片管理类
	/// </summary>
	/// <param name="spriteName"> 图片名称</param>
	public static bool SetUISprite(this Image image, string spriteName)
	{
		// When the loader returns null the method reports false and leaves the image's current
		// sprite unchanged.
		Sprite msprite = SingletonTemplate<LoadAssetManager>.inst.LoadUISprite(spriteName);

		// 图片名称错误
		if (msprite == null)
		{
			return false;
		}
		image.sprite = msprite;
		return true;
	}

	/// <summary>
	/// 刷新UGUI布局 Canvas 每一帧结束之后刷新应用  
	/// 但会带来gc
	/// 勉强使用
	/// </summary>
	/// <param name="rect"></param>
	public static void ForceRebuildLayoutImmediate(this Transform rect)
	{
		// Inactive objects are skipped.
		if (rect.gameObject.activeInHierarchy == false) return;
		UnityEngine.UI.LayoutRebuilder.ForceRebuildLayoutImmediate(rect as RectTransform);
	}
	#endregion


	#region IO
	public static string TryDateTimeToString(this DateTime dateTime)
	{
		return dateTime.ToString();
	}

	public static DateTime TryStringToDateTime(this string dateTime)
	{
		if (DateTime.TryParse(dateTime, out DateTime value))
		{
			return value;
		}
		else
		{
			// DateTime(0) equals new DateTime(), the value AdsItemBase treats as "never
			// activated".
			return new DateTime(0);
		}
	}


	public static byte[] GetBytes(this string source)
	{ 
		return System.Text.Encoding.UTF8.GetBytes(source); 
	}
	#endregion

	#region 字典
	public static bool TryDictionaryToValue(this Dictionary<string, string> dictionary, string type, out string value)
	{
		value = null;
		// Logs and returns false when the key is missing.
		if (!dictionary.TryGetValue(type, out value))
		{
			Debug.LogError($"not get TryDictionaryToValue ! because type:<{type.ToString()}> error !");
			return false;
		}

		return true;
	}

	#endregion

	private static List<string> timeString;
	public static List<string> GetTimeString
	{
		get 
		{
			if (timeString == null)
			{
				timeString = new List<string>()
				{
					"d",
					"h",
					"m",
					"s"
				};
			}
			return timeString; 
		}
	}

	/// <summary>
	/// Non-negative seconds become compact text that lists only non-zero units: 3725 gives
	/// "1h2m5s", and 3605 gives "1h5s". Zero or a value under one second builds nothing, so the
	/// method returns false with targetValue null.
	/// </summary>
	public static bool TryTimeDoubleToString_Common(this double time, out string targetValue)
	{ 
		targetValue = null;
		if (time < 0F)
		{
			return false;
		}
		string temValue = null;

		// Adding the seconds to the default DateTime and subtracting it again turns a double into
		// a TimeSpan.
		DateTime currentTime = new DateTime().AddSeconds(time);
		TimeSpan timeSpan = currentTime - new DateTime();

		var timeValue = new List<int>()
		{
			timeSpan.Days,
			timeSpan.Hours,
			timeSpan.Minutes,
			timeSpan.Seconds
		};

		for (int i = 0; i < timeValue.Count; i++)
		{
			if (timeValue[i] > 0)
			{
				temValue += $"{timeValue[i]}{GetTimeString[i]}";
			}
		}

		targetValue = temValue;
		return !string.IsNullOrEmpty(temValue);
	}

	/// <summary>
	/// time用于距离当前时间多长，如 3600  =  当前时间离 3600 距离时长
	/// </summary>
	/// <param name="time"></param>
	/// <returns>  h:m:s   08:28:20</returns>
	public static string TryTimeFloatToString(this float time)
	{
		// Hours are not wrapped at a day: 90000 seconds gives "25:00:00".
		DateTime resultDate = GameManager.inst.GetCurDateTime.AddSeconds(time);
		TimeSpan dayOff = resultDate - GameManager.inst.GetCurDateTime;
		return string.Format("{0:00}:{1:00}:{2:00}", (int)dayOff.TotalHours, dayOff.Minutes, dayOff.Seconds);
	}

	/// <summary>
	/// 重置所有的trigger  置空
	/// </summary>
	/// <param name="animator"></param>
	public static void ResetAllTriggers(this Animator animator)
	{
    // Resets only the Trigger parameters that are currently set.
    foreach (AnimatorControllerParameter parameter in animator.parameters)
    {
			if(parameter.type == AnimatorControllerParameterType.Trigger)
      {
        var parameterName = parameter.name;
				if (animator.GetBool(parameterName))
				{
          animator.ResetTrigger(parameterName);
        }
      }
    }
  }

  public static void ResetAllTriggers<Tkey, Tvalue>(this Animator animator, Dictionary<Tkey, string>.ValueCollection triggersName)
  {
		foreach (var item in triggersName)
		{

		}
  }


  /// <summary>
  /// 基于列表的自定义类， 由列表构成的自定义类！！！ 复杂
  /// </summary>
  /// <param name="thisList"> 存有该类的列表</param>
  /// <param name="key">     存有该类的列表中的 key </param>
  /// <param name="value"></param>
  /// <returns></returns>
  public static bool TryKeyGetValue(this List<AuListBase> thisList, string key, out AuListBase value)
	{
		// Linear search that returns the first entry whose Key matches.
		bool isReturn = false;
		value = null;
		foreach (var item in thisList)
		{
			if (item.Key == key)
			{
				value = item;
				return true;
			}
		}
		return isReturn;
	}
	/// <summary>
	/// 添加自定义类集
	/// </summary>
	/// <param name="thisList"></param>
	/// <param name="value"></param>
	public static void AddListKeyValue(this List<AuListBase> thisList, AuListBase value)
	{
		// Merges value into every entry with the same key through that entry's virtual Add. The
		// value is appended only when no entry matched.
		bool isFound = false;
		foreach (var item in thisList)
		{
			if (item.Key == value.Key)
			{
				item.Add(value);
				isFound = true;
			}
		}
		if (!isFound)
		{
			thisList.Add(value);
		}
	}



	#region 计算函数



	/// <summary>
	/// 加法运算 不限制精度
	/// </summary>
	/// <param name="listValue"></param>
	/// <returns></returns>
	public static string Adding(this List<string> listValue)
	{
		// Sums decimal integer strings with BigInteger, so no overflow: "999999999999999999999"
		// plus "1" gives "1000000000000000000000". An empty list gives "0", and any entry that
		// does not parse gives null.
		if (listValue == null)
		{
			Debug.LogError("传入的list为null"); return null;
		}

		BigInteger result;
		if (!BigInteger.TryParse("0", out result))
		{
			Debug.LogError("字符转化失败！");
		}
		BigInteger itemValue;
		foreach (var item in listValue)
		{
			if (!BigInteger.TryParse(item, out itemValue))
			{
				Debug.LogError($"<{item}>字符转化失败！");
				return null;
			}
			result += itemValue;
		}

		return result.ToString();
	}



	/// <summary>
	/// 加法运算 不限制精度
	/// </summary>
	/// <param name="valueThis"></param>
	/// <param name="valueAdd"></param>
	/// <param name="isIntMathf"> 启用 int add </param>
	/// <returns></returns>
	public static string Mathf_CharacterToAdd(this string valueThis, string valueAdd, bool isIntMathf=false)
	{
		return null;
	}

	/// <summary>
	/// 减法运算 不限制精度
	/// </summary>
	/// <param name="valueSubtract"></param>
	/// <returns></returns>
	public static string Mathf_CharacterToSubtract(this string valueThis, string valueSubtract)
	{
		return null;
	}

	/// <summary>
	/// 乘法运算 不限制精度
	/// </summary>
	/// <param name="valueMultiply"></param>
	/// <returns></returns>
	public static string Mathf_CharacterToMultiply(this string valueThis, string valueMultiply)
	{
		return null;
	}

	/// <summary>
	/// 除法运算 不限制精度
	/// </summary>
	/// <param name="valueDivide"></param>
	/// <returns></returns>
	public static string Mathf_CharacterToDivide(this string valueThis, string valueDivide)
	{
		return null;
	}
	#endregion

	#region 打印转换

	public static string TryStringToString(this string newValue)
	{
		// Null or empty input gives "0".
		string stringValue = "0";
		if (!string.IsNullOrEmpty(newValue))
		{
			stringValue = ConvertString_NotDecimals(newValue);
		}

		return stringValue;
	}

	/// <summary>
	/// 带小数的转换  
	///     注意  不会出现小数点。
	/// </summary>
	/// <param name="newValue"></param>
	/// <param name="targetValue"></param>
	public static bool TryStringToString(this string newValue, out string targetValue)
	{
		targetValue = "0";
		if (string.IsNullOrEmpty(newValue))
		{
			return false;
		}

		targetValue = ConvertString_NotDecimals(newValue);
		
		return true;
	}
	public static bool TryDoubleToString_NotDecimals(this double doubleValue, out string stringValue)
	{
		// The custom format writes up to 15 fractional digits without trailing zeros before the
		// string is shortened.
		var strValue = doubleValue.ToString("0.###############");
		stringValue = ConvertString_NotDecimals(strValue);
		return true;
	}

	public static bool TryDoubleToString(this double doubleValue, out string stringValue)
	{
		var strValue = doubleValue.ToString("0.###############");
		stringValue = ConvertString(strValue);
		return true;
	}

  /// <summary>
  /// 带小数的转换  
  ///     注意  会出现小数点。
  /// </summary>
  /// <param name="value"></param>
  /// <returns></returns>
  private static string ConvertString_NotDecimals(string value)
	{
		// Shortens a number string to its leading group with at most one decimal digit and a
		// suffix. Example: "1234567.8" has a 7-digit integer part, leading group "1", next digit
		// "2" and suffix index (7-4)/3 = 1. A next digit of 0 is dropped: "1050" becomes "1" plus
		// suffix 0. With up to three integer digits the fraction is removed: "12.75" becomes "12".
		string[] parts = SplitAtLastPoint(value);
		
		string numberValue = parts[0];
		int numLength = numberValue.Length;  //12.1都 2 
		string strValue = null;
		string pointStr = ".";
		if (numLength > 3)
		{
			pointStr = ".";
			// Leading group length is numLength mod 3, or 3 when that is 0, so 4, 5 and 6 digits
			// give groups of 1, 2 and 3.
			string pointValue = numberValue.Substring(numLength % 3 == 0 ? 3 : numLength % 3, 1);
			if (pointValue.StartsWith("0"))
			{
				pointValue = null;
				pointStr = null;
			}
			strValue = $"{numberValue.Substring(0, numLength % 3 == 0 ? 3 : numLength % 3)}{pointStr}{pointValue}{suffixAllCharacter[(numLength - 4) / 3].ToString()}";
		}
		else 
		{
			int pointIndex = value.LastIndexOf(".");
			if (pointIndex != -1)
			{
				strValue = value.Remove(pointIndex);
			}
			else
			{
				strValue = value;
			}
		}

		return strValue;
	}

	/// <summary>
	/// 转化
	///     数字长度 为  6 - 1000   6 = k
	///     数字长度 为  9 - 1000   9 = m
	/// </summary>
	/// <param name="number"></param>
	/// <returns></returns>
	private static string ConvertString(string number)
	{
		// Same shortening, but the single decimal digit is kept even when it is 0, through
		// formatConvert. Short numbers keep at most two decimals by truncation: "12.789" becomes
		// "12.78".
		string[] parts = SplitAtLastPoint(number);
		 
		string numberStr = parts[0];
		int numLength = numberStr.Length;  //12.1都 2 
		string strValue = null;

		if (numLength > 3)
		{
			int leadingDigits = numLength % 3 == 0 ? 3 : numLength % 3;
			int decimalsIndex = leadingDigits;
			strValue = string.Format(formatConvert, numberStr.Substring(0, leadingDigits), numberStr.Substring(decimalsIndex, 1), GetCharacterSuffix(numLength));
		}
		else
		{
			int pointIndex = number.LastIndexOf(".");
			if (pointIndex != -1)
			{
				// 最大保留两位数小数
				int cutLength = pointIndex + 3 <= number.Length ? pointIndex + 3 : number.Length;

				strValue = number.Substring(0, cutLength);
			}
			else
			{
				strValue = number;
			}
		}

		return strValue;
	}


	private static string GetCharacterSuffix(int characterLength)
	{
		// Each three extra digits move one character along the suffix string: lengths 4–6 give
		// index 0, and 7–9 give index 1.
		int index = (characterLength - 4) / 3;
		return suffixAllCharacter[index].ToString();
	}


	// 12.789  = ( 12 , 789 , 2)
	// 876546548.876  =   (876546548 , 876 , 3 )


	private static string[] SplitAtLastPoint(string value)
	{
		int numLength = value.Length;
		int pointIndex = value.LastIndexOf(".");
		if (pointIndex != -1)
		{
			// Returns the integer part and the fraction; with no point it returns one element.
			return new string[] { value.Substring(0, pointIndex), value.Substring(pointIndex + 1, numLength - pointIndex - 1) };
		}
		else
		{
			return new string[] { value };
		}
	}

	const string suffixAllCharacter = "kmbtqQsSondEFGHIJKLMNOBQRSTkmbtqQsSondEFGHIJKLMNOBQRSTkmbtqQsSondEFGHIJKLMNOBQRSTkmbtqQsSondEFGHIJKLMNOBQRSTkmbtqQsSondEFGHIJKLMNOBQRSTkmbtqQsSondEFGHIJKLMNOBQRSTkmbtqQsSondEFGHIJKLMNOBQRSTkmbtqQsSondEFGHIJKLMNOBQRSTkmbtqQsSondEFGHIJKLMNOBQRST";  //数量级后缀字符
	const int strlen = 3;    //一次读取三个数字的信息
	const int characterStartIndex = 0;   //初始位置
	const int characterDecimalsLength = 1;   //Digital 小数位
	const string formatConvert = "{0}.{1}{2}";   //Digital 小数位

	#endregion

	#region 时间

	private static double curTime;

	/// <summary>
	/// 开始记录时间
	/// </summary>
	public static void StartRecordTime()
	{
		// Sets the baseline that GetCurAccumulativeTime measures from; before the first call the
		// baseline is 0.
		curTime = Time.time;
	}

	/// <summary>
	/// 存储的旧时间
	/// </summary>
	public static double GetLocalData_AccumulativeTime
	{
		get
		{
			// Stored play time, or 0 when nothing is saved or the value does not parse.
			if (SingletonTemplate<DataManager>.inst.GetData("LocalData_AccumulativeTime", out string savedValue) && double.TryParse(savedValue, out double savedTime))
			{
				return savedTime;
			}
			return 0F;
		}
	}


	/// <summary>
	/// 存储旧时间
	/// </summary>
	public static void SaveLocalData_AccumulativeTime()
	{
		// The baseline is reset after saving so the saved stretch is not counted twice. With 100 s
		// saved, baseline 10 and Time.time 40, the save writes 130 and moves the baseline to 40; a
		// read at 50 then gives 140.
		SingletonTemplate<DataManager>.inst.SaveData("LocalData_AccumulativeTime", GetCurAccumulativeTime.ToString());
		StartRecordTime();
	}

	/// <summary>
	/// 当前获得累计时间
	/// </summary>
	public static double GetCurAccumulativeTime
	{
		get
		{
			return (Time.time - curTime) + GetLocalData_AccumulativeTime;
		}
	}

	#endregion

	#region 打点
	/// <summary>
	/// 引发点数
	/// </summary>
	/// <param name="mt_event_name"></param>
	/// <param name="param"></param>
  public static void MtTack(string mt_event_name, params object[] param)
  {
		// Forwards the event name and parameters to RenveVanHelper.Track.
		RenveVanHelper.inst.Track(mt_event_name, param);
  }
  #endregion

	/// <summary>
	/// 字符串是否为可随机重复的值：格式：  1:5:7:78
	/// </summary>
	/// <param name="value"></param>
	/// <returns></returns>
	public static string Random(this string value)
	{
		// "1:5:7" returns one of its parts with equal chance, because Range with int arguments
		// excludes the maximum. A string without ":" comes back unchanged.
		if (value.Contains(":"))
		{
			var splits = value.Split(':');
			if(splits.Length > 1)
			{
				int index = UnityEngine.Random.Range(0, splits.Length);
				return splits[index];
			}
		}
		return value;
	}

	/// <summary>
	/// 检索key值是否为字符命令
	/// </summary>
	/// <param name="value"></param>
	/// <param name="key"></param>
	/// <param name="targetValue">key=1;</param>
	/// <returns></returns>
	public static bool GetValue(this string value, string key, out string targetValue)
	{
		// Looks up the first ";"-separated entry that starts with key and returns that entry with
		// every copy of key removed: "a=1;b=2" with key "b=" gives "2". Input without any ";"
		// fails, even a single matching entry. Every failure logs.
		targetValue = null;
		if(!string.IsNullOrEmpty(value) && !string.IsNullOrEmpty(key))
		{
			if (value.Contains(";"))
			{
				var splits = value.Split(';');
				for (int i = 0; i < splits.Length; i++)
				{
					if (splits[i].StartsWith(key))
					{
						targetValue = splits[i].Replace(key, null);
						return true;
					}
				}
			}
			else
			{
			 Debug.LogError("字符分解失败！");
			}
		}

		Debug.LogError($"<{key}>--<{value}>内容查找失败！");
		return false;
	}


  /// <summary>
  /// 字符key 转化为需要打印字符
  /// 字符必须含有; 分割开，作为condition参数
  /// </summary>
  /// <param name="value"></param>
  /// <param name="listValue"></param>
  /// <returns></returns>
  public static bool TryStringToListString(this string value, out List<string> listValue)
  {
    listValue = new List<string>();
    if (string.IsNullOrEmpty(value))
    {
      Debug.LogError("字符为空！");
      return false;
    }
    // Empty entries are kept: "a;;b" gives three items, and a trailing ";" adds an empty last
    // item.
    string[] cacheList = value.Split(';');

    foreach (var item in cacheList)
    {
      listValue.Add(item.ToString());
    }

    return true;
  }


  /// <summary>
  /// 转化字典支持 [ 1: ; 2: ]  冒号后面可以不存在
  /// </summary>
  /// <param name="value"></param>
  /// <param name="dicValue"></param>
  /// <returns></returns>
  public static bool TryStringToStringDic (this string value, out Dictionary<int, string > dicValue)
  {
    dicValue = null;
    if (string.IsNullOrEmpty(value))
    {
      return false;
    }

    // Each ";" entry is split at ",": "1,x;2" gives {1:"x", 2:null}. Keys that do not parse are
    // logged and skipped, a repeated key keeps its last value, and the result is still true.
    string[] cacheList = value.Split(';');

    dicValue = new Dictionary<int, string>();
    for (int i = 0; i < cacheList.Length; i++)
    {
      var temItemList = cacheList[i].Split(',');
      var temIndex = 0;
      if(!int.TryParse(temItemList[0], out temIndex))
      {
        Debug.LogError(string.Format("cacheList.Length <{0}> -- index<{1}> -- {2} -- {3}", cacheList.Length, i, temItemList[0], value));
      }
      else
      {
        dicValue[temIndex] = temItemList.Length > 1 ? temItemList[1] : null;
      }
    }

    return true;
  }

  public static bool GetVariableValue<T>(this T classObj, string fieldName, out object targetValue)
  {
    targetValue = null;
    if (TryVariableValue<T>(classObj, fieldName, out targetValue))
    {
      return true;
    }
    return false;
  }
  public static bool GetVariableValue<T>(this T classObj, string fieldName, out string targetValue)
  {
    targetValue = null;
    object curTargetValue = null;
    if (TryVariableValue<T>(classObj, fieldName, out curTargetValue))
    {
      targetValue = curTargetValue?.ToString();
      return true;
    }
    return false;
  }

  public static bool GetVariableValue<T>(this T classObj, string fieldName, out int targetValue)
  {
    targetValue = 0;
    object curTargetValue = null;
    // Succeeds only when the boxed value is exactly an int; other numeric field types return
    // false.
    if (TryVariableValue<T>(classObj, fieldName, out curTargetValue) && curTargetValue is int)
    {
      targetValue = (int)curTargetValue;
      return true;
    }
    return false;
  }

  public static bool GetVariableValue<T>(this T classObj, string fieldName, out float targetValue)
  {
    targetValue = 0F;
    object curTargetValue = null;
    // Needs an exact float box; a double field returns false.
    if (TryVariableValue<T>(classObj, fieldName, out curTargetValue) && curTargetValue is float)
    {
      targetValue = (float)curTargetValue;
      return true;
    }
    return false;
  }


  public static bool TryVariableValue<T>(this T classObj, string fieldName, out object targetValue)
  {
    try
    {
      // GetField(string) finds only public fields. A missing field or a null object throws inside
      // the try, so the method logs and returns false with targetValue set to a boxed 0.
      FieldInfo field = classObj.GetType().GetField(fieldName);
      targetValue = field.GetValue(classObj);
      return true;
    }
    catch (Exception e)
    {
      targetValue = 0;
      Debug.LogError(e);
      return false;
    }
  }

  public static bool IsNetworkReachable
  {
    get { return Application.internetReachability != NetworkReachability.NotReachable; }
  }
}
