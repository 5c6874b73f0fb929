/*
 * Caches one SpriteAtlas per AtlasType and returns named sprites from it. Each atlas is loaded
 * from Resources on first request.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.U2D;

public class UGUIAtlas 
{
	public enum AtlasType
	{
		Game,
	}
    private static Dictionary<AtlasType, SpriteAtlas> atlas = new Dictionary<AtlasType, SpriteAtlas>();

    public static Sprite GetSprite(AtlasType type, string name)
    {
		if (!atlas.ContainsKey(type))
			atlas[type] = Resources.Load<SpriteAtlas>("UI/Atlas/"+ type.ToString());
		return atlas[type].GetSprite(name);
    }
}
