/*
 * Resolves named assets from Resources: prefabs are looked up by name in a PrefabConfigData table
 * for each category, chapter data comes from a ChapterDate asset, and sprites come from three
 * SpriteAtlas assets. Each table and atlas is loaded on first request and kept in a field, so
 * later calls reuse it. A failed load is logged but not stored, so the next call tries again.
 * LoadPrefab checks the category table, then the name, then the prefab slot, and returns null at
 * the first failure.
 */
using UnityEngine;
using UnityEngine.U2D;

public class LoadAssetManager : SingletonTemplate<LoadAssetManager>
{
    public const string canvasPrefabName = "UICanvas";
    private const string gameCameraName = "GameCamera";

    private const string spriteAtlasFolderPath = "SpriteAtlas/";

    private const string spriteAtlas_GamePath = spriteAtlasFolderPath + "Game";
    private const string spriteAtlas_UIPath = spriteAtlasFolderPath + "UI";
    private const string spriteAtlas_IconPath = spriteAtlasFolderPath + "Icon";
    /// <summary>
    /// Selects which Resources config table a lookup reads; GetConfigDataNames maps each value to
    /// its asset path.
    /// </summary>
    public enum PrefabConfigDataType : int
    {
        Default,
        UI,
        Game,
        Chapter,
    }

    private System.Collections.Generic.Dictionary<PrefabConfigDataType, string> configDataNames;
    /// <summary>
    /// Built on first read; Game, UI and Chapter point at config assets under the Config folder.
    /// </summary>
    private System.Collections.Generic.Dictionary<PrefabConfigDataType, string> GetConfigDataNames
    {
        get
        {
            if (configDataNames == null)
            {
                configDataNames = new System.Collections.Generic.Dictionary<PrefabConfigDataType, string>()
                {
                { PrefabConfigDataType.Default,    "" },
                { PrefabConfigDataType.Game,       "Config/PrefabConfigData" },
                { PrefabConfigDataType.UI,         "Config/PrefabConfigData_UI" },
                { PrefabConfigDataType.Chapter,    "Config/ChapterDate" },
                };

            }

            return configDataNames;
        }
    }
    private System.Collections.Generic.Dictionary<PrefabConfigDataType, PrefabConfigData> prefabConfigData;
    /// <summary>
    /// Returns false and leaves data null when the table for key cannot be loaded; a successful
    /// load goes into prefabConfigData, so Resources.Load runs once per type.
    /// </summary>
    private bool GetPrefabConfigData(PrefabConfigDataType key, out PrefabConfigData data)
    {
        data = null;
        if (prefabConfigData == null)
        {
            prefabConfigData = new System.Collections.Generic.Dictionary<PrefabConfigDataType, PrefabConfigData>();
        }

        if (!prefabConfigData.ContainsKey(key))
        {
            var confData = Resources.Load<PrefabConfigData>(GetConfigDataNames[key]);

            if (confData == null)
            {
                Debug.Log("get config date is load failed  !!!");
                return false;
            }

            prefabConfigData.Add(key, confData);
        }

        data = prefabConfigData[key];
        return true;
    }

    private ChapterDate chapterData;
    /// <summary>
    /// Uses the Chapter path from the same map but loads it as ChapterDate and caches it apart from
    /// prefabConfigData; Unity's object check also treats a destroyed asset as missing and loads it
    /// again.
    /// </summary>
    public bool GetChapterDate(out ChapterDate data)
    {
        data = null;

        if (!chapterData)
        {
            chapterData = Resources.Load<ChapterDate>(GetConfigDataNames[PrefabConfigDataType.Chapter]);
        }

        if (!chapterData)
        {
            Debug.Log("chapter config date is load failed  !!!");
            return false;
        }

        data = chapterData;
        return true;
    }
    private SpriteAtlas spriteAtlas_Game;
    public SpriteAtlas SpriteAtlas_Game
    {
        get
        {
            // The first Load only tests that the atlas exists; on success it is loaded again and
            // stored, and on failure null is returned and nothing is stored; SpriteAtlas_UI and
            // SpriteAtlas_Icon follow the same steps.
            if (!spriteAtlas_Game)
            {
                if (!Resources.Load<UnityEngine.U2D.SpriteAtlas>(spriteAtlas_GamePath))
                {
                    Debug.LogError("找不到路径为（SpriteAtlas/Game）的SpriteAtlas");
                    return null;
                }

                spriteAtlas_Game = Resources.Load<UnityEngine.U2D.SpriteAtlas>(spriteAtlas_GamePath);
            }

            return spriteAtlas_Game;
        }
    }
    private SpriteAtlas spriteAtlas_UI;
    public SpriteAtlas SpriteAtlas_UI
    {
        get
        {
            if (!spriteAtlas_UI)
            {
                if (!Resources.Load<UnityEngine.U2D.SpriteAtlas>(spriteAtlas_UIPath))
                {
                    Debug.LogError("找不到路径为（SpriteAtlas/UI）的SpriteAtlas");
                    return null;
                }

                spriteAtlas_UI = Resources.Load<UnityEngine.U2D.SpriteAtlas>(spriteAtlas_UIPath);
            }

            return spriteAtlas_UI;
        }
    }
    private SpriteAtlas spriteAtlas_Icon;
    public SpriteAtlas SpriteAtlas_Icon
    {
        get
        {
            if (!spriteAtlas_Icon)
            {
                if (!Resources.Load<UnityEngine.U2D.SpriteAtlas>(spriteAtlas_IconPath))
                {
                    Debug.LogError("找不到路径为（SpriteAtlas/Icon）的SpriteAtlas");
                    return null;
                }

                spriteAtlas_Icon = Resources.Load<UnityEngine.U2D.SpriteAtlas>(spriteAtlas_IconPath);
            }

            return spriteAtlas_Icon;
        }
    }

    public void Init()
    {
        Debug.Log("-> <color=red>资源加载 初始化成功</color> <-");
    }

    /// <summary>
    /// Returns the camera prefab asset from the Game table; no scene instance is created here.
    /// </summary>
    public GameObject GetGameCamera
    {
        get
        {
            return LoadPrefab(gameCameraName, PrefabConfigDataType.Game);
        }
    }

    /// <summary>
    /// With no arguments it returns the UICanvas prefab from the Game table; every failure is
    /// logged and gives null, so callers should check the result.
    /// </summary>
    public GameObject LoadPrefab(string assetName = canvasPrefabName, PrefabConfigDataType type = PrefabConfigDataType.Game)
    {
        // Colons become underscores before the lookup, so "Panel:Main" is searched as
        // "Panel_Main"; table entries must use the underscore form.
        assetName = assetName.Replace(":", "_");

        if (!GetPrefabConfigData(type, out PrefabConfigData configData))
        {
            Debug.LogError("没有找到预制体配置表。");

            return null;
        }

        if (!configData.GetData(assetName, out PrefabConfigData.ObjData data))
        {
            Debug.LogError($"未找到名为（{assetName}）的预制体！");

            return null;
        }

        // An entry can exist with its prefab slot left empty, and that case is reported apart from
        // a missing name.
        if (!data.prefab)
        {
            Debug.LogError($"名为（{assetName}）的预制体在配置表中是空的！");

            return null;
        }

        return data.prefab;
    }

    /// <summary>
    /// Searches the UI atlas by sprite name and returns null, with an error log, when the name is
    /// absent.
    /// </summary>
    public UnityEngine.Sprite LoadUISprite(string assetName)
    {
        Sprite resultData = SpriteAtlas_UI?.GetSprite(assetName);
        if (resultData)
        {
            return resultData;
        }

        Debug.LogError($"not load ui sprite ! because spriteAtlas 中没有名称为（{assetName}）的资源。");

        return null;
    }

    /// <summary>
    /// Same lookup against the Game atlas.
    /// </summary>
    public UnityEngine.Sprite LoadGameSprite(string assetName)
    {
        Sprite resultData = SpriteAtlas_Game?.GetSprite(assetName);
        if (resultData)
        {
            return resultData;
        }

        Debug.LogError($"not load ui sprite ! because spriteAtlas 中没有名称为（{assetName}）的资源。");

        return null;
    }

    public UnityEngine.Texture LoadGameTexture(string assetName)
    {
        return null;
    }


}
