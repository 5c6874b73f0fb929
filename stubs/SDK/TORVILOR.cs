// Stand-in for the maker's SDK settings reader (TORVILOR.IScriptableObjectReader): loads the named ScriptableObject from Resources.
using UnityEngine;

namespace TORVILOR
{
    public abstract class IScriptableObjectReader<TSelf, TAsset>
        where TSelf : IScriptableObjectReader<TSelf, TAsset>, new()
        where TAsset : ScriptableObject
    {
        private static TAsset asset;

        /// <summary>The asset named by the reader, loaded once from Resources.</summary>
        public static TAsset Asset
        {
            get
            {
                if (asset == null)
                {
                    asset = Resources.Load<TAsset>(new TSelf().ScriptableObjectAssetNameInResources());
                }
                return asset;
            }
        }

        protected abstract string ScriptableObjectAssetNameInResources();
    }
}
