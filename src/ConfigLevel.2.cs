using System.Collections.Generic;

public partial class ConfigLevel
{
    protected static Dictionary<string, ConfigLevel> msData = new Dictionary<string, ConfigLevel>();
    protected static bool msIsInit = false;

    public static ConfigLevel Tem(params object[] keys)
    {
        Dic();
        System.Text.StringBuilder tTmpKey = new System.Text.StringBuilder(keys[0].ToString());
        if (keys.Length > 1)
        {
            for (int i = 1; i < keys.Length; i++)
            {
                tTmpKey.Append(":").Append(keys[i].ToString());
            }
        }

        if (msData.TryGetValue(tTmpKey.ToString(), out var tRet))
        {
            return tRet;
        }

        return null;
    }
}
