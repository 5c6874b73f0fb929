/*
 * Lazily creates one GameObject named RootManager to serve as a parent for manager objects. The
 * getter uses Unity's bool check, so it makes a new object if the field is null or the old object
 * was destroyed.
 */
using UnityEngine;

/// <summary>
/// 为什么不采用DontDestroyOnLoad的方式，对顶层对象
/// 管理。感觉游戏继承了二个SingletonBehaviour，一个是UI管理，一个是Sound管理。
/// 现在有空扩展这个类，二个类一起管理不是很好。所以采用了把这二个挂接到gameobjcet对象
/// 上，然后带Manager对象作为父级，这个父级通过DontDestroyOnLoad加载。另外一个原因，
/// 就是因为sound是一个单例也是唯一gameobject上挂接的单例，ui管理也是如此，类似Ngui
/// 如果共用的话，如果删除对象，导致的对象可能会缺少manager管理器，所以这地方做一个
/// 不切换场景的管理对象 RootManagerObject.cs。
/// </summary>
public class RootManagerObject
{

    public static GameObject rootManagerObj;

    public static GameObject GetRootManagerObj
    {
        get
        {
            if (!rootManagerObj)
            {
                rootManagerObj = new GameObject("RootManager");
            }
            return rootManagerObj;
        }
    }
}
