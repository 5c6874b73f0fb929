// Stand-in for Unity's PlayerPrefs: kept in Application.persistentDataPath/prefs.json, written on every change.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// The file is a flat JSON object: key → string, or number (an int without a decimal point, a
    /// float with one). It is read on first use and rewritten whole on each change.
    /// </summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> values;
        private static string filePath;

        private static Dictionary<string, object> Values
        {
            get
            {
                if (values == null) Load();
                return values;
            }
        }

        private static void Load()
        {
            values = new Dictionary<string, object>();
            // Unity keeps PlayerPrefs in a platform store, such as the registry on Windows or a
            // plist on macOS; here every platform shares this one JSON file under
            // persistentDataPath.
            filePath = Path.Combine(Application.persistentDataPath, "prefs.json");
            if (!File.Exists(filePath)) return;
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(filePath)))
                {
                    if (doc.RootElement.ValueKind != JsonValueKind.Object)
                        throw new JsonException("the root is " + doc.RootElement.ValueKind);
                    foreach (JsonProperty p in doc.RootElement.EnumerateObject())
                    {
                        JsonElement v = p.Value;
                        if (v.ValueKind == JsonValueKind.String)
                            values[p.Name] = v.GetString();
                        else if (v.ValueKind == JsonValueKind.Number)
                        {
                            string raw = v.GetRawText();
                            if (raw.IndexOfAny(new[] { '.', 'e', 'E' }) < 0 && v.TryGetInt32(out int i))
                                values[p.Name] = i;
                            else
                                values[p.Name] = v.GetSingle();
                        }
                    }
                }
            }
            catch (JsonException e)
            {
                Debug.LogWarning("PlayerPrefs: " + filePath + " is not a JSON object, starting empty: " + e.Message);
                values.Clear();
            }
        }

        private static void Write()
        {
            var buffer = new MemoryStream();
            using (var writer = new Utf8JsonWriter(buffer, new JsonWriterOptions { Indented = true }))
            {
                writer.WriteStartObject();
                foreach (KeyValuePair<string, object> kv in Values)
                {
                    switch (kv.Value)
                    {
                        case string s:
                            writer.WriteString(kv.Key, s);
                            break;
                        case int i:
                            writer.WriteNumber(kv.Key, i);
                            break;
                        case float f:
                            writer.WritePropertyName(kv.Key);
                            string text = float.IsFinite(f) ? f.ToString("R", CultureInfo.InvariantCulture) : "0";
                            if (text.IndexOfAny(new[] { '.', 'E', 'e' }) < 0) text += ".0";
                            writer.WriteRawValue(text);
                            break;
                    }
                }
                writer.WriteEndObject();
            }
            Directory.CreateDirectory(Path.GetDirectoryName(filePath));
            string temp = filePath + ".tmp";
            File.WriteAllText(temp, Encoding.UTF8.GetString(buffer.ToArray()));
            File.Move(temp, filePath, true);
        }

        private static void Set(string key, object value)
        {
            Values[key] = value;
            // Unity holds changes in memory and writes them on Save or at quit; this stub rewrites
            // the whole file on every call instead.
            Write();
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static string GetString(string key, string defaultValue) =>
            Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;

        public static string GetString(string key) => GetString(key, "");

        public static void SetString(string key, string value) => Set(key, value ?? "");

        public static int GetInt(string key, int defaultValue) =>
            Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;

        public static void SetInt(string key, int value) => Set(key, value);

        public static void DeleteKey(string key)
        {
            if (Values.Remove(key)) Write();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Write();
        }

        /// <summary>Every change is already on disk; this writes the file once more.</summary>
        public static void Save() => Write();
    }
}
