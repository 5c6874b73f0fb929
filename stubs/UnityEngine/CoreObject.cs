// Stand-in for Unity's UnityEngine.Object: name, instance id, the engine's null for destroyed objects, Instantiate, Destroy, DontDestroyOnLoad.
namespace UnityEngine
{
    public class Object
    {
        static int nextInstanceID;

        internal int m_InstanceID;
        internal bool m_Destroyed;
        private string m_Name = "";

        public Object()
        {
            EnsureInstanceID();
        }

        /// <summary>
        /// Objects made without a constructor (GetUninitializedObject) get their id here.
        /// </summary>
        internal void EnsureInstanceID()
        {
            if (m_InstanceID == 0) m_InstanceID = ++nextInstanceID;
        }

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName() { return m_Name; }
        internal virtual void SetName(string value) { m_Name = value; }

        public override string ToString()
        {
            if (m_Destroyed) return "null";
            return name + " (" + GetType().FullName + ")";
        }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.m_Destroyed;
        }

        /// <summary>
        /// As in the engine, a destroyed object compares equal to null and is false.
        /// </summary>
        public static bool operator ==(Object x, Object y)
        {
            bool xNull = IsNull(x), yNull = IsNull(y);
            if (xNull || yNull) return xNull && yNull;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public static implicit operator bool(Object exists)
        {
            return !IsNull(exists);
        }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if (o == null && other != null) return false;
            return this == o;
        }

        public override int GetHashCode()
        {
            return m_InstanceID;
        }

        // ---------------- Instantiate ----------------

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)CoreInstantiate.Clone(original, null, true);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)CoreInstantiate.Clone(original, parent, false);
        }

        // ---------------- Destroy ----------------

        /// <summary>
        /// Destroys at the end of the frame (or t seconds later); the object stays usable until then.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            if (IsNull(obj)) return;
            EnginePlayer.ScheduleDestroy(obj, t);
        }

        /// <summary>
        /// Keeps a root GameObject (or a component's root GameObject) across SceneManager.LoadScene.
        /// As in the engine, a GameObject that has a parent is left as it is.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            if (IsNull(target)) return;
            GameObject go = target as GameObject;
            if (go == null && target is Component) go = ((Component)target).gameObject;
            if (go == null || go.transform.parent != null) return;
            go.m_SceneHandle = SceneManagement.SceneManager.DontDestroyOnLoadHandle;
        }
    }
}
