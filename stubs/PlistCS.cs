// Stand-in for the PlistCS plist reader: hands on to the NuGet package plist-cil and converts its objects to plain .NET values.
using System.Collections.Generic;
using System.IO;
using Claunia.PropertyList;

namespace PlistCS
{
    public static class Plist
    {
        /// <summary>Arrays become List&lt;object&gt;, dictionaries Dictionary&lt;string, object&gt;, strings string, numbers int/long/double/bool, dates DateTime, data byte[].</summary>
        public static object readPlist(byte[] data)
        {
            return Convert(PropertyListParser.Parse(data));
        }

        public static object readPlist(string path)
        {
            return Convert(PropertyListParser.Parse(File.ReadAllBytes(path)));
        }

        private static object Convert(NSObject value)
        {
            if (value == null) return null;

            NSArray array = value as NSArray;
            if (array != null)
            {
                List<object> list = new List<object>();
                foreach (NSObject item in array)
                {
                    list.Add(Convert(item));
                }
                return list;
            }

            NSDictionary dictionary = value as NSDictionary;
            if (dictionary != null)
            {
                Dictionary<string, object> result = new Dictionary<string, object>();
                foreach (KeyValuePair<string, NSObject> pair in dictionary)
                {
                    result[pair.Key] = Convert(pair.Value);
                }
                return result;
            }

            NSString text = value as NSString;
            if (text != null) return text.Content;

            NSNumber number = value as NSNumber;
            if (number != null)
            {
                if (number.isBoolean()) return number.ToBool();
                if (number.isInteger())
                {
                    long integer = number.ToLong();
                    if (integer >= int.MinValue && integer <= int.MaxValue) return (int)integer;
                    return integer;
                }
                return number.ToDouble();
            }

            NSDate date = value as NSDate;
            if (date != null) return date.Date;

            NSData bytes = value as NSData;
            if (bytes != null) return bytes.Bytes;

            return value.ToString();
        }
    }
}
