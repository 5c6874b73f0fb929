/*
 * On Start, swaps this Text's font for the one loaded from Resources at Font/english unless the
 * current font already has that name.
 */
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;

public class Text_Au : Text {
	private	const	string			fontName	= "english";
	private	const	string			fontPath	= "Font/";
    
    /// <summary>
    /// 当脚本实例被载入时调用，可以用于取得引用位置组件等
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
    }

    /// <summary>
    /// 当脚本实例被销毁时调用
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();
    }

    /// <summary>
    /// 当调用Awake方法之后，游戏第一帧之前调用
    /// </summary>
    protected override void Start()
    {
        base.Start();
		if( font.name != fontName ){
            // Matching is by name alone, so a different asset that is also named english is kept.
            font = Resources.Load<Font>(fontPath+fontName);
		}
    }
}
