/*
 * Lazy singleton for components. The first read of inst creates a GameObject named after T,
 * parents it under GameManager.inst.GetManagerObj, and adds T to it.
 */
using UnityEngine;
/// <summary>
/// 单例模式基类
/// </summary>
public class SingletonBehaviour<T> : MonoBehaviour where T : MonoBehaviour {
	private static T _inst;
    public static T inst {
		get {
			if (_inst == null)
			{
				GameObject instanceObj = new GameObject(typeof(T).Name);
                instanceObj.transform.SetParent(GameManager.inst.GetManagerObj);
                _inst = instanceObj.AddComponent<T>();
			}
			return _inst;
		}
	}
}
