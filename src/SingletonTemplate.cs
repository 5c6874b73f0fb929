/// <summary>
/// 单例模式模板。
/// 适合实现无继承、不挂接到任何场景Gameobject对象的单例类。
/// 如果需要继承或者挂接到场景物体，请参照SingletonBehaviour
/// </summary>
public abstract class SingletonTemplate<T> where T : new()
{
    protected static T _inst;
    /// <summary>
    /// The first read creates T through its parameterless constructor. Every later read returns
    /// that same object, and EventManager and the managers reach their instance this way.
    /// </summary>
    public static T inst
    {
        get
        {
            if (_inst == null)
            {
                _inst = new T();
            }
            return _inst;
        }
    }

    protected SingletonTemplate()
    {
    }
}
