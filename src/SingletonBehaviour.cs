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
				GameObject obj = new GameObject(typeof(T).Name);
                obj.transform.SetParent(GameManager.inst.GetManagerObj);
                _inst = obj.AddComponent<T>();
			}
			return _inst;
		}
	}
}
