// Stand-in for Unity's Application (quit, language, reachability, data paths), SystemLanguage and NetworkReachability.
using System;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>Set by Quit(); the engine loop (EnginePlayer.QuitRequested) ends the run on it.</summary>
        internal static bool quitRequested;

        public static void Quit() => quitRequested = true;

        /// <summary>
        /// This is a fixed value here; Unity reports the device's actual connection.
        /// </summary>
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>The language of the current UI culture.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                CultureInfo culture = CultureInfo.CurrentUICulture;
                string name = culture.Name;
                if (name == "zh-Hans" || name == "zh-CN" || name == "zh-SG" || name.StartsWith("zh-Hans-", StringComparison.Ordinal))
                    return SystemLanguage.ChineseSimplified;
                if (name == "zh-Hant" || name == "zh-TW" || name == "zh-HK" || name.StartsWith("zh-Hant-", StringComparison.Ordinal))
                    return SystemLanguage.ChineseTraditional;
                if (culture.TwoLetterISOLanguageName == "zh")
                    return SystemLanguage.Chinese;
                if (culture.TwoLetterISOLanguageName == "en")
                    return SystemLanguage.English;
                while (!culture.IsNeutralCulture && !culture.Equals(CultureInfo.InvariantCulture))
                    culture = culture.Parent;
                if (culture.Equals(CultureInfo.InvariantCulture))
                    return SystemLanguage.Unknown;
                string english = culture.EnglishName;
                int paren = english.IndexOf(" (", StringComparison.Ordinal);
                if (paren >= 0) english = english.Substring(0, paren);
                // "Norwegian Bokmål" has no entry of its own: its first word names the language.
                int space = english.IndexOf(' ');
                foreach (string candidate in new[] { english.Replace(" ", "").Replace("-", ""), space > 0 ? english.Substring(0, space) : null })
                {
                    if (candidate != null && !int.TryParse(candidate, out _) && Enum.TryParse(candidate, out SystemLanguage language))
                        return language;
                }
                return SystemLanguage.Unknown;
            }
        }

        /// <summary>The folder for saved data: $GAME_SAVE_DIR, else save/ under the current folder; created if missing.</summary>
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_SAVE_DIR");
                if (string.IsNullOrEmpty(dir))
                    dir = Path.Combine(Directory.GetCurrentDirectory(), "save");
                // Unity instead uses a platform folder named after the company and product, and
                // does not read an environment variable.
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        /// <summary>The Assets folder shipped beside the game.</summary>
        public static string dataPath => Path.Combine(AppContext.BaseDirectory, "Assets");

        public static string streamingAssetsPath => Path.Combine(dataPath, "StreamingAssets");
    }

    public enum NetworkReachability
    {
        /// <summary>
        /// Unity also has ReachableViaCarrierDataNetwork = 1, which is missing here.
        /// </summary>
        NotReachable = 0,
        ReachableViaLocalAreaNetwork = 2,
    }

    public enum SystemLanguage
    {
        Afrikaans = 0,
        Arabic = 1,
        Basque = 2,
        Belarusian = 3,
        Bulgarian = 4,
        Catalan = 5,
        Chinese = 6,
        Czech = 7,
        Danish = 8,
        Dutch = 9,
        English = 10,
        Estonian = 11,
        Faroese = 12,
        Finnish = 13,
        French = 14,
        German = 15,
        Greek = 16,
        Hebrew = 17,
        Hungarian = 18,
        Icelandic = 19,
        Indonesian = 20,
        Italian = 21,
        Japanese = 22,
        Korean = 23,
        Latvian = 24,
        Lithuanian = 25,
        Norwegian = 26,
        Polish = 27,
        Portuguese = 28,
        Romanian = 29,
        Russian = 30,
        SerboCroatian = 31,
        Slovak = 32,
        Slovenian = 33,
        Spanish = 34,
        Swedish = 35,
        Thai = 36,
        Turkish = 37,
        Ukrainian = 38,
        Vietnamese = 39,
        ChineseSimplified = 40,
        ChineseTraditional = 41,
        Unknown = 42,
        Hindi = 43,
    }
}
