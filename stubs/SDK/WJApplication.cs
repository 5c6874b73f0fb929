// Stand-in for the maker's SDK application base (WJApplication): the boot object's MonoBehaviour whose Awake hands on to SuperOnAwake.
using UnityEngine;

public class WJApplication : MonoBehaviour
{
    /// <summary>The application object lives on across scene loads, then the subclass's start-up runs.</summary>
    protected virtual void Awake()
    {
        DontDestroyOnLoad(gameObject);
        SuperOnAwake();
    }

    protected virtual void SuperOnAwake() { }
}
