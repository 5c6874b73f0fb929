/*
 * Base for keyed entries merged through AuHelper.AddListKeyValue.
 */
using System;
using UnityEngine;

/// <summary>
/// 排列表所以的存储的自定义类都要从此类继承！！！
/// </summary>
[Serializable]
public class AuListBase
{
	public string Key;

	public virtual void Add(object value)
	{

	}

}
