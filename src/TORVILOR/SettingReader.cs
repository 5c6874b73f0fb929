/*
 * Points the generic asset reader at the asset named SettingAsset.
 */
using UnityEngine;

namespace TORVILOR{
    public class SettingReader : IScriptableObjectReader<SettingReader, SettingAsset>
    {
        protected override string ScriptableObjectAssetNameInResources() { return "SettingAsset"; }
    }
}
