/*
 * Asset storing the chosen SystemLanguage, English unless changed in the asset.
 */
using UnityEngine;

namespace TORVILOR{
    public class SettingAsset : ScriptableObject
    {
        public SystemLanguage Language = SystemLanguage.English;
    }
}
