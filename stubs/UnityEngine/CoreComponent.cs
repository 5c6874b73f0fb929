// Stand-in for Unity's UnityEngine.Component, Behaviour and MonoBehaviour: the object a component sits on, enabled state, Invoke.
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject
        {
            get { return m_GameObject; }
        }

        public Transform transform
        {
            get { return m_GameObject != null ? m_GameObject.m_Transform : null; }
        }

        internal override string GetName()
        {
            return m_GameObject != null ? m_GameObject.name : base.GetName();
        }

        internal override void SetName(string value)
        {
            if (m_GameObject != null) m_GameObject.name = value;
            else base.SetName(value);
        }

        public T GetComponent<T>()
        {
            return m_GameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return m_GameObject.GetComponents<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return m_GameObject.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return m_GameObject.GetComponentsInChildren<T>(includeInactive);
        }
    }

    public class Behaviour : Component
    {
        internal bool m_Disabled;

        /// <summary>Turning a MonoBehaviour on or off in a scene runs OnEnable or OnDisable.</summary>
        public bool enabled
        {
            get { return !m_Disabled; }
            set
            {
                if (m_Disabled == !value) return;
                m_Disabled = !value;
                if (this is MonoBehaviour && m_GameObject != null && m_GameObject.IsLive)
                    EnginePlayer.ReconcileComponent((MonoBehaviour)this);
            }
        }

        public bool isActiveAndEnabled
        {
            get { return !m_Disabled && !m_Destroyed && m_GameObject != null && m_GameObject.IsLive && m_GameObject.activeInHierarchy; }
        }
    }

    /// <summary>
    /// Messages (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy, OnApplicationFocus,
    /// OnApplicationPause) are methods of any access on the concrete type chain, called by EnginePlayer.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;
        internal bool m_Started;
        internal bool m_EnableCalled;
        internal bool m_StartQueued;

        public static void print(object message)
        {
            Debug.Log(message);
        }

        /// <summary>Calls the named method after time seconds, then every repeatRate seconds.</summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            EnginePlayer.AddInvoke(this, methodName, time, repeatRate);
        }
    }
}
