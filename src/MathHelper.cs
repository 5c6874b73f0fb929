/*
 * Extension helpers that parse string lists into numeric lists and fetch a dictionary's first
 * value.
 */
using System.Collections.Generic;
using System.Numerics;
using UnityEngine;
using BigInteger = System.Numerics.BigInteger;

public static class MathHelper
{







    /// <summary>
    /// 将列表内容转化为int类型的列表！
    /// </summary>
    public static List<int> TryStringListToIntList(this List<string> stringList)
    {

        List<int> ints = new List<int>();
        foreach (var item in stringList)
        {
            int pValue = 0;
            // A failed parse leaves 0, so the output keeps the input's length: ["3", "x"] gives
            // [3, 0].
            int.TryParse(item, out pValue);

            ints.Add(pValue);
        }


        return ints;
    }




    



    /// <summary>
    /// 将列表内容转化为float类型的列表！
    /// </summary>
    public static List<float> TryStringListToFloatList(this List<string> stringList)
    {

        List<float> floats = new List<float>();
        foreach (var item in stringList)
        {
            float pValue = 0;
            // float.TryParse reads the text with the current culture's separators; entries it
            // cannot parse become 0.
            float.TryParse(item, out pValue);

            floats.Add(pValue);
        }


        return floats;
    }



    /// <summary>
    /// 将列表内容转化为double类型的列表！
    /// </summary>
    public static List<double> TryStringListToDoubleList(this List<string> stringList)
    {

        List<double> doubles = new List<double>();
        foreach (var item in stringList)
        {
           double pValue = 0;
            // Same rule as the other parsers: a failed entry becomes 0 and keeps its position.
            double.TryParse(item, out pValue);

            doubles.Add(pValue);
        }


        return doubles;
    }



    /// <summary>
    /// 获取字典的第一个值
    /// </summary>
    public static TValue FirstDictionary<TKey, TValue>(this Dictionary<TKey, TValue> dictionary)
    {
        TValue target = default(TValue);
        // Returns the value met first by enumeration, or default(TValue) for an empty dictionary.
        foreach (var item in dictionary)
        {
            return item.Value;
        }

        return target;
    }

}
